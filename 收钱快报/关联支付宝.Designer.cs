namespace 收钱快报
{
    partial class 关联支付宝
    {
        private System.ComponentModel.IContainer components = null;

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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.圆角标签1 = new 圆角标签();
            this.启用商家收款 = new 配置框();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.AccessibleDescription = "支付宝扫一扫";
            this.pictureBox1.Location = new System.Drawing.Point(23, 95);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(200, 200);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // 圆角标签1
            // 
            this.圆角标签1.AutoSize = true;
            this.圆角标签1.Location = new System.Drawing.Point(49, 55);
            this.圆角标签1.Name = "圆角标签1";
            this.圆角标签1.Size = new System.Drawing.Size(136, 21);
            this.圆角标签1.TabIndex = 1;
            this.圆角标签1.TabStop = true;
            this.圆角标签1.Text = "支付宝扫一扫";
            this.圆角标签1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // 启用商家收款
            // 
            this.启用商家收款.AutoSize = true;
            this.启用商家收款.Location = new System.Drawing.Point(12, 12);
            this.启用商家收款.Name = "启用商家收款";
            this.启用商家收款.Size = new System.Drawing.Size(239, 25);
            this.启用商家收款.TabIndex = 2;
            this.启用商家收款.Text = "自动关联支付宝商家版";
            this.启用商家收款.UseVisualStyleBackColor = true;
            this.启用商家收款.CheckedChanged += new System.EventHandler(this.启用商家收款_CheckedChanged);
            // 
            // 关联支付宝
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 345);
            this.Controls.Add(this.启用商家收款);
            this.Controls.Add(this.圆角标签1);
            this.Controls.Add(this.pictureBox1);
            this.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.Name = "关联支付宝";
            this.Text = "关联支付宝";
            this.Load += new System.EventHandler(this.关联支付宝_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pictureBox1;
        private 圆角标签 圆角标签1;
        private 配置框 启用商家收款;
    }
}
