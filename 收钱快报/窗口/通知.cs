using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bend.Util;

namespace 收钱快报.窗口
{
    /// <summary>
    /// 开放接口：编辑收款通知配置（把收款 POST 到目标网址；接收另一台电脑发来的通知），
    /// 显示接收端最近收到的通知（记录接收 在另一部分）。保存时写进数据库，并按新配置开关接收端
    /// </summary>
    public partial class 通知 : 子窗口类
    {
        private 选择框 启用通知选择框;
        private 标签 标签1;
        private TextBox 目标网址框;
        private 标签 标签2;
        private TextBox 密钥框;
        private 标签 标签3;
        private TextBox 成功返回值框;
        private 选择框 通知扫码选择框;
        private 选择框 通知取消扫码选择框;
        private 选择框 接收选择框;
        private 标签 标签4;
        private NumericUpDown 端口框;
        private FlowLayoutPanel flowLayoutPanel1;
        private 按钮 保存按钮;
        private 按钮 接口充值按钮;
        private 按钮 关闭按钮;
        private 标签 标签5;
        private TextBox 接收记录框;
        private TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.IContainer components = null;

        public 通知()
        {
            InitializeComponent();
            var 配置 = 收款通知配置.one;
            启用通知选择框.Checked = 配置.启用通知;
            目标网址框.Text = 配置.目标网址;
            密钥框.Text = 配置.密钥;
            成功返回值框.Text = 配置.表示成功的返回值;
            通知扫码选择框.Checked = 配置.通知扫码;
            通知取消扫码选择框.Checked = 配置.通知取消扫码;
            接收选择框.Checked = 配置.接收另一台电脑的通知;
            端口框.Value = Math.Max(端口框.Minimum, Math.Min(端口框.Maximum, 配置.接收端口号));
            foreach (var 记录 in 最近接收)
                显示接收记录(记录);
            已接收 += 收到通知;
        }

        void 收到通知(接收记录 记录)
        {
            // 在接收端的线程上
            开始执行(() => 显示接收记录(记录));
        }

        void 显示接收记录(接收记录 记录)
        {
            接收记录框.AppendText(记录.时间.ToString("HH:mm:ss ") + 记录.网址 + " " + 记录.内容 + "\r\n");
        }

        private void 保存按钮_Click(object sender, EventArgs e)
        {
            var 配置 = 收款通知配置.one;
            bool 原来接收 = 配置.接收另一台电脑的通知;
            int 原端口号 = 配置.接收端口号;
            配置.启用通知 = 启用通知选择框.Checked;
            配置.目标网址 = 目标网址框.Text.Trim();
            配置.密钥 = 密钥框.Text;
            配置.表示成功的返回值 = 成功返回值框.Text.Trim();
            配置.通知扫码 = 通知扫码选择框.Checked;
            配置.通知取消扫码 = 通知取消扫码选择框.Checked;
            配置.接收另一台电脑的通知 = 接收选择框.Checked;
            配置.接收端口号 = (int)端口框.Value;
            数据库.默认.保存(配置);
            // 发送通知按金额扣接口余额（收款播报.发送收款记录 看设置 启用通知），和这里的开关一致
            主窗口类.软件设置.启用通知 = 配置.启用通知;

            bool 端口改了 = 原端口号 != 配置.接收端口号;
            if (原来接收 && (!配置.接收另一台电脑的通知 || 端口改了))
                MyHttpServer.关闭();
            if (配置.接收另一台电脑的通知 && (!原来接收 || 端口改了))
                MyHttpServer.开启(配置.接收端口号);
            主窗口类.提示("开放接口配置已保存");
        }

        private void 接口充值按钮_Click(object sender, EventArgs e)
        {
            切换窗口(new 接口充值());
        }

