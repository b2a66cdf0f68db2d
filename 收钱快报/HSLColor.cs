using System;
using System.Drawing;

namespace 收钱快报
{
    /// <summary>
    /// 用色相、饱和度、亮度表示的颜色，改完后由 Color 取回 RGB
    /// </summary>
    public class HSLColor
    {
        double 色相;
        double 饱和度;
        double 亮度;
        readonly int 透明度;

        public HSLColor(Color color)
        {
            透明度 = color.A;
            double r = color.R / 255.0, g = color.G / 255.0, b = color.B / 255.0;
            double max = Math.Max(r, Math.Max(g, b));
            double min = Math.Min(r, Math.Min(g, b));
            double 差 = max - min;
            亮度 = (max + min) / 2;
            if (差 == 0)
            {
                // 灰色：没有色相和饱和度
                色相 = 0;
                饱和度 = 0;
                return;
            }
            饱和度 = 亮度 > 0.5 ? 差 / (2 - max - min) : 差 / (max + min);
            if (max == r)
                色相 = (g - b) / 差 + (g < b ? 6 : 0);
            else if (max == g)
                色相 = (b - r) / 差 + 2;
            else
                色相 = (r - g) / 差 + 4;
            色相 *= 60;
        }

        /// <summary>
        /// 色相，0 到 360 度
        /// </summary>
        public double Hue
        {
            get => 色相;
            set
            {
                色相 = value % 360;
                if (色相 < 0) 色相 += 360;
            }
        }

        /// <summary>
        /// 饱和度，0 到 1
        /// </summary>
        public double Saturation
        {
            get => 饱和度;
            set => 饱和度 = 限制(value);
        }

        /// <summary>
        /// 亮度，0 到 1
        /// </summary>
        public double Lightness
        {
            get => 亮度;
            set => 亮度 = 限制(value);
        }

        public Color Color
        {
            get
            {
                double r, g, b;
                if (饱和度 == 0)
                {
                    r = g = b = 亮度;
                }
                else
                {
                    double q = 亮度 < 0.5 ? 亮度 * (1 + 饱和度) : 亮度 + 饱和度 - 亮度 * 饱和度;
                    double p = 2 * 亮度 - q;
                    double h = 色相 / 360;
                    r = 分量(p, q, h + 1.0 / 3);
                    g = 分量(p, q, h);
                    b = 分量(p, q, h - 1.0 / 3);
                }
                return Color.FromArgb(透明度, 到字节(r), 到字节(g), 到字节(b));
            }
        }

        static double 分量(double p, double q, double t)
        {
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            if (t < 1.0 / 6) return p + (q - p) * 6 * t;
            if (t < 1.0 / 2) return q;
            if (t < 2.0 / 3) return p + (q - p) * (2.0 / 3 - t) * 6;
            return p;
        }

        static double 限制(double v) => v < 0 ? 0 : v > 1 ? 1 : v;

        static int 到字节(double v) => (int)Math.Round(限制(v) * 255);
    }
}
