using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报.窗口
{
    /// <summary>
    /// 第一次开启个人支付宝收款播报前的设置（支付宝收款方案 的个人版）：
    /// 以后启动软件时是否自动开启（设置 支付宝自动化），是否隐藏支付宝及旺旺窗口（设置 隐藏支付宝及旺旺）。
    /// 勾选立即写进设置；关闭后照常启动支付宝
    /// </summary>
    public class 支付宝首次设置 : 子窗口类
    {
        private 标签 标签1;
        private 选择框 自动开启选择框;
        private 选择框 隐藏窗口选择框;
        private 按钮 确定按钮;
        private TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.IContainer components = null;

        public 支付宝首次设置()
        {
            InitializeComponent();
            自动开启选择框.绑定CheckBox(主窗口类.软件设置, "支付宝自动化");
            隐藏窗口选择框.绑定CheckBox(主窗口类.软件设置, "隐藏支付宝及旺旺");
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
            this.标签1 = new 收钱快报.标签();
            this.自动开启选择框 = new 收钱快报.选择框();
            this.隐藏窗口选择框 = new 收钱快报.选择框();
            this.确定按钮 = new 收钱快报.按钮();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.Controls.Add(this.标签1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.自动开启选择框, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.隐藏窗口选择框, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.确定按钮, 0, 3);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(8, 8);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // 标签1
            // 
            this.标签1.AutoSize = true;
            this.标签1.Margin = new System.Windows.Forms.Padding(4, 8, 4, 8);
            this.标签1.Name = "标签1";
            this.标签1.TabIndex = 0;
            this.标签1.Text = "软件将打开支付宝,请登录要播报收款的支付宝账号。";
            // 
            // 自动开启选择框
            // 
            this.自动开启选择框.AutoSize = true;
            this.自动开启选择框.Margin = new System.Windows.Forms.Padding(4);
            this.自动开启选择框.Name = "自动开启选择框";
            this.自动开启选择框.TabIndex = 1;
            this.自动开启选择框.Text = "以后启动软件时自动开启支付宝收款播报";
            this.自动开启选择框.UseVisualStyleBackColor = true;
            // 
            // 隐藏窗口选择框
            // 
            this.隐藏窗口选择框.AutoSize = true;
            this.隐藏窗口选择框.Margin = new System.Windows.Forms.Padding(4);
            this.隐藏窗口选择框.Name = "隐藏窗口选择框";
            this.隐藏窗口选择框.TabIndex = 2;
            this.隐藏窗口选择框.Text = "隐藏支付宝及旺旺窗口";
            this.隐藏窗口选择框.UseVisualStyleBackColor = true;
            // 
            // 确定按钮
            // 
            this.确定按钮.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.确定按钮.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.确定按钮.Name = "确定按钮";
            this.确定按钮.TabIndex = 3;
            this.确定按钮.Text = "确定";
            this.确定按钮.UseVisualStyleBackColor = true;
            this.确定按钮.字体大小缩放度 = 0F;
            this.确定按钮.字体样式 = System.Drawing.FontStyle.Regular;
            // 
            // 支付宝首次设置
            // 
            this.AcceptButton = this.确定按钮;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "支付宝首次设置";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Text = "支付宝收款播报设置";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
