/*
 * Offers recharge amounts as buttons. button2 switches to a 二维码充值 window for a count of 100, which
 * that window's title shows as the amount followed by 充值.
 */
namespace 收钱快报.窗口
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class 接口充值 : 收钱快报窗口类
    {
        private 按钮 button1;
        private 按钮 button2;
        private System.ComponentModel.IContainer components = null;

        public 接口充值()
        {
            this.InitializeComponent();
        }

        private void 接口充值_Load(object sender, EventArgs e)
        {
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // The new window's constructor has already started the online recharge request.
            base.切换窗口(new 二维码充值(100));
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
            this.button1 = new 按钮();
            this.button2 = new 按钮();
            base.SuspendLayout();
            this.button1.Location = new Point(0x111, 0x33);
            this.button1.Margin = new Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0xac, 0x6b);
            this.button1.TabIndex = 0;
            this.button1.Text = "充值:1000元\r\n\r\n费率:千分之一\r\n可收款一百万元\r\n";
            this.button1.UseVisualStyleBackColor = true;
            this.button2.Location = new Point(0x35, 0x33);
            this.button2.Margin = new Padding(4);
            this.button2.Name = "button2";
            this.button2.Size = new Size(170, 0x6b);
            this.button2.TabIndex = 0;
            this.button2.Text = "充值:100元\r\n\r\n费率:百分之一\r\n可收款一万元";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            base.AutoScaleDimensions = new SizeF(10f, 20f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1f2, 0xe4);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.button1);
            base.Margin = new Padding(4);
            base.Name = "接口充值";
            this.Text = "接口充值";
            base.Load += new EventHandler(this.接口充值_Load);
            base.ResumeLayout(false);
        }
    }
}
