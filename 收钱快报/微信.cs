using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;

namespace 收钱快报
{
    /// <summary>
    /// 电脑版微信的桥：微信钩子（随微信加载的 DLL）用 WM_COPYDATA 把登录、退出和收到的消息发给隐藏窗口
    /// “收钱快报窗口类名”（启动.WndProc → win消息处理），这里记下账号（微信账号 表）和连接状态，
    /// 把消息交给 收款播报.微信消息处理类。
    ///
    /// WM_COPYDATA：dwData 是下面的标识，lpData 是 UTF-16 文本（含结尾 \0），cbData 是字节数。
    ///   23001 微信登录（钩子→程序）：每行 名称=值，名称有 wxid、微信号、昵称、手机号、头像（网址或文件）、
    ///         进程（微信进程 Id）、钩子窗口（增强钩子接收命令的窗口句柄，十进制；普通钩子没有这一行）
    ///   23002 微信退出（钩子→程序）：wxid
    ///   23003 后台创建（第二次启动、第一个参数含 t 时，由新进程发来，见 启动.运行）：那个参数
    ///   23004 微信消息（钩子→程序）：所属账号wxid + ":" + 发送者id + 消息 XML，
    ///         如 "wxid_店主:gh_f0a92aa7146c&lt;msg&gt;…" ；没有 "wxid:" 前缀的算默认微信的
    ///   23005 增强微信转账（增强钩子→程序）：四部分用换行分开：所属账号wxid、发送者id、发送者昵称、转账消息 XML
    ///   23101 确认收款（程序→增强钩子的 钩子窗口）：转账单号 + "\n" + 付款人wxid
    /// </summary>
    public static class 微信
    {
        public const int 微信登录 = 23001, 微信退出 = 23002, 后台创建 = 23003, 微信消息 = 23004, 增强微信转账 = 23005;
        public const int 确认收款 = 23101;

        [StructLayout(LayoutKind.Sequential)]
        struct COPYDATASTRUCT { public IntPtr dwData; public int cbData; public IntPtr lpData; }

        #region 软件账号身份
        /// <summary>用于登录软件的微信的身份（设置软件账号 时填入；没有账号时为空串）</summary>
        public static string 微信号 = "", 微信昵称 = "", 手机号 = "", wxid = "";

        static void 设置身份(微信账号 a)
        {
            微信号 = a.微信号 ?? "";
            微信昵称 = a.昵称 ?? "";
            手机号 = a.手机号 ?? "";
            wxid = a.wxid ?? "";
        }

        /// <summary>微信号：6 到 20 个字母、数字、下划线或减号，字母开头</summary>
        public static bool 是否是微信号(string s)
        {
            if (s == null || s.Length < 6 || s.Length > 20 || !文本.is字母(s[0]))
                return false;
            return s.All(c => 文本.is字母(c) || (c >= '0' && c <= '9') || c == '_' || c == '-');
        }

        /// <summary>记在注册表 HKCU\Software\RALVANEX 里</summary>
        public static void 记住账号密码(string 名称, string 值)
        {
            基础功能.写注册项值("RALVANEX", 名称, 值);
        }

        /// <summary>登录软件前：用上次登录的账号（记住的 zhid），没有就用默认微信</summary>
        public static void 设置软件账号()
        {
            string zhid = 基础功能.读注册项值("RALVANEX", "zhid");
            微信账号 a;
            lock (微信账号信息s)
                a = 微信账号信息s.Find(x => 文本.is非空(x.wxid) && x.wxid == zhid) ?? 默认微信;
            用于登录的微信 = a;
            设置身份(a);
        }

        /// <summary>换成刚登录（最后连接）的微信作软件账号；没有已连接的微信返回 null</summary>
        public static 微信账号 取当前微信账号为软件账号()
        {
            var a = 最后连接的微信;
            if (a == null || !a.已连接微信)
            {
                lock (微信账号信息s)
                    a = 默认微信.已连接微信 ? 默认微信 : 微信账号信息s.Find(x => x.已连接微信);
            }
            if (a == null)
                return null;
            用于登录的微信 = a;
            设置身份(a);
            return a;
        }
        #endregion

        #region 账号
        static List<微信账号> t微信账号信息s;
        /// <summary>保存的微信账号（第一次用时从数据库读出，同一 wxid 只留最新的一行）</summary>
        public static List<微信账号> 微信账号信息s
        {
            get
            {
                if (t微信账号信息s == null)
                    t微信账号信息s = 读出账号();
                return t微信账号信息s;
            }
        }

