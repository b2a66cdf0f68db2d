/*
 * Holds the application's theme font and colors as static fields and derives most colors from the
 * one 默认背景色 property. Assigning that property fixes text, border, selection and header colors for
 * Transparent and White, and computes them from the value's HSL form otherwise. The static
 * constructor assigns LightSteelBlue, so the computed branch has run before any member is first
 * used.
 */
using 数据库;
using System.Drawing;

namespace 收钱快报
{
    public class 主题
    {
        public static Color 选择背景色;
        public static Color 表头选择背景色;
        public static Color 字体颜色;
        public static Color 文本字体颜色;
        public static Color 边框颜色;

        static Color 默认背景色1;
        public static Font 字体 = new Font("宋体", 15.75f);
        public static Color BackColor;
        /// <summary>
        /// A single brush shared by every caller, a mid-gray for secondary text.
        /// </summary>
        public static Brush 浅文本Brush = new SolidBrush(System.Drawing.Color.FromArgb(100, 100, 100));

        /// <summary>
        /// Returns black when 颜色.is浅色 reports B as light and white otherwise, so text contrasts
        /// with background B.
        /// </summary>
        public static Color 计算字体颜色(System.Drawing.Color B)
        {
            int j;
            if (颜色.is浅色(B))
                j = 0;
            else
                j = 255;

            return System.Drawing.Color.FromArgb(j, j, j);
        }
        public static Color 默认背景色 { get => 默认背景色1; set {
                默认背景色1 = value;
                if (value == System.Drawing.Color.Transparent)
                {
                    字体颜色 = System.Drawing.Color.Black;
                    边框颜色 = System.Drawing.Color.DimGray;
                    选择背景色 = System.Drawing.Color.LightBlue;
                    表头选择背景色 = System.Drawing.Color.White;
                }
                else if (value == System.Drawing.Color.White)
                {
                    字体颜色 = System.Drawing.Color.Black;
                    边框颜色 = System.Drawing.Color.Silver;
                    选择背景色 = System.Drawing.SystemColors.GradientActiveCaption;
                    表头选择背景色 = System.Drawing.Color.White;
                }
                else
                {
                    // H is changed step by step, so each color builds on the last: a lightness of
                    // 0.5 gives 0.65 for 选择背景色 and then 0.455 for 边框颜色.
                    HSLColor H = new HSLColor(value);
                    表头选择背景色 = value;
                    字体颜色 = 计算字体颜色(value);
                    H.Lightness += 0.15;
                    选择背景色 = H.Color;
                    H.Lightness *= 0.7;
                    边框颜色 = H.Color;
                    // BackColor and 文本字体颜色 are set only in this branch; the Transparent and White
                    // branches leave their earlier values.
                    H.Lightness = 0.983;
                    BackColor = H.Color;
                    H.Lightness = 0.2;
                    H.Saturation = 1;
                    文本字体颜色 = H.Color;
                }
            }
        }
        static 主题()
        {
            默认背景色 = System.Drawing.Color.LightSteelBlue;
        }
    }
}
