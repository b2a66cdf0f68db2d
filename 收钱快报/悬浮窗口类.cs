using System;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 无边框的悬浮窗口：按住鼠标左键在窗口或其中任何控件上拖动即可移动窗口，
    /// 松开后按所在位置算出贴靠的屏幕边
    /// </summary>
    public class 悬浮窗口类 : 基础窗口类
    {
        public enum 停靠方位Enum { top, left, right, c }
        /// <summary>
        /// 窗口贴靠的屏幕边，c 为不贴边
        /// </summary>
        protected 停靠方位Enum 停靠方位 = 停靠方位Enum.c;
        /// <summary>
        /// 窗口所在屏幕的工作区
        /// </summary>
        protected Rectangle sc;
        /// <summary>
        /// 这次按下鼠标后窗口被拖动过（松开后仍保留，到下次按下时清除）
        /// </summary>
        public bool 拖动了;

        bool 按下;
        Point 按下时鼠标;
        Point 按下时位置;
        // 离窗口边这么近就算贴边
        const int 贴边距离 = 8;

        public 悬浮窗口类()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            挂上拖动(this);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            挂上拖动(e.Control);
            base.OnControlAdded(e);
        }

        /// <summary>
        /// 控件和它以后添加的子控件都能拖动窗口
        /// </summary>
        void 挂上拖动(Control 控件)
        {
            控件.MouseDown += 鼠标按下;
            控件.MouseMove += 鼠标移动;
            控件.MouseUp += 鼠标松开;
            if (控件 == this) return;
            控件.ControlAdded += (s, e) => 挂上拖动(e.Control);
            foreach (Control 子控件 in 控件.Controls)
                挂上拖动(子控件);
        }

        void 鼠标按下(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            按下 = true;
            拖动了 = false;
            按下时鼠标 = MousePosition;
            按下时位置 = Location;
        }

        void 鼠标移动(object sender, MouseEventArgs e)
        {
            if (!按下) return;
            if ((MouseButtons & MouseButtons.Left) == 0)
            {
                按下 = false;
                return;
            }
            Point 鼠标 = MousePosition;
            int dx = 鼠标.X - 按下时鼠标.X;
            int dy = 鼠标.Y - 按下时鼠标.Y;
            // 移动不到系统拖动距离时还算点击
            if (!拖动了 && Math.Abs(dx) < SystemInformation.DragSize.Width && Math.Abs(dy) < SystemInformation.DragSize.Height)
                return;
            拖动了 = true;
            Location = new Point(按下时位置.X + dx, 按下时位置.Y + dy);
        }

        void 鼠标松开(object sender, MouseEventArgs e)
        {
            if (!按下) return;
            按下 = false;
            if (拖动了) 计算停靠方位();
        }

        /// <summary>
        /// 按窗口现在的位置更新 sc 和 停靠方位
        /// </summary>
        void 计算停靠方位()
        {
            sc = Screen.GetWorkingArea(this);
            if (Top <= sc.Top + 贴边距离)
                停靠方位 = 停靠方位Enum.top;
            else if (Left <= sc.Left + 贴边距离)
                停靠方位 = 停靠方位Enum.left;
            else if (Right >= sc.Right - 贴边距离)
                停靠方位 = 停靠方位Enum.right;
            else
                停靠方位 = 停靠方位Enum.c;
        }
    }
}
