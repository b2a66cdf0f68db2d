/*
 * Shows a QR code for paying a recharge of the given number of days, with a countdown of how long
 * it stays valid. The constructor asks 在线服务.充值 for the image bytes. When they arrive, the callback
 * shows the image, sets a 30-second deadline and starts the recharge on 收钱快报服务.def. 扫码成功 pushes
 * the deadline to 150 seconds. The one-second timer redraws the countdown and closes the form once
 * the deadline passes, and closing cancels and ends the recharge.
 */
namespace 收钱快报.窗口
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    public class 二维码充值 : 收钱快报窗口类
    {
        /// <summary>
        /// Deadline in network time, read by Timer1_Tick and set by the image callback and by 扫码成功.
        /// </summary>
        private DateTime 二维码到期时间;
        /// <summary>
        /// Set from outside the form; the next timer tick then sets DialogResult to OK.
        /// </summary>
        public bool 结束;
        private Label label2;
        private Label label有效时间;
        private Label label扫码成功;
        private System.Windows.Forms.Timer timer1;
        private Panel panel1;
        private Label label标题;
        private PictureBox pictureBox;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private System.ComponentModel.IContainer components = null;

        public 二维码充值(int 天数)
        {
            this.InitializeComponent();
            this.label有效时间.Font = new Font(收钱快报.资源.LEDfontFamily, 15f, FontStyle.Bold);
            在线服务.充值(天数, delegate (byte[] bs) {
                if (bs != null)
                {
                    // Polls every 100 ms until the form has been created, then hands the update to
                    // 开始执行.
                    while (!base.Created)
                    {
                        Thread.Sleep(100);
                    }
                    base.开始执行(delegate {
                        this.pictureBox.Image = Image.FromStream(new MemoryStream(bs));
                        收钱快报.主窗口类.提醒("请使用微信扫码");
                        收钱快报.主窗口类.提醒("请在收到扫码成功以后再付款!");
                        this.二维码到期时间 = 网络时间.Now.AddSeconds(30.0);
                        this.label标题.Text = 在线服务.实际充值金额 + "元" + this.天数ToString(天数);
                        收钱快报.收钱快报服务.def.开始充值();
                    });
                }
            });
        }

        /// <summary>
        /// Picks the title word from the day count, and the first match wins: 100 or 1000 give 充值,
        /// 31 gives 包月, 180–184 give 半年, 90–93 give 一季, 365 gives 年会员, 1 gives 试用, and 5475 or more
        /// gives 顶级会员.
        /// </summary>
        private string 天数ToString(int 天数)
        {
            if ((天数 == 100) || (天数 == 0x3e8))
            {
                return "充值";
            }
            if (天数 == 0x1f)
            {
                return "包月";
            }
            if ((天数 >= 180) && (天数 <= 0xb8))
            {
                return "半年";
            }
            if ((天数 >= 90) && (天数 <= 0x5d))
            {
                return "一季";
            }
            if (天数 == 0x16d)
            {
                return "年会员";
            }
            if (天数 == 1)
            {
                return "试用";
            }
            if (天数 >= 5475)
            {
                return "顶级会员";
            }
            // A count within 10 days past whole years is shown as years, so 730 and 740 both give
            // 2年; any other count is shown as days, so 60 gives 包60天.
            if ((天数 % 0x16d) <= 10)
            {
                return string.Format("{0}年", 天数 / 0x16d);
            }
            return string.Format("包{0}天", 天数);
        }

        internal void 扫码成功()
        {
            this.二维码到期时间 = 网络时间.Now.AddSeconds(150.0);
            this.label扫码成功.Visible = true;
            收钱快报.主窗口类.a语音.添加(语音.扫码音效);
            this.Text = this.label2.Text = "可付款!";
            收钱快报.主窗口类.提醒("扫码成功,可付款!");
        }

        private void 二维码充值_FormClosed(object sender, FormClosedEventArgs e)
        {
            在线服务.取消充值();
            收钱快报.收钱快报服务.def.结束充值();
        }

        private void Timer1_Tick(object sender, EventArgs e)
        {
            TimeSpan span = this.二维码到期时间 - 网络时间.Now;
            // Minutes and Seconds are parts of the span, not totals: 150 s left shows 2分30秒, and
            // 45 s left shows 45秒.
            if (span.Minutes == 0)
            {
                this.label有效时间.Text = string.Format("{0}秒", span.Seconds);
            }
            else
            {
                this.label有效时间.Text = string.Format("{0}分{1}秒", span.Minutes, span.Seconds);
            }
            if (span.TotalMilliseconds <= 0.0)
            {
                base.Close();
            }
            // Setting DialogResult closes a form that was shown with ShowDialog.
            if (this.结束)
            {
                base.DialogResult = DialogResult.OK;
            }
        }

        private void 二维码充值_Load(object sender, EventArgs e)
        {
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
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.label2 = new Label();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.label标题 = new Label();
            this.panel1 = new Panel();
            this.pictureBox = new PictureBox();
            this.label扫码成功 = new Label();
            this.label有效时间 = new Label();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.pictureBox).BeginInit();
            base.SuspendLayout();
            this.timer1.Enabled = true;
            this.timer1.Interval = 0x3e8;
            this.timer1.Tick += new EventHandler(this.Timer1_Tick);
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel2.Controls.Add(this.label2);
            this.flowLayoutPanel2.Controls.Add(this.flowLayoutPanel1);
            this.flowLayoutPanel2.Controls.Add(this.label有效时间);
            this.flowLayoutPanel2.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel2.Location = new Point(0, 0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new Size(0x128, 0x17d);
            this.flowLayoutPanel2.TabIndex = 9;
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.label2.AutoSize = true;
            this.label2.Font = new Font("宋体", 21.75f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.label2.ForeColor = Color.Red;
            this.label2.Location = new Point(10, 10);
            this.label2.Margin = new Padding(3, 10, 3, 15);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x113, 0x1d);
            this.label2.TabIndex = 3;
            this.label2.Text = "请先扫码,不可付款!";
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.label标题);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            // 标题和二维码排成一列：Mono 按换列算它的大小，窗口就小了，倒计时排到窗口外看不见
            this.flowLayoutPanel1.WrapContents = false;
            this.flowLayoutPanel1.Location = new Point(30, 0x39);
            this.flowLayoutPanel1.Margin = new Padding(30, 3, 30, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(0xec, 0x110);
            this.flowLayoutPanel1.TabIndex = 8;
            this.label标题.AutoSize = true;
            this.label标题.BackColor = Color.Navy;
            this.label标题.Dock = DockStyle.Top;
            this.label标题.Font = new Font("宋体", 21.75f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.label标题.ForeColor = SystemColors.ButtonHighlight;
            this.label标题.Location = new Point(0, 0);
            this.label标题.Margin = new Padding(0);
            this.label标题.Name = "label标题";
            this.label标题.Size = new Size(0xec, 0x1d);
            this.label标题.TabIndex = 6;
            this.label标题.Text = "包月";
            this.label标题.TextAlign = ContentAlignment.MiddleCenter;
            this.panel1.BackColor = SystemColors.ButtonHighlight;
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label扫码成功);
            this.panel1.Controls.Add(this.pictureBox);
            this.panel1.Location = new Point(0, 0x1d);
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new Padding(0x12);
            this.panel1.Size = new Size(0xec, 0xf3);
            this.panel1.TabIndex = 5;
            this.pictureBox.Dock = DockStyle.Fill;
            this.pictureBox.Location = new Point(0x12, 0x12);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(0xc6, 0xcd);
            this.pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            this.label扫码成功.Dock = DockStyle.Fill;
            this.label扫码成功.Font = new Font("宋体", 26.25f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.label扫码成功.ForeColor = Color.OrangeRed;
            this.label扫码成功.Location = new Point(0x12, 0x12);
            this.label扫码成功.Name = "label扫码成功";
            this.label扫码成功.Size = new Size(0xc6, 0xcd);
            this.label扫码成功.TabIndex = 2;
            this.label扫码成功.Text = "扫码成功";
            this.label扫码成功.TextAlign = ContentAlignment.MiddleCenter;
            this.label扫码成功.Visible = false;
            this.label有效时间.BackColor = Color.LimeGreen;
            this.label有效时间.ForeColor = SystemColors.ButtonHighlight;
            this.label有效时间.Location = new Point(80, 0x156);
            this.label有效时间.Margin = new Padding(80, 10, 3, 10);
            this.label有效时间.Name = "label有效时间";
            this.label有效时间.Size = new Size(0x83, 0x1d);
            this.label有效时间.TabIndex = 4;
            this.label有效时间.Text = "3分00秒";
            this.label有效时间.TextAlign = ContentAlignment.MiddleCenter;
            base.AutoScaleDimensions = new SizeF(11f, 21f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            base.ClientSize = new Size(310, 396);
            base.Controls.Add(this.flowLayoutPanel2);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Margin = new Padding(6, 5, 6, 5);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "二维码充值";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = " 请先扫码,不可付款!";
            base.TopMost = true;
            base.FormClosed += new FormClosedEventHandler(this.二维码充值_FormClosed);
            base.Load += new EventHandler(this.二维码充值_Load);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.pictureBox).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
