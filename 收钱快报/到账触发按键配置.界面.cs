using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 到账触发按键配置的窗口：按顺序列出到账时要按的键，可添加（先按下要用的键，可设按前等待的毫秒数）、删除；
    /// 下面显示最近的日志（串口数据、客显金额、按下的键）
    /// </summary>
    public partial class 到账触发按键配置
    {
        private ListBox 按键列表;
        private 标签 标签1;
        private NumericUpDown 延时框;
        private 按钮 添加按钮;
        private 按钮 删除按钮;
        private FlowLayoutPanel flowLayoutPanel1;
        private 标签 标签2;
        private TextBox 日志框;
        private TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.IContainer components = null;

        public 到账触发按键配置()
        {
            InitializeComponent();
            lock (按键s)
                foreach (var a in 按键s)
                    按键列表.Items.Add(a);
            foreach (var 行 in 日志)
                日志框.AppendText(行 + "\r\n");
            新日志 += 收到日志;
        }

        void 收到日志(string 行)
        {
            // 在串口或收款的线程上
            开始执行(() => 日志框.AppendText(行 + "\r\n"));
        }

        private void 按键列表_Format(object sender, ListControlConvertEventArgs e)
        {
            var a = (到账触发按键)e.ListItem;
            e.Value = (a.延时毫秒 > 0 ? "等" + a.延时毫秒 + "毫秒后按 " : "按 ") + new 按键代码(a.按键);
        }

        private void 添加按钮_Click(object sender, EventArgs e)
        {
            var 设置快捷键 = new 按键设置(Keys.None);
            if (切换窗口(设置快捷键) != DialogResult.OK || 设置快捷键.设置.KeyCode == Keys.None)
                return;
            按键列表.Items.Add(添加按键(设置快捷键.设置.按键, (int)延时框.Value));
        }

        private void 删除按钮_Click(object sender, EventArgs e)
        {
            var a = 按键列表.SelectedItem as 到账触发按键;
            if (a == null)
                return;
            删除按键(a);
            按键列表.Items.Remove(a);
        }

        private void 到账触发按键配置_FormClosed(object sender, FormClosedEventArgs e)
        {
            新日志 -= 收到日志;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                新日志 -= 收到日志;
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.按键列表 = new System.Windows.Forms.ListBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.标签1 = new 收钱快报.标签();
            this.延时框 = new System.Windows.Forms.NumericUpDown();
            this.添加按钮 = new 收钱快报.按钮();
            this.删除按钮 = new 收钱快报.按钮();
            this.标签2 = new 收钱快报.标签();
            this.日志框 = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.延时框)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.按键列表, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.标签2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.日志框, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // 按键列表
            // 
            this.按键列表.Dock = System.Windows.Forms.DockStyle.Fill;
            this.按键列表.FormattingEnabled = true;
            this.按键列表.Margin = new System.Windows.Forms.Padding(4);
            this.按键列表.Name = "按键列表";
            this.按键列表.TabIndex = 0;
            this.按键列表.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.按键列表_Format);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.标签1);
            this.flowLayoutPanel1.Controls.Add(this.延时框);
            this.flowLayoutPanel1.Controls.Add(this.添加按钮);
            this.flowLayoutPanel1.Controls.Add(this.删除按钮);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // 标签1
            // 
            this.标签1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.标签1.AutoSize = true;
            this.标签1.Name = "标签1";
            this.标签1.TabIndex = 0;
            this.标签1.Text = "按前等待(毫秒):";
            // 
            // 延时框
            // 
            this.延时框.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.延时框.Margin = new System.Windows.Forms.Padding(4);
            this.延时框.Maximum = new decimal(new int[] { 60000, 0, 0, 0 });
            this.延时框.Name = "延时框";
            this.延时框.Size = new System.Drawing.Size(120, 34);
            this.延时框.TabIndex = 1;
            // 
            // 添加按钮
            // 
            this.添加按钮.Name = "添加按钮";
            this.添加按钮.TabIndex = 2;
            this.添加按钮.Text = "添加按键";
            this.添加按钮.UseVisualStyleBackColor = true;
            this.添加按钮.字体大小缩放度 = 0F;
            this.添加按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.添加按钮.Click += new System.EventHandler(this.添加按钮_Click);
            // 
            // 删除按钮
            // 
            this.删除按钮.Name = "删除按钮";
            this.删除按钮.TabIndex = 3;
            this.删除按钮.Text = "删除";
            this.删除按钮.UseVisualStyleBackColor = true;
            this.删除按钮.字体大小缩放度 = 0F;
            this.删除按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.删除按钮.Click += new System.EventHandler(this.删除按钮_Click);
            // 
            // 标签2
            // 
            this.标签2.AutoSize = true;
            this.标签2.Margin = new System.Windows.Forms.Padding(4, 8, 4, 0);
            this.标签2.Name = "标签2";
            this.标签2.TabIndex = 2;
            this.标签2.Text = "日志:";
            // 
            // 日志框
            // 
            this.日志框.Dock = System.Windows.Forms.DockStyle.Fill;
            this.日志框.Margin = new System.Windows.Forms.Padding(4);
            this.日志框.Multiline = true;
            this.日志框.Name = "日志框";
            this.日志框.ReadOnly = true;
            this.日志框.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.日志框.TabIndex = 3;
            this.日志框.WordWrap = false;
            // 
            // 到账触发按键配置
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 520);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "到账触发按键配置";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "到账触发按键";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.到账触发按键配置_FormClosed);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.延时框)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
