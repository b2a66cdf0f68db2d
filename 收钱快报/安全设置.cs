using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 店主设置：限制店员的权限（禁止修改收款数据、禁止保存设置、只能扫店铺收款码打开本窗口、退出时清空收款记录）。
    /// 勾选立即写进设置；保存时不受“禁止保存设置”限制，直接存盘。
    /// 主窗口 打开店主设置 用 功能函数 创建唯一的一个，关闭店主设置 销毁它
    /// </summary>
    public class 安全设置 : 子窗口类
    {
        private 选择框 禁止修改数据选择框;
        private 选择框 禁止保存设置选择框;
        private 选择框 扫码打开选择框;
        private 选择框 删除收款记录选择框;
        private FlowLayoutPanel flowLayoutPanel1;
        private 按钮 保存按钮;
        private 按钮 关闭按钮;
        private TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.IContainer components = null;

        public 安全设置()
        {
            InitializeComponent();
            禁止修改数据选择框.绑定CheckBox(主窗口类.软件设置, "禁止修改数据");
            禁止保存设置选择框.绑定CheckBox(主窗口类.软件设置, "禁止保存设置");
            扫码打开选择框.绑定CheckBox(主窗口类.软件设置, "只能扫收款二维码打开店主设置");
            删除收款记录选择框.绑定CheckBox(主窗口类.软件设置, "删除收款记录");
        }

        private void 保存按钮_Click(object sender, EventArgs e)
        {
            主窗口类.软件设置.Save();
            主窗口类.Def.应用设置更改归零();
            主窗口类.提醒("店主设置已保存");
            Close();
        }

        private void 关闭按钮_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.禁止修改数据选择框 = new 收钱快报.选择框();
            this.禁止保存设置选择框 = new 收钱快报.选择框();
            this.扫码打开选择框 = new 收钱快报.选择框();
            this.删除收款记录选择框 = new 收钱快报.选择框();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.保存按钮 = new 收钱快报.按钮();
            this.关闭按钮 = new 收钱快报.按钮();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.Controls.Add(this.禁止修改数据选择框, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.禁止保存设置选择框, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.扫码打开选择框, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.删除收款记录选择框, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 4);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(8, 8);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // 禁止修改数据选择框
            // 
            this.禁止修改数据选择框.AutoSize = true;
            this.禁止修改数据选择框.Margin = new System.Windows.Forms.Padding(4);
            this.禁止修改数据选择框.Name = "禁止修改数据选择框";
            this.禁止修改数据选择框.TabIndex = 0;
            this.禁止修改数据选择框.Text = "禁止修改收款数据";
            this.禁止修改数据选择框.UseVisualStyleBackColor = true;
            // 
            // 禁止保存设置选择框
            // 
            this.禁止保存设置选择框.AutoSize = true;
            this.禁止保存设置选择框.Margin = new System.Windows.Forms.Padding(4);
            this.禁止保存设置选择框.Name = "禁止保存设置选择框";
            this.禁止保存设置选择框.TabIndex = 1;
            this.禁止保存设置选择框.Text = "禁止保存设置";
            this.禁止保存设置选择框.UseVisualStyleBackColor = true;
            // 
            // 扫码打开选择框
            // 
            this.扫码打开选择框.AutoSize = true;
            this.扫码打开选择框.Margin = new System.Windows.Forms.Padding(4);
            this.扫码打开选择框.Name = "扫码打开选择框";
            this.扫码打开选择框.TabIndex = 2;
            this.扫码打开选择框.Text = "只能用微信扫店铺收款二维码打开店主设置";
            this.扫码打开选择框.UseVisualStyleBackColor = true;
            // 
            // 删除收款记录选择框
            // 
            this.删除收款记录选择框.AutoSize = true;
            this.删除收款记录选择框.Margin = new System.Windows.Forms.Padding(4);
            this.删除收款记录选择框.Name = "删除收款记录选择框";
            this.删除收款记录选择框.TabIndex = 3;
            this.删除收款记录选择框.Text = "退出软件时清空收款记录";
            this.删除收款记录选择框.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.保存按钮);
            this.flowLayoutPanel1.Controls.Add(this.关闭按钮);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 4;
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
            // 关闭按钮
            // 
            this.关闭按钮.Name = "关闭按钮";
            this.关闭按钮.TabIndex = 1;
            this.关闭按钮.Text = "关闭";
            this.关闭按钮.UseVisualStyleBackColor = true;
            this.关闭按钮.字体大小缩放度 = 0F;
            this.关闭按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.关闭按钮.Click += new System.EventHandler(this.关闭按钮_Click);
            // 
            // 安全设置
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "安全设置";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Text = "店主设置";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
