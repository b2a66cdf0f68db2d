/*
 * Starts the payment announcement program. 运行(string[]) keeps to one instance through a named
 * event and tracks how the last start went in a registry value. The three-argument 运行 then wires
 * callbacks, opens the database, starts background work and runs the main form's message loop. A
 * second instance either forwards its argument as WM_COPYDATA to the first instance's registered
 * message window, or sets the named event so the first instance's 显示窗口程序 thread activates the
 * window. run is an entry for a host that passes native function pointers; it wraps them as
 * delegates and starts 运行 on an STA thread.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.ServiceModel;
using 微信支付宝收款语音播报.Properties;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Microsoft.Win32;
using System.Diagnostics;
using System.Management;
using System.IO;

using System.Windows.Automation;

namespace 收钱快报
{
    public partial class 启动
    {
        /// <summary>
        /// Native callbacks from run, kept in static fields so that notify转 and onlineStatus转 can
        /// call them later from any thread.
        /// </summary>
        private static 收款播报._notify _Notify;
        private static 收款播报._onlineStatus _OnlineStatus;

        public static string[] args;
        public static Thread 心跳线程;
        static EventWaitHandle 显示窗口防止二开Event;
        public static EventWaitHandle 心跳Event;
        /// <summary>
        /// WndProc returns this value as the answer to message 0; nothing in this class changes it
        /// from 0.
        /// </summary>
        public static int 暂停进程守护 = 0;
        /// <summary>
        /// The static field keeps the window procedure delegate reachable for as long as native
        /// code can call it through the registered window.
        /// </summary>
        public static Win32API.WNDPROC 消息处理回调;
        /// <summary>
        /// The same class name is used to register the message window and, in a second instance, to
        /// find it with FindWindow.
        /// </summary>
        const string 收钱快报窗口类名 = "收钱快报窗口类名";

        [DllImport("user32")]
        public static extern bool ChangeWindowMessageFilter(uint msg, int flags);
        #region 启动程序
        /// <summary>
        /// Returns null for the resource, serializer and mshtml names so that resolution fails as
        /// it would with no handler. The six listed module names are loaded from the path that
        /// 在线服务.获取本地可执行文件路径 gives for name + ".dll"; any other name also gets null.
        /// </summary>
        public static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args) 
        {
            AssemblyName assemblyName = new AssemblyName(args.Name); 
            var name = assemblyName.Name;
            if (name == "Microsoft.mshtml") return null;
            if (name == "窗口类库.resources") return null;
            if (name == "System.XmlSerializers") return null;
            if (name == "功能函数" || name == "zxing" || name == "虚拟串口" || name == "窗口类库" || name == "数据库" || name == "基础功能")
            {
                string file = 在线服务.获取本地可执行文件路径(name + ".dll");
                return Assembly.UnsafeLoadFrom(file);
            }

            return null;
        }
        public static void 运行(string[] args)
        {
            启动.args = args;
            // Null or empty args leave 卸载模式 as it was; a first argument starting with "un" turns
            // on uninstall mode and skips the single-instance check below.
            if(args != null && args.Length!=0)//防止二开时直接打开非启动命令行
            {
                主窗口类.卸载模式 = args[0].StartsWith("un");
            }
            if(!主窗口类.卸载模式)
            {
                bool IsFristRunning;
                // The out flag is true only for the process that created the named event. Because
                // the event resets itself, each Set wakes 显示窗口程序 exactly once.
                显示窗口防止二开Event = new EventWaitHandle(false, EventResetMode.AutoReset, "skbb1_Event", out IsFristRunning);
                if (IsFristRunning)
                {
                    功能函数.唯一后台线程(显示窗口程序);
                }
                else
                {
                    // An argument containing "t" is sent as data with code 23003 to the first
                    // instance's message window; otherwise Set asks the first instance to show its
                    // window. Either way this process stops here.
                    if (args != null && args.Length != 0 && args[0].Contains("t"))//后台创建
                    {
                        IntPtr hWnd = Win32API.FindWindow(收钱快报窗口类名, null);
                        Win32API.发送数据(hWnd, 23003, args[0]);
                    }
                    else
                        显示窗口防止二开Event.Set();
                    return;
                }
            }
            
            try
            {
                // The registry value works as a chain of start markers. Empty or "重启" becomes
                // "启动"; "启动" becomes "启动失败"; "启动失败" deletes the settings. If the read returns
                // null, Equals throws and the empty catch skips the whole check.
                var s = 基础功能.读注册项值("RALVANEX","状态");
                if (s.Equals("启动"))
                {
                    基础功能.写注册项值("RALVANEX","状态","启动失败");
                }
                else if(s.Equals("启动失败"))
                {
                    功能函数.删除设置();
                }
                else
                {
                    基础功能.写注册项值("RALVANEX","状态","启动");
                }
            }
            catch (Exception)
            {
            }
            // Null wx and notify select standalone mode: the form shows in the taskbar and silent
            // mode stays off.
            运行(null, null, 主窗口类.状态通知);
        }
        /// <summary>
        /// Returns true as soon as the thread starts, without waiting for startup, which runs on
        /// the new thread and blocks there in Application.Run.
        /// </summary>
        public static bool run(string wx, IntPtr notify, IntPtr onlineStatus)
        {
            _Notify = (收款播报._notify)Marshal.GetDelegateForFunctionPointer( notify, typeof(收款播报._notify));
            _OnlineStatus = (收款播报._onlineStatus)Marshal.GetDelegateForFunctionPointer(onlineStatus, typeof(收款播报._onlineStatus));
            Thread thread = new Thread(() =>
            {
                运行(wx, new 收款播报.notify(notify转), new 收款播报.onlineStatus(onlineStatus转));
            });
            // WinForms needs a single-threaded apartment, and the apartment must be set before
            // Start.
            thread.ApartmentState = ApartmentState.STA;
            thread.Start();
            return true;
        }

        /// <summary>
        /// The native callback signature takes StringBuilder arguments, so each managed string is
        /// wrapped before the call.
        /// </summary>
        private static void notify转(string paytype, string note , string money , string account , string trasaction , string time , string name)
        {
            _Notify(new StringBuilder(paytype), new StringBuilder(note), new StringBuilder(money), new StringBuilder(account), new StringBuilder(trasaction), new StringBuilder(time), new StringBuilder(name));
        }
        private static int onlineStatus转(string paytype, string account , string Status)
        {
            return _OnlineStatus(new StringBuilder(paytype), new StringBuilder(account), new StringBuilder(Status));
        }

        /// <summary>
        /// Order matters: callbacks are set in 初始化 before the database opens, so that its errors
        /// can use 提示. A missing native DLL triggers a check for sqlite3.dll and one retry; a
        /// second DllNotFoundException propagates. Application.Run blocks until the main form
        /// closes.
        /// </summary>
        public static void 运行(string wx,收款播报.notify notify,收款播报.onlineStatus onlineStatus)
        {
            Console.SetOut(new ConsoleWriter());
            初始化();
            try
            {
                打开数据库();
            }
            catch (DllNotFoundException)
            {
                检查数据库文件模块();
                打开数据库();
            }
            收款播报.收款notify = notify;
            收款播报.运行状态通知 = onlineStatus;
            初始化程序();
            启动器健康报告.报告核心就绪();
            
            创建主窗口();
            ((Form)主窗口类.Def).Shown += (发送者, 事件) => 业务窗口已显示();
            if (notify != null)
            {
                在线服务.推荐人微信号 = wx;
                公共功能.静默模式 = true;
            }
            else
            {
                ((Form)主窗口类.Def).ShowInTaskbar = true;
            }
            ((Form)主窗口类.Def).Text = "收钱快报 v" + 在线服务.软件版本号;
            Control.CheckForIllegalCrossThreadCalls = false;

            Application.Run((Form)主窗口类.Def);

        }
        private static void 打开数据库()
        {
            try
            {
                数据库.默认.打开数据库();
                数据库.默认.CreateTables<收钱快报数据库.数据库信息>();
            }
            catch (DllNotFoundException)
            {
                // Rethrown so that 运行 can run the module check rather than hand the database to the
                // recovery window.
                throw;
            }
            catch (Exception ex)
            {
                // 工作库打不开：交给数据库恢复窗口（重试、从备份恢复、备份后修复、新建空库），本次启动到此结束；
                // 恢复窗口等这个进程退出后才动工作库，处理完再打开收钱快报
                数据库恢复交接.显示恢复窗口(数据库.默认.路径, ex.Message, true);
                Environment.Exit(1);
            }
        }
        /// <summary>
        /// 数据库功能
        /// </summary>
        /// <returns>可能的失败原因</returns>
        private static string 检查数据库文件模块()
        {
            // re gathers the failure reason; it stays null when the path lookup succeeds with a
            // non-null file. 运行 ignores the returned string.
            string re = null;
            string file = null;
            string name = "sqlite3.dll";

            try { file = 在线服务.获取本地可执行文件路径(name); }
            catch (Exception ex) { re = "异常信息" + ex.Message; }
            if (file == null)
            {
                re = "缺少数据库文件" + name + "\r\n" + re;
                MessageBox.Show(re);
            }

            if (re != null) 主窗口类.提醒(re);
            return re;
        }
        #region 初始化
        /// <summary>
        /// 初始化程序设置
        /// </summary>
        public static void 初始化()
        {
            
            // Delegates must be in place first, because the code in the try block below may report
            // through 公共功能.提示 or 提醒.
            填入功能函数接口();

 
            try
            {                

                公共功能.异常设置();
                // Wraps the callback implementation as the instance context used for the server's
                // duplex callbacks.
                在线服务.服务端回调 = new InstanceContext(new 服务器回调接口实现() { });
                在线服务.软件版本号 = Assembly.GetExecutingAssembly().GetName().Version;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Lower modules only hold delegate fields. This points them at window and payment methods
        /// so that they can reach the UI without referencing it.
        /// </summary>
        private static void 填入功能函数接口()
        {
            公共功能.提示 = 主窗口类.提示;
            公共功能.提醒 = 主窗口类.提醒;
            数据库.默认.提示 = 主窗口类.提示;
            数据库.默认.提醒 = 主窗口类.提醒;
            公共功能.添加唯一空闲执行 = 收钱快报窗口类.添加唯一空闲执行;

            收钱快报服务.完成扫码 = 窗口.充值.完成扫码;
            收钱快报服务.取消付款 = 窗口.充值.取消付款;
            收钱快报服务.充值完成 = 窗口.充值.充值完成;
            收钱快报服务.主窗口类开启扫码提示服务 = 主窗口类.开启扫码提示服务;
            收钱快报服务.收款码扫码通知 = 主窗口类.收款码扫码通知;
            收钱快报服务.合并收款码扫码通知 = 配置.开启合并收款码扫码通知;
            收钱快报服务.外部处理 = 消息处理.处理消息;
        }
        private static void 初始化程序()
        {
            // Runs on the thread started by 功能函数.唯一后台线程, so the window creation in 运行 does not
            // wait for it.
            功能函数.唯一后台线程(() =>
            {
                try
                {
                    // A failure here is only logged; the message window and payment initialisation
                    // still start.
                    接口实现.打开();
                }
                catch (Exception ex)
                {
                    公共功能.记录异常(ex);
                }
                启动接收窗口消息();
                try
                {
                    收款播报.初始化();
                    收钱快报数据库.升级数据库();
                }
                catch (FormatException)
                {
                    // A FormatException during initialisation or database upgrade deletes the
                    // database file and restarts, so the next start begins from an empty database.
                    数据库.默认.删除数据库文件();
                    主窗口类.重启();
                }
                catch (Exception ex)
                {
                    主窗口类.提示(ex.ToString());
                    公共功能.记录异常(ex);
                }
            });
        }
        #endregion

        #region 创建主窗口
        /// <summary>
        /// 创建主窗口
        /// </summary>
        private static void 创建主窗口()
        {
            // Must run before any control is created, which is why it comes before the main form
            // is built.
            Application.SetCompatibleTextRenderingDefault(true);
            Application.EnableVisualStyles();
            if (尝试创建主窗口()) return;
            if (!主窗口类.信息框("创建窗口失败，是否重启软件？"))
            {
                Environment.Exit(0);
            }
            else
            {
                // Writing "重启" makes the next start take the else branch of the registry check and
                // write "启动", instead of counting as a failed start.
                基础功能.写注册项值("RALVANEX", "状态", "重启");
                主窗口类.重启();
            }
        }

        /// <summary>
        /// Horizontal scale of the primary screen; it stays 1 if reading it fails.
        /// </summary>
        public static float ScaleX = 1;

        private static bool 尝试创建主窗口()
        {
            try
            {
                ScaleX = Win32API.PrimaryScreen.ScaleX;
                if(ScaleX != 1)
                {
                    var element = AutomationElement.RootElement;
                }
                主题.字体 = 主窗口类.软件设置.默认字体;
            }
            catch (Exception ex)
            {
                公共功能.记录异常(ex);
            }
            try
            {
                主窗口类.Def = new 主窗口类();
                return true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("尝试创建主窗口:" + ex.ToString());
                公共功能.记录异常( ex);
            }
            return false;
        }
        #endregion
        
        #region 生成字符表
        /// <summary>
        /// b0 is the high byte and b1 the low byte of a UTF-16 code unit; only the low 8 bits of
        /// each are used. Example: (1, 2) gives 0x0102, which is 258.
        /// </summary>
        public static char byteToChar(int b0, int b1)
        {
            var re = (char)(((( int)b0) & 0xFF) << 8 | (( int)b1) & 0xFF);
            return re;
        }
        /// <summary>
        /// 保存字符表
        /// </summary>
        private static void 生成字符表()
        {
            // Writes 256 lines of 256 characters each, covering every code unit from 0 to 0xFFFF
            // in order. CR and LF become spaces so that each line keeps exactly 256 characters.
            // The output file is written as UTF-16 in the current folder.
            string s = "";
            for (int i = 0; i <= 0xFF; i++)
            {
                for (int j = 0; j <= 0xFF; j++)
                {
                    char x = byteToChar(i, j);
                    if (x == '\r' || x == '\n')
                        x = ' ';
                    s += x;
                }
                s += "\r\n";
            }
            File.WriteAllText(".\\字符表.txt", s, Encoding.Unicode);
        }
        #endregion
        /// <summary>
        /// Prepends the working folder to the user-level Path only when it is not already there.
        /// The test is a substring match, so a longer path that contains the folder counts as
        /// present.
        /// </summary>
        public static void 设置环境变量()
        {
            // 设置可执行程序搜索路径
            var existPath = Environment.GetEnvironmentVariable("Path", EnvironmentVariableTarget.User);
            if (existPath == null)
                Environment.SetEnvironmentVariable("Path", 数据库.默认.工作文件夹, EnvironmentVariableTarget.User);
            else if (!existPath.Contains(数据库.默认.工作文件夹))
                Environment.SetEnvironmentVariable("Path", 数据库.默认.工作文件夹 + ";" + existPath, EnvironmentVariableTarget.User);
            
            
        }
        

        /// <summary>
        /// Time of the last activation request; it starts at class load, so a request within a
        /// second of that also triggers the exit prompt.
        /// </summary>
        public static DateTime 启动激活时间 = DateTime.Now;
        static void 显示窗口程序()
        {
            // Loops for the life of the process, once for each Set from a second instance.
            while (显示窗口防止二开Event.WaitOne())
            {
                DateTime 此次激活App时间 = DateTime.Now;
                try
                {
                    // continue skips the timestamp update, so a request before the form exists
                    // does not count toward the double-click check.
                    if(主窗口类.Def == null)//可能由另一个应用程序调用
                    {
                        continue;
                    }
                    主窗口类.Def.开始执行(主窗口类.Def.激活窗口);
                }
                catch (Exception ex)
                {
                    公共功能.记录异常(ex);
                }
                // Two requests at most one second apart count as repeated launches. Example:
                // requests at 10.0 s and 10.6 s differ by 0.6 s, so the exit prompt appears.
                if (!((此次激活App时间 - 启动激活时间).TotalSeconds > 1))
                {
                    if (MessageBox.Show("是否退出收钱快报?", "多次点击启动图标", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Asks the form to quit, then kills the process in case anything is still
                        // running.
                        主窗口类.Def.退出软件Invoke();
                        Process.GetCurrentProcess().Kill();
                    }
                }
                启动激活时间 = 此次激活App时间;
            }
        }
        public static void 关闭进程守护()
        {
            功能函数.结束进程("收钱快报进程守护");
        }
        /// <summary>
        /// Starts the guard executable from the startup folder only if no process with that name is
        /// running. It passes this program's path as the argument and swallows any error.
        /// </summary>
        public static void 开启进程守护()
        {
            try
            {
                var ps = Process.GetProcessesByName("收钱快报进程守护");
                if (ps.Length == 0)
                {
                    string procsesName = Application.StartupPath + "\\收钱快报进程守护.exe";
                    if (File.Exists(procsesName))
                    {
                        ProcessStartInfo start = new ProcessStartInfo(procsesName);
                        start.Arguments = Application.ExecutablePath;
                        Process p = Process.Start(start);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Runs on a background thread and blocks in 消息循环 until WM_DESTROY posts the quit message.
        /// </summary>
        static void 接收窗口信息()
        {
            try
            {
                // 74 is WM_COPYDATA; flag 1 adds it to the message filter so that lower-integrity
                // processes can still deliver it to this window.
                ChangeWindowMessageFilter(74, 1);
            }
            catch (Exception) { };
            try
            {
                var hwnd = Win32API.RegisterWindow(消息处理回调 = new Win32API.WNDPROC(WndProc), 收钱快报窗口类名);
                // 进程退出时结束这个线程的消息循环（WM_DESTROY → PostQuitMessage）：Mono 的 Environment.Exit 一直等着停在本机代码里的线程
                AppDomain.CurrentDomain.ProcessExit += (发送者, 事件) => Win32API.PostMessage(hwnd, Win32API.WM_DESTROY, IntPtr.Zero, IntPtr.Zero);
                // The guard is started only after the message window exists, and only when the
                // setting is on.
                if (Settings.Default.进程守护) 开启进程守护();
                Win32API.消息循环();
            }
            catch (Exception ex)
            {
                公共功能.记录异常(ex);
                MessageBox.Show(ex.ToString());
            }
        }
        public static void 退出()
        {
            try
            {
                关闭进程守护();
                if (显示窗口防止二开Event != null) 显示窗口防止二开Event.Dispose();
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Message 0 answers with 暂停进程守护. WM_DESTROY ends the loop in 接收窗口信息. WM_COPYDATA is passed
        /// to 微信.win消息处理 and answered with 1, and every other message goes to the default
        /// procedure.
        /// </summary>
        public static int WndProc(IntPtr hWnd, uint message, IntPtr wParam, IntPtr lParam)
        {
            switch (message)
            {
                case 0: return 暂停进程守护;
                case Win32API.WM_DESTROY:
                    Win32API.PostQuitMessage(0);;
                    break;
                case Win32API.WM_COPYDATA://消息广播
                    微信.win消息处理(wParam, lParam);
                    break;
                default:
                    return Win32API.DefWindowProc(hWnd, message, wParam, lParam);
            }
            return 1;
        }
        #endregion


        /// <summary>
        /// Called from 初始化程序 after 接口实现.打开, so the message window appears only after that step.
        /// </summary>
        public static void 启动接收窗口消息()
        {
            功能函数.唯一后台线程(接收窗口信息);
        }
    }
}
