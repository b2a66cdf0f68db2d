using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报.窗口
{
    /// <summary>
    /// 开启功能前的引导提示：一段说明加一张手机上的操作截图。
    /// 确定返回 OK（继续），不再提示返回 Ignore（继续，以后不再显示），取消返回 Cancel（取消这次操作）
    /// </summary>
    public class 引导提示 : 子窗口类
    {
        private 标签 提示内容标签;
        private PictureBox 图片框;
        private FlowLayoutPanel flowLayoutPanel1;
        private 按钮 确定按钮;
        private 按钮 不再提示按钮;
        private 按钮 取消按钮;
        private TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.IContainer components = null;

        public 引导提示(string 提示内容, Bitmap 图片)
        {
            InitializeComponent();
            提示内容标签.Text = 提示内容;
            图片框.Image = 图片;
            图片框.Visible = 图片 != null;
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
            this.提示内容标签 = new 收钱快报.标签();
            this.图片框 = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.确定按钮 = new 收钱快报.按钮();
            this.不再提示按钮 = new 收钱快报.按钮();
            this.取消按钮 = new 收钱快报.按钮();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.图片框)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.Controls.Add(this.提示内容标签, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.图片框, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(8, 8);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // 提示内容标签
            // 
            this.提示内容标签.AutoSize = true;
            this.提示内容标签.Margin = new System.Windows.Forms.Padding(4, 8, 4, 8);
            this.提示内容标签.MaximumSize = new System.Drawing.Size(560, 0);
            this.提示内容标签.Name = "提示内容标签";
            this.提示内容标签.TabIndex = 0;
            // 
            // 图片框
            // 
            this.图片框.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.图片框.Margin = new System.Windows.Forms.Padding(4);
            this.图片框.Name = "图片框";
            this.图片框.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.图片框.TabIndex = 1;
            this.图片框.TabStop = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.确定按钮);
            this.flowLayoutPanel1.Controls.Add(this.不再提示按钮);
            this.flowLayoutPanel1.Controls.Add(this.取消按钮);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // 确定按钮
            // 
            this.确定按钮.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.确定按钮.Name = "确定按钮";
            this.确定按钮.TabIndex = 0;
            this.确定按钮.Text = "确定";
            this.确定按钮.UseVisualStyleBackColor = true;
            this.确定按钮.字体大小缩放度 = 0F;
            this.确定按钮.字体样式 = System.Drawing.FontStyle.Regular;
            // 
            // 不再提示按钮
            // 
            this.不再提示按钮.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.不再提示按钮.Name = "不再提示按钮";
            this.不再提示按钮.TabIndex = 1;
            this.不再提示按钮.Text = "不再提示";
            this.不再提示按钮.UseVisualStyleBackColor = true;
            this.不再提示按钮.字体大小缩放度 = 0F;
            this.不再提示按钮.字体样式 = System.Drawing.FontStyle.Regular;
            // 
            // 取消按钮
            // 
            this.取消按钮.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.取消按钮.Name = "取消按钮";
            this.取消按钮.TabIndex = 2;
            this.取消按钮.Text = "取消";
            this.取消按钮.UseVisualStyleBackColor = true;
            this.取消按钮.字体大小缩放度 = 0F;
            this.取消按钮.字体样式 = System.Drawing.FontStyle.Regular;
            // 
            // 引导提示
            // 
            this.AcceptButton = this.确定按钮;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.取消按钮;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "引导提示";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.Text = "提示";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.图片框)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
