using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace 收钱快报
{
    /// <summary>
    /// 各处通用的功能函数：线程、唯一控件、文件进程网址、队列等
    /// </summary>
    public static class 功能函数
    {
        #region 线程
        static readonly Dictionary<Action, Thread> 唯一线程s = new Dictionary<Action, Thread>();

        /// <summary>
        /// 在后台线程运行函数；同一个函数的线程还在运行时不再启动，返回 false
        /// </summary>
        public static bool 唯一后台线程(Action 函数)
        {
            lock (唯一线程s)
            {
                if (唯一线程s.TryGetValue(函数, out var t) && t.IsAlive) return false;
                唯一线程s[函数] = 后台线程(函数);
                return true;
            }
        }
        public static void 关闭唯一后台线程(Action 函数)
        {
            Thread t;
            lock (唯一线程s)
            {
                if (!唯一线程s.TryGetValue(函数, out t)) return;
                唯一线程s.Remove(函数);
            }
            try { if (t.IsAlive) t.Abort(); } catch (Exception) { }
        }
        public static Thread 后台线程(Action 函数)
        {
            var t = new Thread(() => 函数()) { IsBackground = true };
            t.Start();
            return t;
        }
        /// <summary>
        /// 等待指定毫秒，期间处理窗口消息（界面线程用）
        /// </summary>
        public static void 延时(int 毫秒)
        {
            var 到 = DateTime.Now.AddMilliseconds(毫秒);
            while (DateTime.Now < 到) { Application.DoEvents(); Thread.Sleep(10); }
        }
        public static void 休眠() => Application.SetSuspendState(PowerState.Suspend, false, false);
        #endregion

        #region 唯一控件
        static readonly Dictionary<Type, Control> 唯一控件s = new Dictionary<Type, Control>();
        /// <summary>
        /// 该类型还存在的唯一实例，没有返回 null
        /// </summary>
        public static T 唯一控件<T>() where T : Control
        {
            lock (唯一控件s) return 唯一控件s.TryGetValue(typeof(T), out var c) && !c.IsDisposed ? (T)c : null;
        }
        public static T 创建唯一控件<T>() where T : Control, new()
        {
            var c = 唯一控件<T>();
            if (c == null) lock (唯一控件s) 唯一控件s[typeof(T)] = c = new T();
            return c;
        }
        public static void 唯一控件销毁<T>() where T : Control
        {
            var c = 唯一控件<T>();
            lock (唯一控件s) 唯一控件s.Remove(typeof(T));
            c?.Dispose();
        }
        /// <summary>
        /// 创建或找到唯一的窗口，显示并激活
        /// </summary>
        public static T Show窗口<T>() where T : Form, new()
        {
            var f = 创建唯一控件<T>();
            f.Show();
            f.Activate();
            return f;
        }
        #endregion

        #region 文件 进程 网址
        public static void 打开网址(this string 网址) { try { Process.Start(网址); } catch (Exception ex) { 公共功能.记录异常(ex); } }
        /// <summary>
        /// 网络文件交给浏览器下载
        /// </summary>
        public static void 打开网络文件(string 网址) => 打开网址(网址);
        /// <summary>
        /// 运行程序目录里的千牛安装程序
        /// </summary>
        public static Process 打开千牛安装程序() => Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "千牛安装程序.exe"));
        public static void 结束进程(string 进程名)
        {
            foreach (var p in Process.GetProcessesByName(进程名))
                try { p.Kill(); } catch (Exception) { }
        }
        public static void 杀死所有进程(string 进程名) => 结束进程(进程名);
        public static void 等待进程空闲(Process 进程) { try { 进程.WaitForInputIdle(); } catch (InvalidOperationException) { } }
        public static void 强制退出软件() => Environment.Exit(0);
        /// <summary>
        /// 删除本用户的设置文件（Properties.Settings 的 user.config）
        /// </summary>
        public static void 删除设置()
        {
            var 文件 = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
            if (File.Exists(文件)) File.Delete(文件);
            // Mono 的设置提供程序不用上面的路径，它的 user.config 路径在它自己的（内部）属性里，读过一次设置才算出来；Windows 上没有这个类型
            _ = 微信支付宝收款语音播报.Properties.Settings.Default.进程守护;
            文件 = typeof(ApplicationSettingsBase).Assembly.GetType("System.Configuration.CustomizableFileSettingsProvider")?
                .GetProperty("UserLocalFullPath", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)?.GetValue(null) as string;
            if (File.Exists(文件)) File.Delete(文件);
        }
        /// <summary>
        /// 删除文件夹里能删除的文件和子文件夹，删不掉的跳过
        /// </summary>
        public static void 清空文件夹尽可能(string 路径)
        {
            var d = new DirectoryInfo(路径);
            if (!d.Exists) return;
            foreach (var f in d.GetFiles()) try { f.Delete(); } catch (Exception) { }
            foreach (var s in d.GetDirectories()) try { s.Delete(true); } catch (Exception) { 清空文件夹尽可能(s.FullName); }
        }
        public static void CopyDirectory(string 源, string 目标, bool 覆盖)
        {
            Directory.CreateDirectory(目标);
            foreach (var f in Directory.GetFiles(源))
            {
                var 到 = Path.Combine(目标, Path.GetFileName(f));
                if (覆盖 || !File.Exists(到)) File.Copy(f, 到, true);
            }
            foreach (var d in Directory.GetDirectories(源))
                CopyDirectory(d, Path.Combine(目标, Path.GetFileName(d)), 覆盖);
        }
        public static bool 路径是否相同(string a, string b)
            => string.Equals(Path.GetFullPath(a).TrimEnd('\\', '/'), Path.GetFullPath(b).TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase);
        /// <summary>
        /// 桌面（本用户或公用）上该名称的快捷方式文件，找不到返回 null
        /// </summary>
        public static string 取桌面快捷方式路径(string 名称)
        {
            foreach (var 桌面 in new[] { Environment.SpecialFolder.DesktopDirectory, Environment.SpecialFolder.CommonDesktopDirectory })
            {
                var p = Path.Combine(Environment.GetFolderPath(桌面), 名称 + ".lnk");
                if (File.Exists(p)) return p;
            }
            return null;
        }
        /// <summary>
        /// 在 Program Files 下的软件文件夹或 App Paths 注册项里找程序，找不到返回 null
        /// </summary>
        public static string 取软件路径(string 软件名, string 程序文件名)
        {
            foreach (var 目录 in new[] { Environment.SpecialFolder.ProgramFilesX86, Environment.SpecialFolder.ProgramFiles })
            {
                var p = Path.Combine(Environment.GetFolderPath(目录), 软件名, 程序文件名);
                if (File.Exists(p)) return p;
            }
            using (var k = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + 程序文件名))
                return k?.GetValue("") as string;
        }
        /// <summary>
        /// 删除文件夹里文件名符合条件的文件，删不掉的跳过
        /// </summary>
        public static void 批量删除文件(this DirectoryInfo 文件夹, Func<string, bool> 条件)
        {
            foreach (var f in 文件夹.GetFiles()) if (条件(f.Name)) try { f.Delete(); } catch (Exception) { }
        }
        public static OpenFileDialog 选择图片(string 文件名, string 标题, IWin32Window 所有者)
        {
            var d = new OpenFileDialog { FileName = 文件名, Title = 标题, Filter = "图片|*.jpg;*.jpeg;*.png;*.bmp;*.gif|所有文件|*.*" };
            d.ShowDialog(所有者);
            return d;
        }
        /// <summary>
        /// 没有头像时用名称的第一个字画一个头像
        /// </summary>
        public static Image GetNameImage(string 名称, int 宽, int 高)
        {
            var 图 = new Bitmap(宽, 高);
            var 颜色 = Color.FromArgb(255, 80 + (名称.GetHashCode() & 0x7f), 120, 200 - (名称.GetHashCode() >> 8 & 0x7f));
            using (var g = Graphics.FromImage(图))
            using (var 字体 = new Font(SystemFonts.DefaultFont.FontFamily, 高 / 2.5f, GraphicsUnit.Pixel))
            using (var 格式 = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.Clear(颜色);
                g.DrawString(名称.Substring(0, 1), 字体, Brushes.White, new RectangleF(0, 0, 宽, 高), 格式);
            }
            return 图;
        }
        #endregion

        public static string 计算MD5(string s)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("x2")));
        }
        /// <summary>
        /// 把数据（UTF-8）写进请求体，返回应答文本
        /// </summary>
        public static string post1024(HttpWebRequest 请求, string 数据)
        {
            var bs = Encoding.UTF8.GetBytes(数据);
            请求.ContentLength = bs.Length;
            using (var s = 请求.GetRequestStream()) s.Write(bs, 0, bs.Length);
            using (var 应答 = 请求.GetResponse())
            using (var r = new StreamReader(应答.GetResponseStream(), Encoding.UTF8))
                return r.ReadToEnd();
        }
        static readonly Random 随机 = new Random();
        public static bool 随机True(int 百分比) { lock (随机) return 随机.Next(100) < 百分比; }
        /// <summary>
        /// 0.01 到 100 元的随机金额（测试收款用）
        /// </summary>
        public static double 随机金额() { lock (随机) return 随机.Next(1, 10001) / 100.0; }
        public static bool 是否小于(double a, double b) => a < b;

        public class 字典<K, V> : Dictionary<K, V>
        {
            /// <summary>
            /// 有就取出，没有就用创建函数创建并加入
            /// </summary>
            public V 创建(K 键, Func<V> 创建函数)
            {
                lock (this) { if (!TryGetValue(键, out var v)) this[键] = v = 创建函数(); return v; }
            }
        }
        /// <summary>
        /// 由一个后台线程按顺序处理的队列：一批开始前调用 开始处理，队列空了调用 暂停处理
        /// </summary>
        public class 处理队列base<T>
        {
            readonly Action<T> 处理函数;
            protected readonly ConcurrentQueue<T> 队列 = new ConcurrentQueue<T>();
            public ConcurrentQueue<T> Queue => 队列;
            Thread 线程;
            protected 处理队列base() { }
            public 处理队列base(Action<T> 处理函数) { this.处理函数 = 处理函数; }
            public virtual void 处理(T 项) => 处理函数(项);
            public virtual void 开始处理() { }
            public virtual void 暂停处理() { }
            public void 添加(T 项)
            {
                队列.Enqueue(项);
                lock (队列)
                    if (线程 == null) 线程 = 后台线程(运行);
            }
            /// <summary>
            /// 清掉还没处理的项，原来有项返回 true
            /// </summary>
            public virtual bool 清空()
            {
                var 有 = !队列.IsEmpty;
                while (队列.TryDequeue(out _)) { }
                return 有;
            }
            void 运行()
            {
                开始处理();
                while (true)
                {
                    while (队列.TryPeek(out var 项))
                    {
                        try { 处理(项); } catch (Exception ex) { 公共功能.记录异常(ex); }
                        队列.TryDequeue(out _);
                    }
                    暂停处理();
                    lock (队列)
                        if (队列.IsEmpty) { 线程 = null; return; }
                    开始处理();
                }
            }
        }
        public abstract class 处理队列<T> : 处理队列base<T>
        {
            public abstract override void 处理(T 项);
        }

        public static class 汉字
        {
            // GB2312 一级汉字按拼音排序，每个声母开始的区位码
            static readonly int[] 起始码 = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52980, 53689, 54481, 55290 };
            const string 声母 = "abcdefghjklmnopqrstwxyz";
            static readonly Encoding GB2312 = Encoding.GetEncoding(936);
            /// <summary>
            /// 汉字转拼音首字母（小写），如 时间 → sj；其它字符照旧
            /// </summary>
            public static string Get汉字Spell(string s)
            {
                var sb = new StringBuilder(s.Length);
                foreach (var c in s)
                {
                    var bs = GB2312.GetBytes(c.ToString());
                    if (bs.Length != 2) { sb.Append(c); continue; }
                    int 码 = bs[0] << 8 | bs[1], i = 0;
                    while (i < 声母.Length && 码 >= 起始码[i + 1]) i++;
                    if (码 >= 起始码[0] && i < 声母.Length) sb.Append(声母[i]);
                    else sb.Append(c);
                }
                return sb.ToString();
            }
        }
    }
}
