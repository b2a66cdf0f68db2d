using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 卸载前的确认：卸载返回 OK，取消返回 Cancel；勾选 checkBox1 时卸载还删除设置、工作文件夹里的数据
    /// （由 主窗口类.卸载 执行）
    /// </summary>
    public class 卸载 : 弹窗类
    {
        private 标签 标签1;
        public 选择框 checkBox1;
        private FlowLayoutPanel flowLayoutPanel1;
        private 按钮 卸载按钮;
        private 按钮 取消按钮;
        private TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.IContainer components = null;

        public 卸载()
        {
            InitializeComponent();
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
            this.checkBox1 = new 收钱快报.选择框();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.卸载按钮 = new 收钱快报.按钮();
            this.取消按钮 = new 收钱快报.按钮();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.Controls.Add(this.标签1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkBox1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(8, 8);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // 标签1
            // 
            this.标签1.AutoSize = true;
            this.标签1.Margin = new System.Windows.Forms.Padding(4, 8, 4, 8);
            this.标签1.Name = "标签1";
            this.标签1.TabIndex = 0;
            this.标签1.Text = "确定要卸载收钱快报吗?";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Margin = new System.Windows.Forms.Padding(4);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.TabIndex = 1;
            this.checkBox1.Text = "同时删除软件设置和收款记录等数据";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.卸载按钮);
            this.flowLayoutPanel1.Controls.Add(this.取消按钮);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // 卸载按钮
            // 
            this.卸载按钮.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.卸载按钮.Name = "卸载按钮";
            this.卸载按钮.TabIndex = 0;
            this.卸载按钮.Text = "卸载";
            this.卸载按钮.UseVisualStyleBackColor = true;
            this.卸载按钮.字体大小缩放度 = 0F;
            this.卸载按钮.字体样式 = System.Drawing.FontStyle.Regular;
            // 
            // 取消按钮
            // 
            this.取消按钮.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.取消按钮.Name = "取消按钮";
            this.取消按钮.TabIndex = 1;
            this.取消按钮.Text = "取消";
            this.取消按钮.UseVisualStyleBackColor = true;
            this.取消按钮.字体大小缩放度 = 0F;
            this.取消按钮.字体样式 = System.Drawing.FontStyle.Regular;
            // 
            // 卸载
            // 
            this.AcceptButton = this.取消按钮;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.取消按钮;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "卸载";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Text = "卸载收钱快报";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