        private void 关闭按钮_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void 通知_FormClosed(object sender, FormClosedEventArgs e)
        {
            已接收 -= 收到通知;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                已接收 -= 收到通知;
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.启用通知选择框 = new 收钱快报.选择框();
            this.标签1 = new 收钱快报.标签();
            this.目标网址框 = new System.Windows.Forms.TextBox();
            this.标签2 = new 收钱快报.标签();
            this.密钥框 = new System.Windows.Forms.TextBox();
            this.标签3 = new 收钱快报.标签();
            this.成功返回值框 = new System.Windows.Forms.TextBox();
            this.通知扫码选择框 = new 收钱快报.选择框();
            this.通知取消扫码选择框 = new 收钱快报.选择框();
            this.接收选择框 = new 收钱快报.选择框();
            this.标签4 = new 收钱快报.标签();
            this.端口框 = new System.Windows.Forms.NumericUpDown();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.保存按钮 = new 收钱快报.按钮();
            this.接口充值按钮 = new 收钱快报.按钮();
            this.关闭按钮 = new 收钱快报.按钮();
            this.标签5 = new 收钱快报.标签();
            this.接收记录框 = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.端口框)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.启用通知选择框, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.标签1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.目标网址框, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.标签2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.密钥框, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.标签3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.成功返回值框, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.通知扫码选择框, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.通知取消扫码选择框, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.接收选择框, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.标签4, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.端口框, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.标签5, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.接收记录框, 0, 9);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // 启用通知选择框
            // 
            this.启用通知选择框.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.启用通知选择框, 2);
            this.启用通知选择框.Margin = new System.Windows.Forms.Padding(4);
            this.启用通知选择框.Name = "启用通知选择框";
            this.启用通知选择框.TabIndex = 0;
            this.启用通知选择框.Text = "启用收款通知(收款时发送到目标网址,按金额扣接口余额)";
            this.启用通知选择框.UseVisualStyleBackColor = true;
            // 
            // 标签1
            // 
            this.标签1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签1.AutoSize = true;
            this.标签1.Name = "标签1";
            this.标签1.TabIndex = 1;
            this.标签1.Text = "目标网址:";
            // 
            // 目标网址框
            // 
            this.目标网址框.Dock = System.Windows.Forms.DockStyle.Fill;
            this.目标网址框.Margin = new System.Windows.Forms.Padding(4);
            this.目标网址框.Name = "目标网址框";
            this.目标网址框.TabIndex = 2;
            // 
            // 标签2
            // 
            this.标签2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签2.AutoSize = true;
            this.标签2.Name = "标签2";
            this.标签2.TabIndex = 3;
            this.标签2.Text = "密钥:";
            // 
            // 密钥框
            // 
            this.密钥框.Dock = System.Windows.Forms.DockStyle.Fill;
            this.密钥框.Margin = new System.Windows.Forms.Padding(4);
            this.密钥框.Name = "密钥框";
            this.密钥框.TabIndex = 4;
            // 
            // 标签3
            // 
            this.标签3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签3.AutoSize = true;
            this.标签3.Name = "标签3";
            this.标签3.TabIndex = 5;
            this.标签3.Text = "表示成功的返回值:";
            // 
            // 成功返回值框
            // 
            this.成功返回值框.Dock = System.Windows.Forms.DockStyle.Fill;
            this.成功返回值框.Margin = new System.Windows.Forms.Padding(4);
            this.成功返回值框.Name = "成功返回值框";
            this.成功返回值框.TabIndex = 6;
            // 
            // 通知扫码选择框
            // 
            this.通知扫码选择框.AutoSize = true;
            this.通知扫码选择框.Margin = new System.Windows.Forms.Padding(4);
            this.通知扫码选择框.Name = "通知扫码选择框";
            this.通知扫码选择框.TabIndex = 7;
            this.通知扫码选择框.Text = "通知扫码";
            this.通知扫码选择框.UseVisualStyleBackColor = true;
            // 
            // 通知取消扫码选择框
            // 
            this.通知取消扫码选择框.AutoSize = true;
            this.通知取消扫码选择框.Margin = new System.Windows.Forms.Padding(4);
            this.通知取消扫码选择框.Name = "通知取消扫码选择框";
            this.通知取消扫码选择框.TabIndex = 8;
            this.通知取消扫码选择框.Text = "通知取消扫码";
            this.通知取消扫码选择框.UseVisualStyleBackColor = true;
            // 
            // 接收选择框
            // 
            this.接收选择框.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.接收选择框, 2);
            this.接收选择框.Margin = new System.Windows.Forms.Padding(4);
            this.接收选择框.Name = "接收选择框";
            this.接收选择框.TabIndex = 9;
            this.接收选择框.Text = "接收另一台电脑的通知";
            this.接收选择框.UseVisualStyleBackColor = true;
            // 
            // 标签4
            // 
            this.标签4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签4.AutoSize = true;
            this.标签4.Name = "标签4";
            this.标签4.TabIndex = 10;
            this.标签4.Text = "接收端口号:";
            // 
            // 端口框
            // 
            this.端口框.Margin = new System.Windows.Forms.Padding(4);
            this.端口框.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.端口框.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            // 占满这一格（和上面几个框一样）：Mono 的表格布局把没有停靠的它缩到几个像素宽，看不见也输不进端口号
            this.端口框.Dock = System.Windows.Forms.DockStyle.Fill;
            this.端口框.Name = "端口框";
            this.端口框.Size = new System.Drawing.Size(160, 34);
            this.端口框.TabIndex = 11;
            this.端口框.Value = new decimal(new int[] { 8080, 0, 0, 0 });
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 2);
            this.flowLayoutPanel1.Controls.Add(this.保存按钮);
            this.flowLayoutPanel1.Controls.Add(this.接口充值按钮);
            this.flowLayoutPanel1.Controls.Add(this.关闭按钮);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 12;
            // 
            // 保存按钮
            // 
            this.保存按钮.Name = "保存按钮";
            this.保存按钮.TabIndex = 0;
            this.保存按钮.Text = "保存";
            this.保存按钮.UseVisualStyleBackColor = true;
            this.保存按钮.字体大小缩放度 = 0F;
            this.保存按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.保存按钮.Click += new System.EventHandler(this.保存按钮_Click);
            // 
            // 接口充值按钮
            // 
            this.接口充值按钮.Name = "接口充值按钮";
            this.接口充值按钮.TabIndex = 1;
            this.接口充值按钮.Text = "接口充值";
            this.toolTip.SetToolTip(this.接口充值按钮, "接口余额不足时充值");
            this.接口充值按钮.UseVisualStyleBackColor = true;
            this.接口充值按钮.字体大小缩放度 = 0F;
            this.接口充值按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.接口充值按钮.Click += new System.EventHandler(this.接口充值按钮_Click);
            // 
            // 关闭按钮
            // 
            this.关闭按钮.Name = "关闭按钮";
            this.关闭按钮.TabIndex = 2;
            this.关闭按钮.Text = "关闭";
            this.关闭按钮.UseVisualStyleBackColor = true;
            this.关闭按钮.字体大小缩放度 = 0F;
            this.关闭按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.关闭按钮.Click += new System.EventHandler(this.关闭按钮_Click);
            // 
            // 标签5
            // 
            this.标签5.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.标签5, 2);
            this.标签5.Margin = new System.Windows.Forms.Padding(4, 8, 4, 0);
            this.标签5.Name = "标签5";
            this.标签5.TabIndex = 13;
            this.标签5.Text = "最近接收的通知:";
            // 
            // 接收记录框
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.接收记录框, 2);
            this.接收记录框.Dock = System.Windows.Forms.DockStyle.Fill;
            this.接收记录框.Margin = new System.Windows.Forms.Padding(4);
            this.接收记录框.Multiline = true;
            this.接收记录框.Name = "接收记录框";
            this.接收记录框.ReadOnly = true;
            this.接收记录框.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.接收记录框.TabIndex = 14;
            this.接收记录框.WordWrap = false;
            // 
            // 通知
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 600);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "通知";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Text = "开放接口";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.通知_FormClosed);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.端口框)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
