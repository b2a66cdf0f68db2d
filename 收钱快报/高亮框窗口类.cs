using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 在屏幕上框出一块区域的置顶窗口：只画边框，中间透明，鼠标点击穿透到下面的窗口，不抢焦点
    /// </summary>
    public class 高亮框窗口类 : Form
    {
        const int WS_EX_TRANSPARENT = 0x20;
        const int WS_EX_TOOLWINDOW = 0x80;
        const int WS_EX_TOPMOST = 0x8;
        const int WS_EX_NOACTIVATE = 0x8000000;
        // 边框粗细
        const int 边框宽度 = 3;

        Color _颜色 = Color.Red;
        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color 颜色
        {
            get => _颜色;
            set
            {
                _颜色 = value;
                Invalidate();
            }
        }

        public 高亮框窗口类()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            // 背景色设为透明色，窗口只剩边框
            BackColor = Color.Magenta;
            TransparencyKey = BackColor;
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override bool ShowWithoutActivation => true;

        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                cp.ExStyle |= WS_EX_TRANSPARENT | WS_EX_TOOLWINDOW | WS_EX_TOPMOST | WS_EX_NOACTIVATE;
                return cp;
            }
        }

        /// <summary>
        /// 把框移到屏幕区域 r 并重画
        /// </summary>
        public void SetRect(Rectangle r)
        {
            Bounds = r;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (var 笔 = new Pen(颜色, 边框宽度) { Alignment = PenAlignment.Inset })
                e.Graphics.DrawRectangle(笔, 0, 0, Width - 1, Height - 1);
            base.OnPaint(e);
        }
    }
}
