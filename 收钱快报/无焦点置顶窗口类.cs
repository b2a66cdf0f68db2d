using System;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 显示和点击时都不抢走焦点、总在最前面的无边框窗口，用来在别的程序上面放按钮
    /// </summary>
    public class 无焦点置顶窗口类 : Form
    {
        const int WS_EX_TOPMOST = 0x8;
        const int WS_EX_TOOLWINDOW = 0x80;
        const int WS_EX_NOACTIVATE = 0x8000000;
        const int WM_MOUSEACTIVATE = 0x21;
        const int MA_NOACTIVATE = 3;

        public 无焦点置顶窗口类()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
        }

        protected override bool ShowWithoutActivation => true;

        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                cp.ExStyle |= WS_EX_NOACTIVATE | WS_EX_TOPMOST | WS_EX_TOOLWINDOW;
                return cp;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // 鼠标点在窗口上也不激活它
            if (m.Msg == WM_MOUSEACTIVATE)
            {
                m.Result = (IntPtr)MA_NOACTIVATE;
                return;
            }
            base.WndProc(ref m);
        }
    }
}
