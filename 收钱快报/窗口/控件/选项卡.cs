/*
 * Tab control that sizes its tabs from the font, changes the default font with the wheel over a
 * tab, and logs failures while switching tabs.
 */
using 收钱快报;
using System;
using System.Windows.Forms;

namespace 收钱快报.窗口.控件
{
    public class 选项卡 : Chrome69Tabcontrol
    {
        protected override void OnFontChanged(EventArgs e)
        {
            var s = TextRenderer.MeasureText("软件设置", Font);
            // For text measuring 60 by 14, tabs become 64 wide and 25 high, because 25.2 is
            // truncated.
            ItemSize = new System.Drawing.Size(s.Width + 4, (int)(s.Height * 1.8));
            base.OnFontChanged(e);
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Wheel up passes 1 and wheel down passes -1, but only while the base class reports
            // the pointer over a tab.
            if (鼠标项 != -1) 主窗口类.调节默认字体(e.Delta > 0 ? 1 : -1);
            base.OnMouseWheel(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            try
            {
                base.OnSelectedIndexChanged(e);
            }
            catch (Exception ex)
            {
                公共功能.记录异常(new Exception(SelectedTab.Text, ex));
            }
        }
    }
}
