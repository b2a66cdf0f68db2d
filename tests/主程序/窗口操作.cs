using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using 收钱快报;

namespace 测试.主程序
{
    /// <summary>
    /// 窗口测试共用的操作：在界面线程上执行、打开模态窗口、等窗口出现或关掉、点按钮、按键
    /// </summary>
    static class 窗口操作
    {
        internal static 主窗口类 主 => 主窗口类.Def;

        internal static void 界面(Action a) => 程序实例.界面(() => { a(); return true; });

        /// <summary>
        /// 稍后 执行时抛出的异常
        /// </summary>
        internal static Exception 界面异常;

        /// <summary>
        /// 投递到界面线程上执行、不等它：点击会打开模态窗口，要等窗口关掉才返回
        /// </summary>
        internal static void 稍后(Action a)
        {
            界面异常 = null;
            主.BeginInvoke(new Action(() =>
            {
                try { a(); }
                catch (Exception e) { 界面异常 = e; }
            }));
        }

        /// <summary>
        /// 等到 T 窗口显示出来（在界面线程上查 Application.OpenForms）
        /// </summary>
        internal static T 等到窗口<T>(Func<T, bool> 条件 = null) where T : Form
        {
            T 窗口 = null;
            try
            {
                程序实例.等到(() =>
                {
                    if (界面异常 != null)
                        throw new InvalidOperationException("打开 " + typeof(T).Name + " 时出错", 界面异常);
                    return (窗口 = 程序实例.界面(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && !f.IsDisposed && (条件 == null || 条件(f))))) != null;
                }, 30, "");
            }
            catch (TimeoutException)
            {
                throw new TimeoutException("没有打开 " + typeof(T).Name + "，开着的窗口：" + 开着的窗口());
            }
            return 窗口;
        }

        /// <summary>
        /// 等打开模态窗口的调用返回。等的时候往界面线程上送消息：Mono 的模态循环在没有事件时睡着，
        /// 窗口已经关掉或 Dispose 了它也不一定马上醒来（用户那里有鼠标移动等事件）
        /// </summary>
        internal static void 等到返回(Task 调用, string 说明) => 程序实例.等到(() => { 界面(() => { }); return 调用.IsCompleted; }, 30, 说明);

        internal static void 等到关掉(Form 窗口) => 程序实例.等到(() => 程序实例.界面(() => 窗口.IsDisposed || !窗口.Visible), 30, 窗口.Text + " 没有关掉");

        internal static string 开着的窗口() => 程序实例.界面(() => string.Join("，", Application.OpenForms.Cast<Form>().Where(f => f.Visible).Select(f => f.Text)));

        /// <summary>
        /// 点按钮：直接发 Click（和用户点它走同一个处理程序；按钮在没选中的选项卡上时 PerformClick 不起作用）
        /// </summary>
        internal static void 点击(Control 按钮) => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(按钮, new object[] { EventArgs.Empty });

        /// <summary>
        /// 测试结束时关掉还开着的 T 窗口（模态窗口关掉后它的打开者才返回）
        /// </summary>
        internal static void 关掉<T>() where T : Form
        {
            界面(() =>
            {
                foreach (var f in Application.OpenForms.OfType<T>().ToList())
                    f.Close();
            });
        }

        internal static T 控件<T>(Control 窗口, string 名称) where T : Control => (T)窗口.Controls.Find(名称, true).Single();

        /// <summary>
        /// 屏幕上控件那块地方画着的二维码扫出来的文本（界面线程上调用）
        /// </summary>
        internal static string 屏幕上的码(Control 控件)
        {
            var 范围 = 控件.RectangleToScreen(控件.ClientRectangle);
            using (var 画面 = new System.Drawing.Bitmap(范围.Width, 范围.Height))
            {
                using (var g = System.Drawing.Graphics.FromImage(画面))
                    g.CopyFromScreen(范围.Location, System.Drawing.Point.Empty, 范围.Size);
                return BarQrCodeHelper.DecodeBarQrCode(画面);
            }
        }

        /// <summary>
        /// 在框里按下一个键（带修饰键），走控件的 KeyDown
        /// </summary>
        internal static void 按键(Control 框, Keys 键) =>
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(框, new object[] { new KeyEventArgs(键) });
    }
}
