using System;
using System.Drawing;
using System.Windows.Automation;

namespace 收钱快报.win
{
    /// <summary>
    /// 屏幕上的窗口和控件的图像
    /// </summary>
    public static class 窗口
    {
        /// <summary>
        /// 截取控件在屏幕上的区域
        /// </summary>
        public static Image ToBitmap(AutomationElement 控件)
        {
            var r = 控件.Current.BoundingRectangle;
            var 图 = new Bitmap(Math.Max(1, (int)r.Width), Math.Max(1, (int)r.Height));
            using (var g = Graphics.FromImage(图))
                g.CopyFromScreen((int)r.X, (int)r.Y, 0, 0, 图.Size);
            return 图;
        }
        /// <summary>
        /// 窗口所属程序（路径）的图标
        /// </summary>
        public static Image 获取窗口图标(IntPtr hwnd, string 路径)
        {
            try { return Icon.ExtractAssociatedIcon(路径)?.ToBitmap(); }
            catch (ArgumentException) { return null; }
        }
    }
}
