using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace 收钱快报
{
    /// <summary>
    /// 生成只在部分角上圆角的矩形路径
    /// </summary>
    public static class GraphicsPathHelper
    {
        /// <summary>
        /// 哪些角是圆角：Top 为上面两个角，Left 为左边两个角，依此类推
        /// </summary>
        public enum RoundStyle { None, All, Left, Right, Top, Bottom }

        /// <summary>
        /// 矩形路径，style 指定的角按 radius 半径画圆角；correction 为真时右边和下边各收进 1 像素，画边框时不会出界
        /// </summary>
        public static GraphicsPath CreatePath(Rectangle rect, int radius, RoundStyle style, bool correction)
        {
            if (correction)
            {
                rect.Width -= 1;
                rect.Height -= 1;
            }
            GraphicsPath path = new GraphicsPath();
            int 直径 = Math.Min(radius * 2, Math.Min(rect.Width, rect.Height));
            if (style == RoundStyle.None || 直径 <= 0)
            {
                path.AddRectangle(rect);
                return path;
            }
            bool 左上 = style == RoundStyle.All || style == RoundStyle.Left || style == RoundStyle.Top;
            bool 右上 = style == RoundStyle.All || style == RoundStyle.Right || style == RoundStyle.Top;
            bool 右下 = style == RoundStyle.All || style == RoundStyle.Right || style == RoundStyle.Bottom;
            bool 左下 = style == RoundStyle.All || style == RoundStyle.Left || style == RoundStyle.Bottom;

            // 顺时针从左上角开始，直角的角只加一个点
            if (左上) path.AddArc(rect.Left, rect.Top, 直径, 直径, 180, 90);
            else path.AddLine(rect.Left, rect.Top, rect.Left, rect.Top);
            if (右上) path.AddArc(rect.Right - 直径, rect.Top, 直径, 直径, 270, 90);
            else path.AddLine(rect.Right, rect.Top, rect.Right, rect.Top);
            if (右下) path.AddArc(rect.Right - 直径, rect.Bottom - 直径, 直径, 直径, 0, 90);
            else path.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom);
            if (左下) path.AddArc(rect.Left, rect.Bottom - 直径, 直径, 直径, 90, 90);
            else path.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Bottom);
            path.CloseFigure();
            return path;
        }
    }
}
