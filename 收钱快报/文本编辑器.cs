/*
 * Hosts a rich-text box with undo and redo buttons, and adds small helpers for colours and
 * WinForms controls. The editor's AppendText and 输入 marshal text onto the control's thread through
 * Invoke before it reaches 编辑框. 颜色 holds colour extension methods built on per-channel arithmetic.
 * WinControl holds control extensions for sizing, binding and click wiring, and 自动高度面板 grows its
 * height to fit its tallest child.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static 收钱快报.文本编辑器;

namespace 收钱快报
{
    public partial class 文本编辑器 : UserControl
    {
        public 文本编辑器()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Invoke blocks the caller until 编辑框 has handled the text on the thread that owns the
        /// control's handle, so these can be called from worker threads.
        /// </summary>
        public void AppendText(string 文本) => this.Invoke(new Action<string>(编辑框.AppendText), 文本);

        public void 输入(string 文本) => this.Invoke(new Action<string>(编辑框.输入), 文本);

        private void 文本编辑器_Load(object sender, EventArgs e)
        {

        }

        private void 按钮撤回_Click(object sender, EventArgs e)
        {
            编辑框.撤销();
        }

        private void 按钮重做_Click(object sender, EventArgs e)
        {
            编辑框.重做();
        }
    }
    
    public static class 颜色
    {
        //判断某颜色是否为浅色
        public static bool is浅色(this Color B)
        {
            //根据亮度值判断
            double lum = (0.299 * B.R + 0.587 * B.G + 0.114 * B.B) / 255.0;
            return lum > 0.5;
        }

        //各分量同时增加相同数值,使最大分量变为255
         private static Color toMax(Color color)
         {
            int d = color.B;
            if (color.R > color.B) d = color.R;
            if (color.G > d) d = color.G;
            // d is the headroom of the largest channel. For example, (100, 50, 20) gives d = 155
            // and becomes (255, 205, 175).
            d = 255 - d;

            return Color.FromArgb(color.R + d, color.G + d, color.B + d);
         }

        //各分量同时减去最小分量,使最小分量变为0
        private static Color toMin(Color color)
        {
            int a = color.B;
            if (color.R < color.B) a = color.R;
            if (color.G < a) a = color.G;

            // For example, (100, 50, 20) minus 20 gives (80, 30, 0).
            return Color.FromArgb(color.R - a, color.G - a, color.B - a);
        }

        //反色
        public static Color 反色(this Color color)
        {
            // Only the RGB bits are inverted and the original alpha is kept. 互补色 below gives the
            // same RGB but always opaque.
            int intcolor = color.ToArgb() & 0xffffff;
            return Color.FromArgb(color.A, Color.FromArgb(0xffffff - intcolor));
        }

        //互补色
        public static Color 互补色(this Color color)
        {
            int r = 255 - color.R;
            int g = 255 - color.G;
            int b = 255 - color.B;
            return Color.FromArgb(r, g, b);
        }

        //颜色是否相近
        public static bool AreColorsClose(Color color1, Color color2, int threshold = 80)
        {
            int rDiff = Math.Abs(color1.R - color2.R);
            int gDiff = Math.Abs(color1.G - color2.G);
            int bDiff = Math.Abs(color1.B - color2.B);
            // Sum of the per-channel differences. For example, (200,100,50) against (170,80,40)
            // differs by 30+20+10 = 60, which is within the default 80.
            return rDiff + gDiff + bDiff <= threshold;
        }
    }

    public static class WinControl
    {
        /// <summary>
        /// 按控件的文本和字体调整控件尺寸，文本完整显示
        /// </summary>
        public static void 根据文本内容调整控件的尺寸(this Control 控件)
        {
            // Text wraps at the parent's client width, or has no width limit when there is no
            // parent. Padding is added because MeasureText covers only the text.
            var 尺寸 = TextRenderer.MeasureText(控件.Text, 控件.Font, new Size(控件.Parent?.ClientSize.Width ?? int.MaxValue, int.MaxValue), TextFormatFlags.WordBreak);
            控件.Size = new Size(尺寸.Width + 控件.Padding.Horizontal, 尺寸.Height + 控件.Padding.Vertical);
        }
        /// <summary>
        /// 把勾选框的 Checked 绑定到 对象 的布尔属性 属性名：显示属性的值，勾选改变时立即写回属性。
        /// 再次调用会换成新的绑定；对象没有这个可写的布尔属性时只去掉原来的绑定
        /// </summary>
        public static void 绑定CheckBox(this CheckBox checkBox, object 对象, string 属性名)
        {
            Binding 原绑定 = checkBox.DataBindings["Checked"];
            if (原绑定 != null) checkBox.DataBindings.Remove(原绑定);
            if (对象 == null || string.IsNullOrEmpty(属性名)) return;
            System.ComponentModel.PropertyDescriptor 属性 = System.ComponentModel.TypeDescriptor.GetProperties(对象)[属性名];
            if (属性 == null || 属性.IsReadOnly || 属性.PropertyType != typeof(bool)) return;
            checkBox.DataBindings.Add("Checked", 对象, 属性名, true, DataSourceUpdateMode.OnPropertyChanged);
        }
         public static void 绑定点击事件(this Control control, EventHandler 事件)
         {
             control.Click += 事件;
             // Children added later are wired as well, recursively. Calling this twice on the same
             // control attaches the handler twice.
             control.ControlAdded += (c, e) => 绑定点击事件(e.Control, 事件);

             foreach (Control 子控件 in control.Controls)
                 绑定点击事件(子控件, 事件);
         }
        // 检查鼠标是否在控件内部
        public static bool IsMouseInsideControlthis(this Control control)
        {
        // 获取鼠标相对于屏幕的位置
            Point screenPoint = Cursor.Position;

        // 将屏幕坐标转换为控件内部坐标
            Point clientPoint = control.PointToClient(screenPoint);

        // 检查鼠标是否在控件内部
            return control.ClientRectangle.Contains(clientPoint);
        }
    }
    public class 自动高度面板 : Panel
    {
        protected override void OnControlAdded(ControlEventArgs e)
        {
            e.Control.SizeChanged += Control_SizeChanged;
            SetH(e.Control);
            base.OnControlAdded(e);
        }

        private void Control_SizeChanged(object sender, EventArgs e)
        {
            Control a = sender as Control;
            SetH(a);
        }

        private void SetH(Control control)
        {
            int h = control.Height + control.Margin.Vertical;
            // Height only grows, so a child shrinking never lowers it. Only OnFontChanged resets
            // it, to one font line plus margins.
            if (h > this.Height)
                this.Height = h;
        }

        protected override void OnFontChanged(EventArgs e)
        {
            Height = FontHeight + Margin.Vertical;
            base.OnFontChanged(e);
        }
    }
}
