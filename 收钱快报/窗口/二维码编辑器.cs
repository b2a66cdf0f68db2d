/*
 * Lets the user type or paste text and see it drawn as a QR code. Every text change draws the
 * picture again. The paste button puts the clipboard text into the box, which fires the same
 * change handler.
 */
namespace 收钱快报.窗口
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class 二维码编辑器 : Form
    {
        private PictureBox pictureBox1;
        public TextBox textBox二维码文本内容;
        private 按钮 按钮1;
        private System.ComponentModel.IContainer components = null;

        public 二维码编辑器()
        {
            this.InitializeComponent();
        }

        private void 二维码编辑器_Load(object sender, EventArgs e)
        {
        }

        private void TextBox1_TextChanged(object sender, EventArgs e)
        {
            // Builds a new 200×200 image on each change, so the picture follows the text as it is
            // typed.
            this.pictureBox1.Image = BarQrCodeHelper.生成二维码((sender as TextBox).Text, null, 200, 200);
        }

        private void 按钮1_Click(object sender, EventArgs e)
        {
            this.textBox二维码文本内容.Text = Clipboard.GetText();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new PictureBox();
            this.textBox二维码文本内容 = new TextBox();
            this.按钮1 = new 按钮();
            ((System.ComponentModel.ISupportInitialize)this.pictureBox1).BeginInit();
            base.SuspendLayout();
            this.pictureBox1.Location = new Point(-4, 0x30);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0x1b1, 0x1aa);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.textBox二维码文本内容.Location = new Point(0x11, 7);
            this.textBox二维码文本内容.Name = "textBox二维码文本内容";
            this.textBox二维码文本内容.Size = new Size(0x19c, 0x15);
            this.textBox二维码文本内容.TabIndex = 1;
            this.textBox二维码文本内容.TextChanged += new EventHandler(this.TextBox1_TextChanged);
            this.按钮1.AutoSize = true;
            this.按钮1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.按钮1.ForeColor = Color.Black;
            this.按钮1.Location = new Point(0x1cd, 12);
            this.按钮1.MinimumSize = new Size(30, 20);
            this.按钮1.Name = "按钮1";
            this.按钮1.Size = new Size(0x27, 0x16);
            this.按钮1.TabIndex = 2;
            this.按钮1.Text = "粘贴";
            this.按钮1.UseVisualStyleBackColor = true;
            this.按钮1.字体大小缩放度 = 0f;
            this.按钮1.字体样式 = FontStyle.Regular;
            this.按钮1.Click += new EventHandler(this.按钮1_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(800, 490);
            base.Controls.Add(this.按钮1);
            base.Controls.Add(this.textBox二维码文本内容);
            base.Controls.Add(this.pictureBox1);
            base.Name = "二维码编辑器";
            this.Text = "二维码编辑器";
            base.Load += new EventHandler(this.二维码编辑器_Load);
            ((System.ComponentModel.ISupportInitialize)this.pictureBox1).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
