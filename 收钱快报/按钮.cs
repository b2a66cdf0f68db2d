using System;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 主题按钮：平面样式，底色为 BaseColor（默认主题背景色），字体可按主题字体缩放
    /// </summary>
    public class 按钮 : Button
    {
        float _字体大小缩放度;
        FontStyle _字体样式 = FontStyle.Regular;

        public 按钮()
        {
            AutoSize = true;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderColor = 主题.边框颜色;
            ForeColor = 主题.字体颜色;
            BaseColor = 主题.默认背景色;
        }

        /// <summary>
        /// 字体大小为主题字体的几倍；0 表示不缩放，用设计器或容器给的字体
        /// </summary>
        public float 字体大小缩放度
        {
            get => _字体大小缩放度;
            set
            {
                _字体大小缩放度 = value;
                应用字体();
            }
        }

        /// <summary>
        /// 按钮文字的字体样式
        /// </summary>
        public FontStyle 字体样式
        {
            get => _字体样式;
            set
            {
                _字体样式 = value;
                应用字体();
            }
        }

        /// <summary>
        /// 按钮的底色；鼠标悬停时稍亮，按下时稍暗
        /// </summary>
        public Color BaseColor
        {
            get => BackColor;
            set => BackColor = value;
        }

        void 应用字体()
        {
            if (_字体大小缩放度 > 0)
                Font = new Font(主题.字体.FontFamily, 主题.字体.Size * _字体大小缩放度, _字体样式);
            else if (Font.Style != _字体样式)
                Font = new Font(Font, _字体样式);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            // 悬停和按下的颜色跟着底色变
            if (BackColor.A == 255)
            {
                var hsl = new HSLColor(BackColor);
                double 亮度 = hsl.Lightness;
                hsl.Lightness = 亮度 > 0.9 ? 亮度 - 0.06 : 亮度 + 0.08;
                FlatAppearance.MouseOverBackColor = hsl.Color;
                hsl.Lightness = 亮度 - 0.12;
                FlatAppearance.MouseDownBackColor = hsl.Color;
            }
            else
            {
                FlatAppearance.MouseOverBackColor = Color.Empty;
                FlatAppearance.MouseDownBackColor = Color.Empty;
            }
            base.OnBackColorChanged(e);
        }
    }
}