        static List<微信账号> 读出账号()
        {
            List<微信账号> 全部;
            try
            {
                全部 = 数据库.默认.恢复ListAll<微信账号>();
            }
            catch (Exception ex)
            {
                公共功能.记录异常(ex, "读出微信账号");
                return new List<微信账号>();
            }
            var 账号s = new List<微信账号>();
            foreach (var a in 全部.OrderByDescending(a => a.编号))
            {
                // 同一账号重复存了几行（登录结果是新加到保存组的），只留编号最大的
                if (文本.is非空(a.wxid) && 账号s.Exists(x => x.wxid == a.wxid))
                {
                    try { 数据库.默认.Delete(a); } catch (Exception) { }
                    continue;
                }
                账号s.Add(a);
            }
            账号s.Reverse();
            return 账号s;
        }

        static 微信账号 t默认微信;
        /// <summary>
        /// 默认微信：记住的软件账号（zhid），没有就是第一个保存的账号；一个账号都没有时是一个未保存的空账号，
        /// 第一个登录的微信就填进它
        /// </summary>
        public static 微信账号 默认微信
        {
            get
            {
                if (t默认微信 == null)
                {
                    string zhid = 基础功能.读注册项值("RALVANEX", "zhid");
                    lock (微信账号信息s)
                        t默认微信 = 微信账号信息s.Find(x => 文本.is非空(x.wxid) && x.wxid == zhid)
                            ?? 微信账号信息s.FirstOrDefault()
                            ?? new 微信账号 { 自动打开 = true, 监控收款 = true };
                }
                return t默认微信;
            }
        }

        static 微信账号 t用于登录的微信;
        /// <summary>用于登录软件的微信，没有设置时是默认微信</summary>
        public static 微信账号 用于登录的微信
        {
            get => t用于登录的微信 ?? 默认微信;
            set => t用于登录的微信 = value;
        }

        /// <summary>最后报告登录（或传来消息）的微信</summary>
        static 微信账号 最后连接的微信;

        /// <summary>找到（或新建并保存）这个 wxid 的账号</summary>
        static 微信账号 取账号(string 账号wxid)
        {
            lock (微信账号信息s)
            {
                var a = 微信账号信息s.Find(x => x.wxid == 账号wxid);
                if (a != null)
                    return a;
                a = 默认微信;
                if (文本.is非空(a.wxid))
                {
                    // 默认微信已经是别的账号：新账号要在微信列表里打开收款监控
                    a = new 微信账号();
                }
                a.wxid = 账号wxid;
                // 软件登录后（处理登陆结果 的保存组）还没有 wxid 的默认微信可能已存进表里：填上 wxid 改那一行
                if (a.编号 == 0) 数据库.默认.Add(a);
                else 数据库.默认.Update(a);
                if (!微信账号信息s.Contains(a))
                    微信账号信息s.Add(a);
                return a;
            }
        }

        public static void 删除账号(微信账号 a)
        {
            lock (微信账号信息s)
            {
                微信账号信息s.Remove(a);
                if (a.编号 != 0)
                    数据库.默认.Delete(a);
                if (ReferenceEquals(t默认微信, a))
                    t默认微信 = null;
                if (ReferenceEquals(t用于登录的微信, a))
                    t用于登录的微信 = null;
            }
        }
        #endregion

        #region 微信程序与状态
        /// <summary>有微信已连接，或默认微信的进程在运行</summary>
        public static bool 微信已启动
        {
            get
            {
                lock (微信账号信息s)
                    return 默认微信.进程已打开 || 微信账号信息s.Exists(a => a.已连接微信);
            }
        }

        /// <summary>有已连接的增强微信钩子（能确认转账，转账消息由它另外传来）</summary>
        public static bool 增强微信已连接
        {
            get
            {
                lock (微信账号信息s)
                    return 微信账号信息s.Exists(a => a.已连接微信 && a.钩子窗口 != IntPtr.Zero);
            }
        }

        /// <summary>守护线程继续运行；收款播报.退出 时设为 false</summary>
        public static bool 继续 = true;

        /// <summary>默认微信的主窗口</summary>
        public static IntPtr hWnd => 默认微信.微信窗口?.hWnd ?? IntPtr.Zero;

