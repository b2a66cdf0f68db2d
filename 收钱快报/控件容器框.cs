/*
 * A FlowLayoutPanel that takes 主题.BackColor when it is built and, after each message whose code
 * equals 重画自己, draws its own one-pixel border in 主题.边框颜色 on the window DC when BorderStyle is
 * FixedSingle.
 */
using System;
using System.ComponentModel;

    [DesignOnly(true)]
    public class 控件容器框 : System.Windows.Forms.FlowLayoutPanel
    {
        public const int 重画自己 = 0x000F;
        public 控件容器框()
        {
            this.BackColor = 收钱快报.主题.BackColor;
        }
        [DesignOnly(true)]
        public new System.Drawing.Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            try
            {
                // Exceptions from base handling are swallowed, so the border step below still
                // runs.
                base.WndProc(ref m);
            }
            catch (Exception)
            {
            }
            if (m.Msg == 重画自己)
            {
                IntPtr hdc = 基础窗口类.GetWindowDC(m.HWnd);
                // With no DC there is nothing to draw on or release, so the method returns at
                // once.
                if (hdc.ToInt32() == 0)
                {
                    return;
                }
                if (BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle)
                {
                    System.Drawing.Pen p = new System.Drawing.Pen(收钱快报.主题.边框颜色, 1);
                    System.Drawing.Graphics g = System.Drawing.Graphics.FromHdc(hdc);
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    // Width - 1 and Height - 1 keep the right and bottom lines inside the window.
                    g.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
                    p.Dispose();
                }
                m.Result = IntPtr.Zero;
                // The DC is released only after drawing ends.
                基础窗口类.ReleaseDC(m.HWnd, hdc);
            }
        }
    }
