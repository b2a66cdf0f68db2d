using System;
using System.Runtime.InteropServices;

namespace 收钱快报.窗口.控件
{
    /// <summary>
    /// 画选项卡时用的 GDI 调色板函数
    /// </summary>
    internal static class SafeNativeMethods
    {
        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectPalette(HandleRef hdc, HandleRef hpal, int bForceBackground);
        [DllImport("gdi32.dll")]
        public static extern int RealizePalette(HandleRef hdc);
    }
}
