using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 普通文字标签
    /// </summary>
    public class 标签 : Label
    {
        public 标签()
        {
        }

        public 标签(string 文本)
        {
            Text = 文本;
        }
    }

    /// <summary>
    /// 没有边距的标签：文字紧贴控件边，多个拼在一起像一段连续的文字
    /// </summary>
    public class 无边标签 : Label
    {
        const TextFormatFlags 无边距 = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix;

        public 无边标签()
        {
            AutoSize = true;
        }

        protected override Padding DefaultMargin => Padding.Empty;

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size s = TextRenderer.MeasureText(Text, Font, Size.Empty, 无边距);
            return s + Padding.Size;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle 区域 = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
            Color 颜色 = Enabled ? ForeColor : SystemColors.GrayText;
            TextRenderer.DrawText(e.Graphics, Text, Font, 区域, 颜色, 无边距 | 对齐方式(TextAlign));
        }

        static TextFormatFlags 对齐方式(ContentAlignment a)
        {
            TextFormatFlags f = TextFormatFlags.Default;
            if ((a & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
                f |= TextFormatFlags.HorizontalCenter;
            else if ((a & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
                f |= TextFormatFlags.Right;
            if ((a & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
                f |= TextFormatFlags.VerticalCenter;
            else if ((a & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
                f |= TextFormatFlags.Bottom;
            return f;
        }
    }

    /// <summary>
    /// 汇总之间的“=”“+”符号，居中显示
    /// </summary>
    public class 分隔符标签 : Label
    {
        public 分隔符标签()
        {
            TextAlign = ContentAlignment.MiddleCenter;
        }
    }

    /// <summary>
    /// 圆角底色的标签
    /// </summary>
    public class 圆角标签 : Label
    {
        public 圆角标签()
        {
            BackColor = 主题.选择背景色;
            Padding = new Padding(6, 2, 6, 2);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // 四角露出父控件的颜色，中间画圆角底
            Color 父色 = Parent != null ? Parent.BackColor : SystemColors.Control;
            e.Graphics.Clear(父色);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            var 区域 = new Rectangle(0, 0, Width - 1, Height - 1);
            using (var 路径 = 基础窗口类.GetRoundedRectPath(区域, Height / 2))
            using (var 刷子 = new SolidBrush(BackColor))
                e.Graphics.FillPath(刷子, 路径);
        }
    }

    /// <summary>
    /// 看起来像标签的只读文本框，文字可以选中复制
    /// </summary>
    public class 可操作标签 : TextBox
    {
        public 可操作标签()
        {
            ReadOnly = true;
            BorderStyle = BorderStyle.None;
            TabStop = false;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            跟随父控件背景色();
            base.OnParentChanged(e);
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            跟随父控件背景色();
            base.OnParentBackColorChanged(e);
        }

        void 跟随父控件背景色()
        {
            // 只读文本框默认是灰底，改成和所在容器一样
            if (Parent != null && Parent.BackColor.A == 255)
                BackColor = Parent.BackColor;
        }
    }
}
