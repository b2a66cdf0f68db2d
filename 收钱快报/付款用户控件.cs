using System;
using System.Drawing;
using System.Windows.Forms;
using 微信支付宝收款语音播报.Properties;

namespace 收钱快报
{
    /// <summary>
    /// 正在付款的顾客卡片：头像、昵称、金额、扫码时间，右边的 × 关掉卡片
    /// </summary>
    public class 付款用户控件 : UserControl
    {
        付款用户控件(收款记录类 收款记录)
        {
            SuspendLayout();
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = 主题.BackColor;
            Margin = new Padding(2);

            var 行 = new FlowLayoutPanel()
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                WrapContents = false,
                Margin = Padding.Empty,
            };

            Image 头像 = null;
            try
            {
                头像 = 收款记录.顾客?.头像 ?? 收款记录.类型图像;
            }
            catch (Exception)
            {
                // 取不到顾客时只显示文字
            }
            if (头像 != null)
            {
                int 边长 = Font.Height * 3;
                行.Controls.Add(new PictureBox()
                {
                    Image = 头像,
                    SizeMode = PictureBoxSizeMode.Zoom,
                    Size = new Size(边长, 边长),
                });
            }

            var 信息 = new FlowLayoutPanel()
            {
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin = Padding.Empty,
            };
            string 昵称 = 收款记录.昵称;
            if (string.IsNullOrEmpty(昵称)) 昵称 = 收款记录.类型;
            信息.Controls.Add(new 标签(昵称) { AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
            if (收款记录.金额 != 0)
                信息.Controls.Add(new 标签(string.Format("{0:0.00}元", 收款记录.金额)) { AutoSize = true, ForeColor = Color.Red });
            信息.Controls.Add(new 标签(string.Format("{0:HH:mm:ss} {1}", 收款记录.创建时间, 收款记录.类型)) { AutoSize = true });
            行.Controls.Add(信息);

            var 关闭按钮 = new 按钮() { Text = "×", TabStop = false, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            关闭按钮.Click += (s, e) => Dispose();
            行.Controls.Add(关闭按钮);

            Controls.Add(行);
            // 卡片跟着内容的大小
            行.SizeChanged += (s, e) => ClientSize = 行.Size;
            ResumeLayout();
            ClientSize = 行.PreferredSize;
        }

        /// <summary>
        /// 为正在付款的收款记录做一张卡片
        /// </summary>
        public static 付款用户控件 创建(收款记录类 收款记录) => new 付款用户控件(收款记录);

        /// <summary>
        /// 顾客漏单时的提醒：先放提醒音效，再说补单提示语
        /// </summary>
        public static void 漏单提醒()
        {
            主窗口类.a语音.添加(语音.提醒音效);
            主窗口类.a语音.添加(Settings.Default.补单提示语);
        }
    }
}