        /// <summary>微信文件夹（“WeChat Files”，微信设置里可改到别处）</summary>
        public static string 微信文档目录
        {
            get
            {
                string 路径 = null;
                try
                {
                    using (var k = Registry.CurrentUser.OpenSubKey(@"Software\Tencent\WeChat"))
                        路径 = k?.GetValue("FileSavePath") as string;
                }
                catch (Exception)
                {
                }
                if (文本.is空(路径) || 路径 == "MyDocument:")
                    路径 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                return Path.Combine(路径, "WeChat Files");
            }
        }

        /// <summary>安装的 WeChat.exe，没有安装返回 null</summary>
        public static string 微信程序路径
        {
            get
            {
                try
                {
                    using (var k = Registry.CurrentUser.OpenSubKey(@"Software\Tencent\WeChat"))
                    {
                        var 目录 = k?.GetValue("InstallPath") as string;
                        if (文本.is非空(目录))
                        {
                            var 路径 = Path.Combine(目录, "WeChat.exe");
                            if (File.Exists(路径))
                                return 路径;
                        }
                    }
                }
                catch (Exception)
                {
                }
                return null;
            }
        }

        /// <summary>要先处理的微信窗口的进程（如等待扫码登录的窗口）</summary>
        public static Process 要处理的窗口进程;

