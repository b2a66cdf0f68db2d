/*
 * Shows payment prompts in a borderless floating window that docks to a screen edge, slides out of
 * view after a set time and rotates through past prompts. The static entry point `展示(string,
 * Image)` appends each prompt to a shared list and pushes it to the main window and to an optional
 * second window. It also hands the record to the database. One internal timer counts display
 * ticks, fades opacity, updates the time label and drives the rotation. When its count reaches the
 * configured duration, a fast timer slides the window back to its docked edge. Mouse entry brings
 * the window back, and the wheel scrolls through history or resizes the text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using 微信支付宝收款语音播报.Properties;

namespace 收钱快报
{
    public class 悬浮窗口 : 悬浮窗口类
    {
        /// <summary>
        /// Shared by every window instance and never cleared here; it starts with one record and
        /// the code only appends, so `Last()` and index `Count - 1` always have an element. The 60
        /// is only the initial capacity, not a limit.
        /// </summary>
        private static List<提示记录> 展示内容s = new List<提示记录>(60)
        { 
            new 提示记录 { 图标=null, 开始时间= DateTime.Now, 显示文本="正在启动..."}
        };    //获取所有提示

        /// <summary>
        /// Static, so every instance sees the same second window; `展示` forwards each new record to
        /// it while it is non-null.
        /// </summary>
        private static 悬浮窗口 第二个悬浮窗;

        /// <summary>
        /// Time of the previous `刷新显示文本` call. It starts at `DateTime.MinValue`, so the first call
        /// sees more than 3 minutes elapsed and shows a single line.
        /// </summary>
        private DateTime Now;

        /// <summary>
        /// Index into `展示内容s` of the record currently shown; rotation and the wheel move it, and
        /// the time label reads it.
        /// </summary>
        private int 展示内容i = 0;        //当前展示

        /// <summary>
        /// Lower bound of the rotation loop; it moves one record older each time the rotation wraps
        /// past the newest record.
        /// </summary>
        private int 起始展示i = 0;        //起始展示

        private int 提示窗口现在行数;

        /// <summary>
        /// Counts `刷新_Tick` calls since the window was last shown. Reaching exactly `悬浮窗显示时长`
        /// starts the slide-out timer.
        /// </summary>
        private int 模式总时长 = 0;

        /// <summary>
        /// True between mouse entry and leave; `将要显示` checks it after its flash delay to decide
        /// whether to really show.
        /// </summary>
        private bool is鼠标进入窗口 = false;

        /// <summary>
        /// True while the window is held open by hover. It pauses rotation and fading, and makes
        /// `timer动_Tick` poll the mouse instead of sliding.
        /// </summary>
        private bool is悬浮显示时长 = false;

        private DateTime 切换时间;

        private Point 鼠标位置;

        private Process 记录Process;

        private Timer 内部Timer = new Timer();

        public 悬浮窗口.时间按钮 窗口提示时间;
        private Timer timer动;
        public 悬浮窗口.按钮 内容框;

        /// <summary>
        /// `mouseEnter` unsubscribes itself from the time button when it fires, so the leave
        /// handler re-subscribes it to make it fire again on the next entry.
        /// </summary>
        public 悬浮窗口() : base()
        {
            InitializeComponent();

            内容框.MouseEnter += mouseEnter;
            窗口提示时间.MouseLeave += (a, s) =>
              {
                  is鼠标进入窗口 = false;
                  窗口提示时间.MouseEnter += mouseEnter;
              };
        }

        /// <summary>
        /// Shows plain text without an icon on this window only. The text is not added to the
        /// shared list, so the lines built around it come from existing records.
        /// </summary>
        public void 提示(string s) => 展示(new 提示记录() { 显示文本 = s });

        //滚动列表显示
        public void 展示(提示记录 a提示记录)
        {
            // Called right after the static `展示` appends the record, so the last index is the new
            // record; rotation restarts from it.
            起始展示i = 展示内容i = 展示内容s.Count - 1;
            // The newest record stays on screen for 10 seconds after its start time before
            // rotation moves on.
            切换时间 = a提示记录.开始时间.AddSeconds(10);
            刷新显示文本((int)主窗口类.软件设置.提示窗口最大行数, a提示记录.显示文本);
            // The icon is set through `BeginInvoke`, so it runs later on the UI thread. If there
            // is no icon or bitmap creation throws, execution falls through to clear the image.
            this.BeginInvoke(new Action(() =>
            {
                try
                {
                    if (a提示记录.图标 != null)
                    {
                        // The icon is scaled to 1.5 times the main window's time-label font
                        // height, for example a 20 px font gives a 30×30 bitmap.
                        var s = (int)(主窗口类.悬浮窗.窗口提示时间.Font.Height * 1.5);
                        窗口提示时间.Image = new Bitmap(a提示记录.图标, s, s);
                        return;
                    };
                }
                catch (Exception)
                {
                }
                窗口提示时间.Image = null;
            }));
        }

        /// <summary>
        /// 刷新显示窗口
        /// </summary>
        /// <param name="最大行数"></param>
        public void 刷新显示行数(int 最大行数)
        {
            刷新显示文本(最大行数, 展示内容s[展示内容s.Count - 1].显示文本);
        }

        /// <summary>
        /// The line count depends on the time since the previous call. Over 3 minutes gives 1 line,
        /// and over 1 second gives `最大行数`. Under 1 second it is the previous count plus one,
        /// clamped to `最大行数`..`最大行数+2`. Example: max 3, previous 4, a call within a second gives 5,
        /// which is kept because 5 ≤ 3+2.
        /// </summary>
        public void 刷新显示文本(int 最大行数, string 文本)
        {
            int 当前行数;
            TimeSpan d = DateTime.Now - Now;
            if (d.TotalMinutes > 3) 当前行数 = 1;
            else if (d.TotalSeconds < 1)
            {
                当前行数 = 提示窗口现在行数 + 1;
                if (当前行数 < 最大行数) 当前行数 = 最大行数;
                else if (当前行数 > 最大行数 + 2) 当前行数 = 最大行数 + 2;
            }
            else 当前行数 = 最大行数;
            Now = DateTime.Now;
            内容框.显示文本 = 文本;
            提示窗口现在行数 = 1;
            // Older records are prepended newest-first, skipping the last record already placed,
            // until the count is reached or the list runs out.
            for (var i = 展示内容s.Count - 2; i >= 0 && 提示窗口现在行数 < 当前行数; i--)
            {
                内容框.显示文本 = 展示内容s[i].显示文本 + "\r\n" + 内容框.显示文本;
                提示窗口现在行数++;
            }

            开始执行(显示窗口);
        }

        /// <summary>
        /// Repeated identical text does not add a record or redisplay. It only refreshes the last
        /// record's time and icon, so the "ago" label restarts.
        /// </summary>
        public static void 不重复展示(string 文本, Image 图像)
        {
            var o = 展示内容s.Last();
            if (o.显示文本 != 文本) 展示(文本, 图像);
            else
            {
                o.开始时间 = DateTime.Now;
                o.图标 = 图像;
            }
        }

        //滚动列表显示
        public static void 展示(string 文本, Image 图像)
        {
            // Null or empty text is dropped before anything is recorded.
            if (string.IsNullOrEmpty(文本)) return;
            var a提示记录 = new 提示记录 { 开始时间 = DateTime.Now, 显示文本 = 文本 };
            if (图像 != null) a提示记录.图标 = 图像;
            // In silent mode, or with the window disabled, the record is not shown or kept in the
            // list, but the database step below still runs.
            if (!公共功能.静默模式 && 主窗口类.软件设置.显示悬浮窗)
                try
                {
                    展示内容s.Add(a提示记录);
                    主窗口类.悬浮窗.展示(a提示记录);
                    if (第二个悬浮窗 != null)
                    {
                        // The second window gets its own record object. After this, `a提示记录` refers
                        // to that copy, and that copy is what the database step receives.
                        a提示记录 = new 提示记录() { 图标 = 图像, 开始时间 = DateTime.Now, 显示文本 = 文本 };
                        第二个悬浮窗.展示(a提示记录);
                    }
                }
                catch (Exception e)
                {
                    公共功能.记录异常(e, "");
                }
            try
            {
                if (数据库.SQLiteHelper.main != null) 数据库.默认.Add(a提示记录);
            }
            catch (Exception)
            { }
        }

        public void 显示窗口()
        {
            try
            {
                this.Visible = true;
                Win32API.置窗口到顶层(Handle);
                内容框.Refresh();
                // During a wheel resize, the refresh repositions the window, so opacity, the tick
                // count and the docking position are left untouched.
                if (内容框.b缩放) return;
                Opacity = 1;
                // Resetting the tick count restarts the countdown that `刷新_Tick` uses to start the
                // slide-out.
                模式总时长 = 0;
                初始化位置();
            }
            catch (Exception)
            { }
        }

        private void 初始化位置()
        {
            // Pulls a docked window back so it sits 1 px beyond the docking edge. A centred window
            // keeps its position.
            switch (停靠方位)
            {
                case 悬浮窗口类.停靠方位Enum.top:
                    Top = sc.Top - 1;
                    break;
                case 悬浮窗口类.停靠方位Enum.left:
                    Left = sc.Left - 1;
                    break;
                case 悬浮窗口类.停靠方位Enum.right:
                    Left = sc.Right - Width + 1;
                    break;
            }
        }

        /// <summary>
        /// Runs every 5 ms. It moves the window 5 px (top) or 13 px (sides) per tick until it
        /// passes the edge, then snaps it so 2 px stay visible. Example: top dock, screen top 0,
        /// height 100. Top steps 0, -5, … -100, then snaps to -98 and the timer stops.
        /// </summary>
        private void timer动_Tick(object sender, EventArgs e)
        {
            try
            {
                if (内容框.b缩放) return;
                if (!is悬浮显示时长)
                {
                    switch (停靠方位)
                    {
                        case 悬浮窗口类.停靠方位Enum.top:
                            if (Top > sc.Top - Height)
                            {
                                Top -= 5;
                                return;
                            }
                            Top = sc.Top - (Height - 2);
                            break;
                        case 悬浮窗口类.停靠方位Enum.left:
                            if (Left > sc.Left - Width)
                            {
                                Left -= 13;
                                return;
                            }
                            Left = sc.Left - (Width - 2);
                            break;
                        case 悬浮窗口类.停靠方位Enum.right:
                            if (Left < sc.Right - 2)
                            {
                                Left += 13;
                                return;
                            }
                            Left = sc.Right - 2;
                            break;
                    }
                    timer动.Stop();
                    return;
                }
                // While hovering, this only refreshes the hover flag from the mouse position, so
                // sliding starts once the mouse has left.
                is悬浮显示时长 = this.IsMouseInsideControlthis();
            }
            catch (Exception)
            {
            }
        }

        private void 刷新_Tick(object sender, EventArgs e)
        {
            try
            {
                // This is an equality test, so the slide timer is started once per countdown.
                // `结束显示` sets the count to this value to trigger it on the next tick.
                if (模式总时长 == Settings.Default.悬浮窗显示时长)
                {
                    timer动.Enabled = true;
                }
                模式总时长++;
                // Every 30 ticks the window is pushed to the top again, when both topmost settings
                // are on.
                if (Settings.Default.加强提示窗口置顶 && Settings.Default.提示窗口一直置顶 && 模式总时长 % 30 == 0)
                {
                    try
                    {
                        Win32API.置窗口到顶层(Handle);
                    }
                    catch (Exception)
                    {
                    }
                }
                var now = DateTime.Now;
                if (Settings.Default.轮播)
                {
                    if (!is悬浮显示时长 && now > 切换时间)
                    {
                        // On passing the end of the list, the loop start moves one record older,
                        // so each pass shows one more past record. Example: 5 records, start 4.
                        // Shows 4, wraps to 3, then 4, wraps to 2, 3, 4. The newest stays 5 s,
                        // older ones 3 s.
                        展示内容i++;
                        if (展示内容i == 展示内容s.Count)
                        {
                            if (起始展示i > 0) 起始展示i--;
                            展示内容i = 起始展示i;
                        }

                        if (展示内容i == 展示内容s.Count - 1)
                        {
                            切换时间 = now.AddSeconds(5);
                        }
                        else
                        {
                            切换时间 = now.AddSeconds(3);
                        }
                        切换();
                    }
                }
                string t = "";
                // The newest record shows time elapsed, and older ones show their clock time.
                if (展示内容i == 展示内容s.Count - 1)
                {
                    t = 时间.到文本(now - 展示内容s[展示内容i].开始时间) + "前";
                }
                else
                {
                    t = 展示内容s[展示内容i].开始时间.ToShortTimeString();
                }
                // The gap to the previous record is added only from index 2 upward, so the gap to
                // the record at index 0 is never shown.
                if (展示内容i - 1 > 0)
                {
                    t += ",耗时" + 时间.到文本(展示内容s[展示内容i].开始时间 - 展示内容s[展示内容i - 1].开始时间);
                }
                窗口提示时间.Text = t;

                // While not hovering, opacity drops 0.01 per tick until it reaches `最低透明度`/100.
                // The branch above snaps to that floor when the value would get close to zero.
                if (!is悬浮显示时长)
                {
                    if (Opacity > Settings.Default.最低透明度 / 100f)
                    {
                        if (Opacity - 0.009 <= 0)
                        {
                            Opacity = Settings.Default.最低透明度 / 100f;
                        }
                        else
                        {
                            Opacity -= 0.01f;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rotation and the wheel show one record at a time, with its icon unscaled, unlike the
        /// multi-line text from `刷新显示文本`.
        /// </summary>
        private void 切换()
        {
            内容框.显示文本 = 展示内容s[展示内容i].显示文本;
            窗口提示时间.Image = 展示内容s[展示内容i].图标;
            内容框.Refresh();
        }
        #region 控件事件

        private void 进入显示()
        {
            显示窗口();
            is悬浮显示时长 = true;
        }

        /// <summary>
        /// The hint overwrites the time label. The timer slows to 3 s so the hint stays visible
        /// until the mouse moves, which puts it back to 100 ms.
        /// </summary>
        private void 内容框MouseEnter(object sender, EventArgs e)
        {
            窗口提示时间.Text = @"1.滚动鼠标调节字体大小2.左键有菜单";
            内部Timer.Interval = 3000;
            鼠标位置 = MousePosition;
        }

        private void mouseEnter(object sender, EventArgs e)
        {
            窗口提示时间.MouseEnter -= mouseEnter;
            is鼠标进入窗口 = true;
            // A docked window that is not already open goes through `将要显示`, passed to `开始执行`. A
            // centred or open window shows directly.
            if (停靠方位 != 悬浮窗口类.停靠方位Enum.c && !is悬浮显示时长) this.开始执行(将要显示);
            else 进入显示();
        }

        private void _MouseMove(object sender, EventArgs e)
        {
            if (鼠标位置 != MousePosition)
            {
                鼠标位置 = MousePosition;
                内部Timer.Interval = 100;
            }
        }

        private void label2_MouseLeave(object sender, EventArgs e)
        {
            结束显示();
            内部Timer.Interval = 100;
        }

        /// <summary>
        /// If the window has faded, it flashes the time label red then blue over about 420 ms. It
        /// shows only if the mouse has not left during that wait.
        /// </summary>
        private void 将要显示()
        {
            if (Opacity != 1)
            {
                Opacity = 1;
                功能函数.延时(100);
                窗口提示时间.BackColor = Color.Red;
                功能函数.延时(120);
                窗口提示时间.BackColor = Color.Blue;
                功能函数.延时(200);
            }
            if (is鼠标进入窗口) 进入显示();
            窗口提示时间.BackColor = 内容框.BackColor;
        }

        /// <summary>
        /// Hides at once by snapping to the docked position with 2 px visible. The calling thread
        /// is blocked for one second before opacity drops to the minimum.
        /// </summary>
        public void 立刻结束显示()
        {
            结束显示();
            switch (停靠方位)
            {
                case 悬浮窗口类.停靠方位Enum.top:
                    Top = sc.Top - Height + 2;
                    break;
                case 悬浮窗口类.停靠方位Enum.left:
                    Left = sc.Left - Width + 2;
                    break;
                case 悬浮窗口类.停靠方位Enum.right:
                    Left = sc.Right - 2;
                    break;
            }
            System.Threading.Thread.Sleep(1000);
            Opacity = Settings.Default.最低透明度 / 100f;
        }

        /// <summary>
        /// Clearing the hover flags and setting the count to the duration makes the next `刷新_Tick`
        /// start the slide-out.
        /// </summary>
        public void 结束显示()
        {
            is鼠标进入窗口 = false;
            is悬浮显示时长 = false;
            模式总时长 = Settings.Default.悬浮窗显示时长;
        }

        private void label1_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fired when either button resizes, including from the content box's own paint. The form
        /// is as wide as the wider button, and the time label is centred below the content.
        /// </summary>
        private void 调整窗口尺寸(object sender, EventArgs e)
        {
            Width = 内容框.Width;
            if (窗口提示时间.Width > Width) Width = 窗口提示时间.Width;
            Height = 内容框.Height + 窗口提示时间.Height;
            窗口提示时间.Left = (Width - 窗口提示时间.Width) / 2;
            窗口提示时间.Top = 内容框.Height;

        }

        /// <summary>
        /// The wheel on the time label scrolls history; the wheel on the content box is handled by
        /// the box itself and changes font size.
        /// </summary>
        private void 悬浮窗口_Load(object sender, EventArgs e)
        {
            窗口提示时间.MouseWheel += Label1_MouseWheel;
            应用字体(Settings.Default.LED数字效果, 内容框.Font.Size);
            内容框.ForeColor = Settings.Default.悬浮提示字体颜色;
            内部Timer.Tick += 刷新_Tick;
            内部Timer.Enabled = true;
        }

        #endregion 控件事件

        #region 方法

        //初始化窗口位置,主要用于初始化吸附
        public void 初始化窗口位置(Point p)
        {
            设置窗口位置(p);
            计算停靠方位();
        }

        //计算当前窗口在屏幕属于哪个方位
        private void 计算停靠方位()
        {
            sc = Screen.GetWorkingArea(this);
            if (Top <= sc.Top + 8)   // 状态 0：窗口已经在桌面 上面 准备隐藏
            {
                停靠方位 = 悬浮窗口类.停靠方位Enum.top;
            }
            else if (Left <= sc.Left + 8)   // 状态 1：准备隐藏到左侧
            {
                停靠方位 = 悬浮窗口类.停靠方位Enum.left;

            }
            else if (Left >= sc.Right - Width - 8)  // 状态 3：准备隐藏到右侧
            {
                停靠方位 = 悬浮窗口类.停靠方位Enum.right;

            }
            else 停靠方位 = 悬浮窗口类.停靠方位Enum.c;
        }

        #endregion 方法

        #region 回调函数

        private void 退出软件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            主窗口类.Def.退出软件Invoke();
        }

        private void 查看记录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
             查看记录();
        }

        private void 停止播报ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            主窗口类.a语音.清空();
        }

        private void 退出窗口提示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only this window is closed; the tick handler is removed first so it stops touching
            // the disposed window.
            内部Timer.Tick -= 刷新_Tick;
            Dispose();
        }

        internal void 查看记录()
        {
            主窗口类.Def.Invoke(new 带一个参数的方法(主窗口类.Def.视图列表.选择), "提示记录");
        }

        private void 悬浮窗口_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(内容框.显示文本);
        }

        /// <summary>
        /// Wheel up moves towards newer records, stopping at the newest. Wheel down moves towards
        /// older ones. Going below the first record clamps at 0, picks and saves a random text
        /// colour, and holds rotation for 10 seconds.
        /// </summary>
        private void Label1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0)
            {
                if (展示内容i < 展示内容s.Count - 1)
                    展示内容i++;
            }
            else
            {
                if (--展示内容i < 0)
                {
                    展示内容i = 0;
                    var a = new Random();
                    Settings.Default.悬浮提示字体颜色 = Color.FromArgb(a.Next(256), a.Next(256), a.Next(256));
                    内容框.ForeColor = Settings.Default.悬浮提示字体颜色;
                    切换时间 = DateTime.Now.AddSeconds(10);
                }
            }
            切换();
        }

        public void 应用字体(bool LED)
        {
            应用字体(LED, 内容框.Font.Size);
        }

        /// <summary>
        /// A new size is written back to the saved font, keeping its family. The LED font applies
        /// only to the content box; if it fails, the error is logged and the box keeps its font.
        /// </summary>
        public void 应用字体(bool LED, float Size)
        {
            FontFamily fontFamily = Settings.Default.悬浮字体.FontFamily;
            if (Settings.Default.悬浮字体.Size != Size) Settings.Default.悬浮字体 = new Font(fontFamily, Size);
            if (LED)
            {
                try
                {
                    fontFamily = 资源.LEDfontFamily;
                    内容框.Font = new Font(fontFamily, Size);
                }
                catch (Exception e)
                {
                    公共功能.记录异常(e, "");
                }
            }
            else
                内容框.Font = Settings.Default.悬浮字体;
            // Above 17 points, the time label uses a quarter of the size, e.g. 20 gives 5.
            if (Size > 17)
                窗口提示时间.Font = new Font(fontFamily, Size / 4);
        }

        internal void 更改字体(Font font)
        {
            Settings.Default.悬浮字体 = font;
            应用字体(false, font.Size);
        }

        private void 休眠ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            功能函数.休眠();
        }

        /// <summary>
        /// The second window is shown and placed at its saved position only when it was not already
        /// visible, so calling again does not move it.
        /// </summary>
        internal void 开启双屏(bool 开启 = true)
        {
            if (开启)
            {
                显示窗口();
                第二个悬浮窗 = 功能函数.创建唯一控件<悬浮窗口>();
                if (!第二个悬浮窗.Visible)
                {
                    第二个悬浮窗.Show();
                    第二个悬浮窗.初始化窗口位置(Settings.Default.悬浮提示位置2);
                }
            }
            else
            {
                功能函数.唯一控件销毁<悬浮窗口>();
                第二个悬浮窗 = null;
            }
        }

        internal void 保存位置()
        {
            // Saves the main window's position from `主窗口类.悬浮窗`, whichever instance this is.
            Settings.Default.悬浮位置 = 主窗口类.悬浮窗.Location;
            if (第二个悬浮窗 != null) Settings.Default.悬浮提示位置2 = 第二个悬浮窗.Location;
        }

        private void 保存位置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            保存位置();
        }

        private void 内容框_MouseUp(object sender, MouseEventArgs e)
        {
            // A release that ends a drag is ignored; a plain click hides the window immediately.
            if ((TopLevelControl as 悬浮窗口).拖动了)
                return;

            立刻结束显示();
        }

        #endregion 回调函数

        #region 组件设计器生成的代码

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 查看记录ToolStripMenuItem;
        private ToolStripMenuItem 退出软件ToolStripMenuItem;
        private ToolStripMenuItem 停止播报ToolStripMenuItem;
        private ToolStripMenuItem 退出窗口提示ToolStripMenuItem;
        private System.ComponentModel.IContainer components = null;
        private ToolStripMenuItem 复制ToolStripMenuItem;
        private ToolStripMenuItem 休眠ToolStripMenuItem;
        private ToolStripMenuItem 保存位置ToolStripMenuItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The form background and transparency key are both lime, so only the two buttons are
        /// drawn. `TopMost` and `Font` are bound to settings and update when those settings change.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.内容框 = new 悬浮窗口.按钮();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.退出窗口提示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.停止播报ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.复制ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.查看记录ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.休眠ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出软件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存位置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.窗口提示时间 = new 悬浮窗口.时间按钮();
            this.timer动 = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // 内容框
            // 
            this.内容框.BackColor = System.Drawing.Color.White;
            this.内容框.FlatAppearance.BorderSize = 0;
            this.内容框.ForeColor = System.Drawing.Color.Brown;
            this.内容框.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.内容框.Location = new System.Drawing.Point(0, 0);
            this.内容框.Margin = new System.Windows.Forms.Padding(0);
            this.内容框.Name = "内容框";
            this.内容框.Size = new System.Drawing.Size(249, 70);
            this.内容框.TabIndex = 0;
            this.内容框.UseVisualStyleBackColor = false;
            this.内容框.MouseLeave += new System.EventHandler(this.label2_MouseLeave);
            this.内容框.MouseUp += new System.Windows.Forms.MouseEventHandler(this.内容框_MouseUp);
            this.窗口提示时间.MouseUp += new System.Windows.Forms.MouseEventHandler(this.内容框_MouseUp);
            this.内容框.Resize += new System.EventHandler(this.调整窗口尺寸);
            this.窗口提示时间.Resize += new System.EventHandler(this.调整窗口尺寸);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.退出窗口提示ToolStripMenuItem,
            this.停止播报ToolStripMenuItem,
            this.复制ToolStripMenuItem,
            this.查看记录ToolStripMenuItem,
            this.休眠ToolStripMenuItem,
            this.退出软件ToolStripMenuItem,
            this.保存位置ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(125, 158);
            // 
            // 退出窗口提示ToolStripMenuItem
            // 
            this.退出窗口提示ToolStripMenuItem.AutoToolTip = true;
            this.退出窗口提示ToolStripMenuItem.Name = "退出窗口提示ToolStripMenuItem";
            this.退出窗口提示ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.退出窗口提示ToolStripMenuItem.Text = "关闭";
            this.退出窗口提示ToolStripMenuItem.ToolTipText = "本次退出窗口提示,不改变设置";
            this.退出窗口提示ToolStripMenuItem.Click += new System.EventHandler(this.退出窗口提示ToolStripMenuItem_Click);
            // 
            // 停止播报ToolStripMenuItem
            // 
            this.停止播报ToolStripMenuItem.AutoToolTip = true;
            this.停止播报ToolStripMenuItem.Name = "停止播报ToolStripMenuItem";
            this.停止播报ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.停止播报ToolStripMenuItem.Text = "停止语音";
            this.停止播报ToolStripMenuItem.ToolTipText = "停止正在播放的语音";
            this.停止播报ToolStripMenuItem.Click += new System.EventHandler(this.停止播报ToolStripMenuItem_Click);
            // 
            // 复制ToolStripMenuItem
            // 
            this.复制ToolStripMenuItem.Name = "复制ToolStripMenuItem";
            this.复制ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.复制ToolStripMenuItem.Text = "复制";
            this.复制ToolStripMenuItem.Click += new System.EventHandler(this.复制ToolStripMenuItem_Click);
            // 
            // 查看记录ToolStripMenuItem
            // 
            this.查看记录ToolStripMenuItem.Name = "查看记录ToolStripMenuItem";
            this.查看记录ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.查看记录ToolStripMenuItem.Text = "查看记录";
            this.查看记录ToolStripMenuItem.Click += new System.EventHandler(this.查看记录ToolStripMenuItem_Click);
            // 
            // 休眠ToolStripMenuItem
            // 
            this.休眠ToolStripMenuItem.Name = "休眠ToolStripMenuItem";
            this.休眠ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.休眠ToolStripMenuItem.Text = "休眠";
            this.休眠ToolStripMenuItem.Click += new System.EventHandler(this.休眠ToolStripMenuItem_Click);
            // 
            // 退出软件ToolStripMenuItem
            // 
            this.退出软件ToolStripMenuItem.Name = "退出软件ToolStripMenuItem";
            this.退出软件ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.退出软件ToolStripMenuItem.Text = "退出软件";
            this.退出软件ToolStripMenuItem.Click += new System.EventHandler(this.退出软件ToolStripMenuItem_Click);
            // 
            // 保存位置ToolStripMenuItem
            // 
            this.保存位置ToolStripMenuItem.Name = "保存位置ToolStripMenuItem";
            this.保存位置ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.保存位置ToolStripMenuItem.Text = "保存位置";
            this.保存位置ToolStripMenuItem.Click += new System.EventHandler(this.保存位置ToolStripMenuItem_Click);
            // 
            // 窗口提示时间
            // 
            this.窗口提示时间.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.窗口提示时间.AutoSize = true;
            this.窗口提示时间.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.窗口提示时间.BackColor = System.Drawing.SystemColors.Control;
            this.窗口提示时间.FlatAppearance.BorderSize = 0;
            this.窗口提示时间.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.窗口提示时间.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.窗口提示时间.ForeColor = System.Drawing.Color.Black;
            this.窗口提示时间.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.窗口提示时间.Location = new System.Drawing.Point(83, 70);
            this.窗口提示时间.Margin = new System.Windows.Forms.Padding(0);
            this.窗口提示时间.Name = "窗口提示时间";
            this.窗口提示时间.Size = new System.Drawing.Size(95, 29);
            this.窗口提示时间.TabIndex = 31;
            this.窗口提示时间.TabStop = false;
            this.窗口提示时间.Text = "已过时间";
            this.窗口提示时间.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.窗口提示时间.UseVisualStyleBackColor = false;
            this.窗口提示时间.MouseEnter += new System.EventHandler(this.mouseEnter);
            // 
            // 内容框
            // 
            this.内容框.MouseMove += new System.Windows.Forms.MouseEventHandler(this._MouseMove);
            this.内容框.MouseEnter += new System.EventHandler(this.内容框MouseEnter);
            // 
            // timer动
            // 
            this.timer动.Interval = 5;
            this.timer动.Tick += new System.EventHandler(this.timer动_Tick);
            // 
            // 悬浮窗口
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Lime;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(332, 136);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.内容框);
            this.Controls.Add(this.窗口提示时间);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DataBindings.Add(new System.Windows.Forms.Binding("TopMost", global::微信支付宝收款语音播报.Properties.Settings.Default, "提示窗口一直置顶", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DataBindings.Add(new System.Windows.Forms.Binding("Font", global::微信支付宝收款语音播报.Properties.Settings.Default, "悬浮字体", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Font = 微信支付宝收款语音播报.Properties.Settings.Default.悬浮字体;
            this.KeyPreview = true;
            this.Location = 微信支付宝收款语音播报.Properties.Settings.Default.悬浮位置;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "悬浮窗口";
            this.TopMost = 微信支付宝收款语音播报.Properties.Settings.Default.提示窗口一直置顶;
            this.TransparencyKey = System.Drawing.Color.Lime;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.悬浮窗口_FormClosed);
            this.Load += new System.EventHandler(this.悬浮窗口_Load);
            this.MouseEnter += new System.EventHandler(this.mouseEnter);
            this.MouseLeave += new System.EventHandler(this.label2_MouseLeave);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion 组件设计器生成的代码

        #region 类

        public class 提示记录 : 数据库.SQLiteHelper.存储类型
        {
            public string 显示文本 { get; set; }
            /// <summary>
            /// Defaults to creation time; the time label and rotation timing are measured from it.
            /// </summary>
            public DateTime 开始时间 { get; set; } = DateTime.Now;
            public Image 图标;
        }

        /// <summary>
        /// Paint errors are swallowed. The region is rebuilt on every client size change, so the
        /// rounded bottom corners follow the auto-sized label.
        /// </summary>
        public class 时间按钮 : Button
        {
            protected override void OnPaint(PaintEventArgs pevent)
            {
                try
                {
                    base.OnPaint(pevent);
                }
                catch (Exception)
                {
                }
            }

            protected override void OnClientSizeChanged(EventArgs e)
            {
                SetWindowRegion();
                base.OnClientSizeChanged(e);
            }

            public void SetWindowRegion()
            {
                Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
                //圆角数值越大,越圆滑  
                GraphicsPath path = GraphicsPathHelper.CreatePath(rect, 8, GraphicsPathHelper.RoundStyle.Bottom, false);
                this.Region = new Region(path);
            }
        }

        public class 按钮 : Button
        {
            private float vx;
            private float vy;
            public bool b缩放 = false;
            private MousePreview m_MousePreview;
            internal string 显示文本 = "renvonix";

            public 按钮()
            {
            }

            /// <summary>
            /// Steps by 3 points, and shrinking stops below 10. The cursor position is stored as a
            /// fraction of the box, e.g. X 50 in a 200 px box gives 0.25. `b缩放` makes the next
            /// paint move the window so that fraction stays under the cursor.
            /// </summary>
            public void 鼠标滚动事件(MouseEventArgs e)
            {
                int s = -3;
                if (e.Delta > 0) s = 3;
                else if (Settings.Default.悬浮字体.Size + s < 10) return;
                vx = (float)e.X / (float)this.Width;
                vy = (float)e.Y / (float)this.Height;
                (FindForm() as 悬浮窗口).应用字体(Settings.Default.LED数字效果, Settings.Default.悬浮字体.Size + s);
                b缩放 = true;
            }

            protected override void OnMouseWheel(MouseEventArgs e)
            {
                鼠标滚动事件(e);
                base.OnMouseWheel(e);
            }

            protected override void OnMouseUp(MouseEventArgs mevent)
            {
                base.OnMouseUp(mevent);
                Refresh();
            }

            protected override void OnPaint(PaintEventArgs pevent)
            {
                try
                {
                    pevent.Graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                    pevent.Graphics.Clear(BackColor);
                    // The box resizes itself to the measured text on every paint. That raises
                    // `Resize`, and `调整窗口尺寸` then resizes the form.
                    Size s = pevent.Graphics.MeasureString(显示文本, Font).ToSize();
                    this.SetClientSizeCore(s.Width, s.Height);
                    pevent.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                    SetWindowRegion();
                    if (Settings.Default.LED数字效果) pevent.Graphics.DrawString(显示文本, Font, new SolidBrush(ForeColor), 0, 0);
                    else
                        pevent.Graphics.DrawString(显示文本, Font, new SolidBrush(ForeColor), s.Width * 0.0068f, Font.Height * 0.15f);
                    if (b缩放)
                    {
                        int h = (int)(s.Height * vx);
                        //水平调整
                        Parent.Left = Cursor.Position.X - (int)(s.Width * vx);
                        //竖直调整
                        Parent.Top = Cursor.Position.Y - h;
                        b缩放 = false;
                    }
                }
                catch (Exception)
                {
                }
            }

            public void SetWindowRegion()
            {
                Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
                //圆角数值越大,越圆滑  
                GraphicsPath path = 基础窗口类.GetRoundedRectPath(rect, 10);
                this.Region = new Region(path);
            }

            public class MousePreview
            {
                private const int WM_MOUSEMOVE = 0x200;
                private const int WM_LBUTTONDOWN = 0x201;
                private const int WM_LBUTTONUP = 0x202;
                private const int WM_RBUTTONDOWN = 0x204;
                private const int WM_RBUTTONUP = 0x205;

                private Control m_Control;
                /// <summary>
                /// The delegate is kept in a field so the garbage collector cannot free it while
                /// native code still calls it.
                /// </summary>
                private HOOKPROC h;

                [DllImport("kernel32")]
                public static extern int GetCurrentThreadId();
                [DllImport("user32", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
                public static extern int SetWindowsHookEx(int idHook, HOOKPROC lpfn, int hmod, int dwThreadId);
                [DllImport("user32.dll", EntryPoint = "SendMessage")]
                public static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

                public delegate int HOOKPROC(int nCode, int wParam, int lParam);

                public MousePreview(Control p_Control)
                {
                    this.m_Control = p_Control;
                    SetWindowsHookEx(7, h = new HOOKPROC(MyMouseProc), 0, GetCurrentThreadId());
                }

                /// <summary>
                /// Only when the cursor is over the control are the five listed messages re-sent to
                /// it, with client coordinates packed as y high and x low. Example: 10 right, 5
                /// down gives 5·65536+10 = 327690. The procedure returns 0 every time.
                /// </summary>
                public int MyMouseProc(int nCode, int wParam, int lParam)
                {
                    if (nCode == 0 && !m_Control.IsDisposed)
                    {
                        Rectangle o = m_Control.RectangleToScreen(m_Control.ClientRectangle);
                        if (!o.Contains(Cursor.Position)) return 0;
                        short x = (short)(Cursor.Position.X - o.X);
                        short y = (short)(Cursor.Position.Y - o.Y);
                        int q = y << 16;
                        q = q + x;
                        switch (wParam)
                        {
                            case WM_MOUSEMOVE:
                                SendMessage(this.m_Control.Handle, WM_MOUSEMOVE, wParam, q);
                                break;

                            case WM_LBUTTONDOWN:
                                SendMessage(this.m_Control.Handle, WM_LBUTTONDOWN, wParam, q);
                                break;

                            case WM_LBUTTONUP:
                                SendMessage(this.m_Control.Handle, WM_LBUTTONUP, wParam, q);
                                break;

                            case WM_RBUTTONDOWN:
                                SendMessage(this.m_Control.Handle, WM_RBUTTONDOWN, wParam, q);
                                break;

                            case WM_RBUTTONUP:
                                SendMessage(this.m_Control.Handle, WM_RBUTTONUP, wParam, q);
                                break;
                        }
                    }
                    return 0;
                }
            }
        }

        #endregion 类

        #region 代理

        /// <summary>
        /// Used with `Invoke` so the main window's list selection runs on that window's thread.
        /// </summary>
        private delegate void 带一个参数的方法(string o);

        #endregion 代理
    }
}
