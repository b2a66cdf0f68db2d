using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace 收钱快报.窗口.控件
{
    public class Chrome69Tabcontrol : TabControl
    {
        const int CLOSE_SIZE = 16;
        private const int 横边距 = 15;
        public int 鼠标项 = -1;
        Brush BackBrush = new SolidBrush(Color.FromArgb(230, 232, 236));

        public Chrome69Tabcontrol()
        {
            SetStyles();
            SizeMode = TabSizeMode.Fixed;
        }
        private void SetStyles()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw
                     | ControlStyles.SupportsTransparentBackColor
                     | ControlStyles.AllPaintingInWmPaint
                     | ControlStyles.DoubleBuffer, true);//禁止擦除背景.
            UpdateStyles();
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle rect = base.DisplayRectangle;
                return new Rectangle(rect.Left - 4, rect.Top - 1, rect.Width + 8, rect.Height + 8);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            try
            {
                base.OnResize(e);
            }
            catch (Exception)
            {
            }
            Refresh();
        }

        internal static IntPtr SetUpPalette(IntPtr dc, bool force, bool realizePalette)
        {
            IntPtr halftonePalette = System.Drawing.Graphics.GetHalftonePalette();
            IntPtr result = SafeNativeMethods.SelectPalette(new HandleRef(null, dc), new HandleRef(null, halftonePalette), force ? 0 : 1);
            if (result != IntPtr.Zero & realizePalette)
            {
                SafeNativeMethods.RealizePalette(new HandleRef(null, dc));//重画
            }
            return result;
        }

        protected override void WndProc(ref Message m)
        {
            Win32API.窗口消息 s = (Win32API.窗口消息)m.Msg;
            switch (s)
            {
                case Win32API.窗口消息.WM_NCHITTEST:
                    break;
                case (Win32API.窗口消息)横边距:
                    base.WndProc(ref m);
                    return;
            }
            if (m.Msg == 0x202B)//WmReflectDrawItem = 0x202B,
            {
                WmReflectDrawItem(ref m);
            }
            else
                base.WndProc(ref m);

        }

        void WmReflectDrawItem(ref Message m)
        {
            Win32API.DRAWITEMSTRUCT drawItemStruct = (Win32API.DRAWITEMSTRUCT)m.GetLParam(typeof(Win32API.DRAWITEMSTRUCT));
            using (Graphics g = Graphics.FromHdcInternal(drawItemStruct.hDC))
            {
                var e = new DrawItemEventArgs(g, Font, Rectangle.FromLTRB(
                    drawItemStruct.rcItem.left,
                    drawItemStruct.rcItem.top,
                    drawItemStruct.rcItem.right,
                    drawItemStruct.rcItem.bottom),
                    drawItemStruct.itemID,
                    (DrawItemState)drawItemStruct.itemState);
                DrawItem(e);
            }
            m.Result = (IntPtr)1;

        }
        private void DrawItem(DrawItemEventArgs e)
        {
            DrawTabPage(e.Graphics, e.Index);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            int index = GetTabIndex(e.X, e.Y);
            if (index != 鼠标项)
            {
                鼠标项 = index;
                try
                {
                    var c = TopLevelControl as 收钱快报窗口类;
                    if (c != null)
                    {
                        var tg = TabPages[index];
                        string 提示 = c.toolTip.GetToolTip(tg);
                        if (提示 == "") 提示 = c.标题;
                        c.Text = 提示;

                        c.设置提示(提示);
                    }
                }
                catch
                {
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            try
            {
                var c = TopLevelControl as 收钱快报窗口类;
                c.Text = c.标题;
            }
            catch (Exception)
            {
            }
            鼠标项 = -1;
            base.OnMouseLeave(e);
        }

        //获取当前鼠标划过的索引
        int GetTabIndex(int x, int y)
        {
            for (int i = 0; i < TabCount; i++)
            {
                if (GetTabRect(i).Contains(x, y))
                    return i;
            }
            return -1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(230, 232, 236)), e.Graphics.ClipBounds);
            var rct = new Rectangle(e.ClipRectangle.Location, e.ClipRectangle.Size);
            rct.Width += 横边距;
            using (var buffered = BufferedGraphicsManager.Current.Allocate(e.Graphics, ClientRectangle))
            {
                base.OnPaint(e);
                var vrct = ClientRectangle;
                var g = buffered.Graphics;
                g.FillRectangle(BackBrush, vrct);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                //绘制标准标题
                for (int i = 0; i < TabCount; i++)
                {
                    if (i == SelectedIndex) continue;
                    DrawTabPage(g, i);
                }
                if (TabCount == 0) return;
                DrawTabPage(g, SelectedIndex);
                DrawTabPage(g, 鼠标项);
                buffered.Render(e.Graphics);
                using (var cg = CreateGraphics()) buffered.Render(cg);
            }
        }
        #region 画标签产生平行四边形
        //圆角路径
        public static System.Drawing.Drawing2D.GraphicsPath GetRoundedRectPath(Rectangle rect)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            Point bp = new Point(rect.X, rect.Bottom);
            path.AddBezier(rect.Location + new Size(7, 0), rect.Location - new Size(横边距, 0), bp + new Size(8, 0), bp - new Size(横边距, 0));
            path.AddBezier(new Point(rect.Right + 横边距, rect.Bottom), new Point(rect.Right - 横边距, rect.Bottom), new Point(rect.Right + 横边距, rect.Top), new Point(rect.Right - 横边距, rect.Top));
            path.CloseFigure();//跨域闭合曲线
            return path;
        }
        #endregion

        //创建平行四边形路径
        private System.Drawing.Drawing2D.GraphicsPath CreateTabPath(Rectangle tabBounds)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            int heightReal = (int)Math.Floor(tabBounds.Height * 1M);//输出此参数指定的实例中的值（标签高度，图像顶部底部之间的距离）
            int heightDiv11 = (int)Math.Floor(tabBounds.Height * 1M / 11);//标签的一个偏移距离，但是太小
            int height3div10 = (int)Math.Floor(tabBounds.Height * 3M / 10);//最上方的矩形斜边的偏移量
            int height2div3 = (int)Math.Floor(tabBounds.Height * 2M / 3);//正方形右上角点x坐标的偏移量，也是最下方矩形的斜边的偏移量

            path.AddCurve(new[]{
                new Point(tabBounds.X + 2, tabBounds.Bottom + 2),
                new Point(tabBounds.X + height3div10,tabBounds.Bottom-heightDiv11),
                new Point(tabBounds.X + heightReal - height2div3, tabBounds.Y + heightDiv11),
                new Point(tabBounds.X + heightReal, tabBounds.Y)});
            path.AddLine(tabBounds.X + heightReal, tabBounds.Y,
                tabBounds.Right - heightReal, tabBounds.Y);

            path.AddCurve(new[]{
                new Point(tabBounds.Right - heightReal,tabBounds.Y),
                new Point(tabBounds.Right - heightReal + height2div3,tabBounds.Y+heightDiv11),
                new Point(tabBounds.Right - height3div10, tabBounds.Bottom - heightDiv11),
                new Point(tabBounds.Right + 2, tabBounds.Bottom + 2)
            });
            path.CloseFigure();

            return path;
        }

        //得到标签关闭按钮的矩形参数
        private Rectangle GetCloseRect(Rectangle myTabRect)
        {
            myTabRect.Offset(myTabRect.Width - 26, 5);
            myTabRect.Width = CLOSE_SIZE;
            myTabRect.Height = CLOSE_SIZE;
            return myTabRect;
        }

        private void DrawTabPage(Graphics graphics, int index)
        {
            if (index < 0) return;
            var tg = TabPages[index];
            int h = (int)(ItemSize.Height * 0.7);
            int d = (int)(FontHeight * 0.4);
            Rectangle rect = GetTabRect(index);//矩形函数
            Size sz = TextRenderer.MeasureText(tg.Text, tg.Font);//图形表面绘制图像的字符串的大小
            Image img = null;
            if (ImageList != null)
            {
                int i = tg.ImageIndex;
                string k = tg.ImageKey;
                if (i > -1)
                {
                    img = ImageList.Images[i];
                }
                if (!string.IsNullOrEmpty(k))
                {
                    img = ImageList.Images[k];
                }
                if (img != null) sz.Width += (int)(h * 1.05f);
            }
            Rectangle contentRect = new Rectangle(rect.X + (rect.Width - sz.Width) / 2, rect.Y + (rect.Height - h) / 2, sz.Width, rect.Height);
            //基于标签名的大小画标签
            try
            {
                Color fcolor = 主题.字体颜色;
                if (index == SelectedIndex)
                {
                    graphics.FillPath(new SolidBrush(主题.表头选择背景色), GetRoundedRectPath(rect));
                }
                else if (index == 鼠标项)
                {
                    graphics.FillPath(new SolidBrush(主题.选择背景色), GetRoundedRectPath(rect));
                }
                else
                {
                    fcolor = Color.Black;
                    if (index != SelectedIndex
                        && index != SelectedIndex - 1
                        && index != 鼠标项
                        && index != 鼠标项 - 1
                        && (index != TabCount - 1)
                        )
                    {
                        int j = contentRect.Right + 2;
                        graphics.DrawLine(SystemPens.ActiveBorder, j, contentRect.Top, j, contentRect.Top + h);
                    }
                }
                if (img != null)
                {
                    graphics.DrawImage(img, contentRect.X, contentRect.Top, h, h);
                    contentRect.X += (int)(h * 1.05f);
                }
                StringFormat strFormat = new StringFormat();
                strFormat.FormatFlags = StringFormatFlags.NoWrap;
                if (sz.Width > contentRect.Width)
                {
                }
                TextRenderer.DrawText(graphics, tg.Text, tg.Font, contentRect.Location, fcolor);
            }
            catch (NullReferenceException)
            {
            }
        }
    }
}