        /// <summary>有等待用户处理的微信窗口（登录窗口）时返回 true，并设置 要处理的窗口进程</summary>
        public static bool 处理要处理的窗口()
        {
            try
            {
                IntPtr h = Win32API.FindWindow("WeChatLoginWndForPC", null);
                if (h == IntPtr.Zero)
                    return false;
                要处理的窗口进程 = Process.GetProcessById(Win32API.获取窗口进程Id(h));
                Win32API.激活窗口(h);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>只更新界面上的微信状态（wxpay 状态通知），不播报</summary>
        public static void 设置状态仅(string 状态)
        {
            try
            {
                收款播报.运行状态通知?.Invoke("wxpay", wxid, 状态);
            }
            catch (Exception ex)
            {
                公共功能.记录异常(ex, "设置微信状态");
            }
        }

        public static void 打开默认微信()
        {
            默认微信.开始运行();
        }

        /// <summary>打开其它设为自动打开的微信，并开始守护</summary>
        public static void 多开自动打开微信()
        {
            微信账号[] 要打开的;
            lock (微信账号信息s)
                要打开的 = 微信账号信息s.Where(a => a.自动打开 && !ReferenceEquals(a, 默认微信)).ToArray();
            foreach (var a in 要打开的)
                a.开始运行();
            继续 = true;
            功能函数.唯一后台线程(守护);
        }

        /// <summary>每 5 秒：微信进程没了就标为断开；很久没有消息的微信激活一下</summary>
        static void 守护()
        {
            while (继续)
            {
                Thread.Sleep(5000);
                微信账号[] 已连接s;
                lock (微信账号信息s)
                    已连接s = 微信账号信息s.Where(a => a.已连接微信).ToArray();
                foreach (var a in 已连接s)
                {
                    try
                    {
                        if (!a.进程已打开)
                        {
                            a.已连接微信 = false;
                            设置状态仅("微信" + a.昵称 + "已退出");
                        }
                        else if (a.激活节奏器.到了)
                            a.激活微信();
                    }
                    catch (Exception ex)
                    {
                        公共功能.记录异常(ex, "微信守护");
                    }
                }
            }
        }

        /// <summary>停止守护和账号备份，不再处理钩子的消息（微信进程不动）</summary>
        public static void 退出微信s()
        {
            继续 = false;
            监听文件.Sopt();
            lock (微信账号信息s)
                foreach (var a in 微信账号信息s)
                    a.已连接微信 = false;
        }

        /// <summary>退出微信s；结束进程 为 true 时还结束各微信进程（卸载时）</summary>
        public static void 退出所有微信(bool 结束进程)
        {
            微信账号[] 账号s;
            lock (微信账号信息s)
                账号s = 微信账号信息s.ToArray();
            退出微信s();
            if (!结束进程)
                return;
            foreach (var a in 账号s)
                a.退出();
            默认微信.退出();
        }

        /// <summary>微信账号备份：监视微信的 config.data 并复制一份</summary>
        public static 监听文件类 监听文件 = new 监听文件类();
        #endregion

        #region 钩子消息
        /// <summary>WM_COPYDATA 的处理（在隐藏窗口的线程上，发送方等它返回）</summary>
        public static void win消息处理(IntPtr wParam, IntPtr lParam)
        {
            var 数据 = (COPYDATASTRUCT)Marshal.PtrToStructure(lParam, typeof(COPYDATASTRUCT));
            int 标识 = (int)数据.dwData;
            string 内容 = "";
            if (数据.lpData != IntPtr.Zero && 数据.cbData >= 2)
                内容 = Marshal.PtrToStringUni(数据.lpData, 数据.cbData / 2).TrimEnd('\0');
            try
            {
                处理数据(标识, 内容);
            }
            catch (Exception ex)
            {
                公共功能.记录异常(ex, "微信钩子数据" + 标识);
            }
        }

        static void 处理数据(int 标识, string 内容)
        {
            switch (标识)
            {
                case 微信登录:
                    登录(内容);
                    break;
                case 微信退出:
                    {
                        微信账号 a;
                        lock (微信账号信息s)
                            a = 微信账号信息s.Find(x => x.wxid == 内容.Trim());
                        if (a == null)
                            return;
                        a.已连接微信 = false;
                        设置状态仅("微信" + a.昵称 + "已退出");
                    }
                    break;
                case 后台创建:
                    公共功能.添加日志("后台创建", 内容);
                    功能函数.唯一后台线程(收款播报.启动微信消息监控程序);
                    break;
                case 微信消息:
                    {
                        var a = 分出账号(ref 内容);
                        if (a != null && a.监控收款)
                            a.处理消息(内容);
                    }
                    break;
                case 增强微信转账:
                    {
                        var 部分 = 内容.Split(new[] { '\n' }, 4);
                        if (部分.Length < 4)
                            throw new FormatException("增强微信转账消息格式错误:" + 内容);
                        var a = 已连接(取账号(部分[0]));
                        if (a.监控收款)
                            收款播报.微信消息处理类.处理微信转账(部分[3], a, 部分[1], 部分[2]);
                    }
                    break;
                default:
                    公共功能.添加日志("微信钩子", "未知数据" + 标识 + ":" + 内容);
                    break;
            }
        }

        /// <summary>钩子报告微信登录：更新（或新建）账号，标为已连接</summary>
        static void 登录(string 内容)
        {
            var 值s = new Dictionary<string, string>();
            foreach (var 行 in 内容.Split('\n'))
            {
                int i = 行.IndexOf('=');
                if (i > 0)
                    值s[行.Substring(0, i).Trim()] = 行.Substring(i + 1).Trim('\r');
            }
            if (!值s.TryGetValue("wxid", out string 账号wxid) || 文本.is空(账号wxid))
                throw new FormatException("微信登录没有wxid:" + 内容);

            var a = 取账号(账号wxid);
            if (值s.TryGetValue("微信号", out string s) && s != "") a.微信号 = s;
            if (值s.TryGetValue("昵称", out s) && s != "") a.昵称 = s;
            if (值s.TryGetValue("手机号", out s) && s != "") a.手机号 = s;
            if (值s.TryGetValue("头像", out s) && s != "") a.头像路径 = s;
            a.进程id = 值s.TryGetValue("进程", out s) && int.TryParse(s, out int 进程) ? 进程 : 0;
            a.钩子窗口 = 值s.TryGetValue("钩子窗口", out s) && long.TryParse(s, out long 句柄) ? (IntPtr)句柄 : IntPtr.Zero;
            数据库.默认.Update(a);
            已连接(a);
            if (ReferenceEquals(a, 默认微信) || ReferenceEquals(a, 用于登录的微信))
                设置身份(a);
            设置状态仅("微信" + a.昵称 + "已连接");
        }

        static 微信账号 已连接(微信账号 a)
        {
            if (!a.已连接微信)
            {
                a.已连接微信 = true;
                a.微信窗口 = new 微信窗口类(a);
            }
            a.激活节奏器.reset();
            最后连接的微信 = a;
            return a;
        }

        /// <summary>
        /// 去掉消息开头的 “账号wxid:” 并返回那个账号（传来消息说明它已连接）；
        /// 没有前缀时是默认微信（未连接时用第一个已连接的）
        /// </summary>
        static 微信账号 分出账号(ref string 消息)
        {
            int 尖括号 = 消息.IndexOf('<');
            int 冒号 = 消息.IndexOf(':');
            if (冒号 >= 6 && 冒号 < 36 && (尖括号 == -1 || 冒号 < 尖括号))
            {
                string 账号wxid = 消息.Substring(0, 冒号);
                消息 = 消息.Substring(冒号 + 1);
                return 已连接(取账号(账号wxid));
            }
            if (默认微信.已连接微信)
                return 默认微信;
            lock (微信账号信息s)
                return 微信账号信息s.Find(x => x.已连接微信);
        }
        #endregion
    }
}
