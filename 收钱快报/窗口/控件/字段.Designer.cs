namespace 收钱快报.窗口.控件
{
    partial class 字段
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
            this.名称 = new 收钱快报.标签();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.名称.AutoSize = true;
            this.名称.Dock = System.Windows.Forms.DockStyle.Left;
            this.名称.Location = new System.Drawing.Point(0, 0);
            this.名称.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.名称.Name = "名称";
            this.名称.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.名称.Size = new System.Drawing.Size(35, 18);
            this.名称.TabIndex = 0;
            this.名称.TabStop = true;
            this.名称.Text = "名称:";
            this.名称.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.Location = new System.Drawing.Point(40, 3);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(108, 21);
            this.textBox1.TabIndex = 1;
            this.textBox1.SizeChanged += new System.EventHandler(this.textBox1_SizeChanged);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.名称);
            this.Name = "字段";
            this.Size = new System.Drawing.Size(149, 26);
            this.Load += new System.EventHandler(this.字段_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private 收钱快报.标签 名称;
        private System.Windows.Forms.TextBox textBox1;
    }
}
