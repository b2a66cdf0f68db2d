/*
 * Flow layout panel using the theme background; after each WM_PAINT it draws a one-pixel
 * theme-colored border over the whole window when BorderStyle is FixedSingle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

[System.ComponentModel.DesignOnly(true)]
public class 布局框 : FlowLayoutPanel
{
    public const int 重画自己 = 0xf;
    public 布局框()
    {
        base.BackColor = 收钱快报.主题.BackColor;
    }


    [System.ComponentModel.DesignOnly(true)]
    public new System.Drawing.Color BackColor { get { return base.BackColor; } set { base.BackColor = value; } }
    protected override void WndProc(ref Message m)
    {
        // Errors from the base handling are swallowed, so the border still gets drawn.
        try
        {
            base.WndProc(ref m);
        }
        catch (Exception)
        { }
        if (m.Msg == 重画自己)
        {
            IntPtr mdc_1 = 基础窗口类.GetWindowDC(m.HWnd);
            // A zero device context means nothing can be drawn, so handling ends here.
            if (mdc_1.ToInt32() == 0)
            {
                return;
            }
            if (this.BorderStyle == BorderStyle.FixedSingle)
            {
                Pen mpen_1 = new Pen(收钱快报.主题.边框颜色, 1);
                Graphics mgraphics_1 = Graphics.FromHdc(mdc_1);
                mgraphics_1.SmoothingMode = SmoothingMode.AntiAlias;
                // Subtracting one keeps the right and bottom lines inside the window: a
                // 100-pixel-wide panel draws its right edge at x = 99.
                mgraphics_1.DrawRectangle(mpen_1, 0, 0, this.Width - 1, this.Height - 1);
                mpen_1.Dispose();
                mgraphics_1.Dispose();
            }
            m.Result = IntPtr.Zero;
            基础窗口类.ReleaseDC(m.HWnd, mdc_1);
        }
    }
}
