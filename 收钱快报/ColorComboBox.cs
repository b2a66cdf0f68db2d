using System;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 选颜色的下拉框：列表项是 Color，每项画出色块和颜色名
    /// </summary>
    public class ColorComboBox : ComboBox
    {
        public ColorComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
            // 所有命名颜色（不含系统界面色）
            foreach (KnownColor k in Enum.GetValues(typeof(KnownColor)))
            {
                Color c = Color.FromKnownColor(k);
                if (!c.IsSystemColor) Items.Add(c);
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object 项 = Items[e.Index];
                Rectangle 文字区 = e.Bounds;
                if (项 is Color 颜色)
                {
                    // 左边色块
                    int 边长 = e.Bounds.Height - 4;
                    var 色块 = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, 边长 * 2, 边长);
                    using (var 刷子 = new SolidBrush(颜色))
                        e.Graphics.FillRectangle(刷子, 色块);
                    e.Graphics.DrawRectangle(Pens.Gray, 色块);
                    文字区 = Rectangle.FromLTRB(色块.Right + 4, e.Bounds.Top, e.Bounds.Right, e.Bounds.Bottom);
                }
                TextRenderer.DrawText(e.Graphics, 颜色名(项), e.Font ?? Font, 文字区, e.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        static string 颜色名(object 项)
        {
            if (!(项 is Color c)) return 项?.ToString() ?? "";
            if (c.IsNamedColor) return c.Name;
            return c.A == 255 ? $"#{c.R:X2}{c.G:X2}{c.B:X2}" : $"#{c.A:X2}{c.R:X2}{c.G:X2}{c.B:X2}";
        }
    }
}
