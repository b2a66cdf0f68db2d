using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace 测试.主程序
{
    /// <summary>
    /// 启动参数：收钱快报.exe un（卸载模式）与管理员助手的 安装千牛。
    /// 都在子进程里跑，HOME、窗口登记目录、厂商服务器替身都是自己的：不碰本进程里运行的程序，
    /// 也不在它的服务器上用同一个账号登录（那会把它挤出）
    /// </summary>
    public sealed class 启动参数测试 : IDisposable
    {
        readonly string 目录 = Path.Combine(Path.GetTempPath(), "启动参数" + Guid.NewGuid().ToString("N"));
        string home => Path.Combine(目录, "home");
        string 工作文件夹 => Path.Combine(目录, "工作");
        string 注册表文件 => Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "ralvanex", "values.xml");
        readonly List<Process> 进程们 = new List<Process>();
        readonly ConcurrentQueue<string> 服务器日志 = new ConcurrentQueue<string>();
        Process 厂商服务器;
        readonly ConcurrentQueue<string> 程序输出 = new ConcurrentQueue<string>();

        public 启动参数测试()
        {
            Directory.CreateDirectory(home);
        }

        /// <summary>
        /// 运行 xdotool（在 Xvfb 里找窗口、点按钮），返回它的输出
        /// </summary>
        internal static string xdotool(string 参数)
        {
            var psi = new ProcessStartInfo("xdotool", 参数) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var p = Process.Start(psi))
            {
                p.ErrorDataReceived += (s, e) => { };
                p.BeginErrorReadLine();
                var 输出 = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return 输出;
            }
        }
        internal static string[] 可见窗口() =>
            xdotool("search --onlyvisible --name .").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        /// <summary>
        /// 名称是 名称 的可见窗口（Mono 的每个控件都是一个 X 窗口，名称是它的文字；xdotool 按中文名称搜不到，逐个取名称比较）
        /// </summary>
        internal static string[] 叫做(string 名称, ICollection<string> 除去) =>
            可见窗口().Where(w => !除去.Contains(w) && xdotool("getwindowname " + w).TrimEnd('\n') == 名称).ToArray();

        internal static void 点(string 窗口) => xdotool("mousemove --window " + 窗口 + " 5 5 click 1");

        internal static int 空闲端口()
        {
            while (true)
            {
                var l = new TcpListener(IPAddress.Loopback, 0);
                l.Start();
                var 端口 = ((IPEndPoint)l.LocalEndpoint).Port;
                l.Stop();
                if (端口 < 65000 && 空闲(端口 + 1) && 空闲(端口 + 2)) return 端口;
            }
        }
        static bool 空闲(int 端口)
        {
            try { using (new TcpClient("127.0.0.1", 端口)) return false; }
            catch (SocketException) { return true; }
        }

        /// <summary>
        /// 在子进程里运行 bin 里的 程序，HOME 和窗口登记目录是自己的；先在新网络命名空间里 不为 null 时，
        /// 程序在一个只有 lo 的新网络命名空间（断网）里运行，先在那里执行这段 shell
        /// </summary>
        Process 运行(string 程序, string 参数, bool 读错误输出 = false, string 先在新网络命名空间里 = null)
        {
            var 当前目录 = Path.Combine(目录, "当前目录");
            Directory.CreateDirectory(当前目录);
            Directory.CreateDirectory(Path.Combine(目录, "win32stub"));
            var 命令 = "\"" + Path.Combine(程序实例.bin, 程序) + "\" " + 参数;
            var psi = new ProcessStartInfo(先在新网络命名空间里 == null ? "mono" : "unshare",
                先在新网络命名空间里 == null ? 命令 : "-n bash -c 'ip link set lo up; " + 先在新网络命名空间里 + "; exec mono " + 命令 + "'")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = 当前目录 };
            psi.EnvironmentVariables["HOME"] = home;
            psi.EnvironmentVariables["WIN32STUB_DIR"] = Path.Combine(目录, "win32stub");
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["MONO_CONFIG"] = Path.Combine(程序实例.bin, "mono-config");
            var p = Process.Start(psi);
            进程们.Add(p);
            p.OutputDataReceived += (s, e) => { if (e.Data != null) 程序输出.Enqueue(e.Data); };
            p.BeginOutputReadLine();
            if (!读错误输出)
            {
                p.ErrorDataReceived += (s, e) => { };
                p.BeginErrorReadLine();
            }
            return p;
        }

        /// <summary>
        /// 自己的厂商服务器替身（另找端口），并写子进程的 user.config 让程序连它
        /// </summary>
        string 开自己的厂商服务器(params string[] 其它设置)
        {
            var 端口 = 空闲端口();
            进程们.Add(厂商服务器 = 程序实例.启动进程("供应商服务器.exe", "--端口 " + 端口 + " --数据目录 \"" + Path.Combine(目录, "服务器") + "\"", 服务器日志.Enqueue));
            程序实例.等到(() => !空闲(端口), 30, "厂商服务器替身没有监听 " + 端口);

            return 写服务器地址设置(home, 端口, 其它设置);
        }

        /// <summary>
        /// 写子进程（HOME 是 home）的 user.config，让程序连 127.0.0.1:端口 的厂商服务器，其它设置 是成对的名称和值。
        /// Mono 的设置提供程序把 user.config 放在 本地应用数据/入口类的命名空间/程序名_Url_代码库地址的SHA1/ 下
        /// </summary>
        internal static string 写服务器地址设置(string home, int 端口, params string[] 其它设置)
        {
            var 程序集 = typeof(收钱快报.主窗口类).Assembly;
            string 哈希;
            using (var sha = SHA1.Create())
                哈希 = string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(程序集.EscapedCodeBase)).Select(b => b.ToString("x2")));
            var 设置文件 = Path.Combine(home, ".local", "share", 程序集.EntryPoint.DeclaringType.Namespace.Split('.')[0],
                Path.GetFileName(程序集.Location) + "_Url_" + 哈希, "user.config");
            Directory.CreateDirectory(Path.GetDirectoryName(设置文件));
            const string 节 = "微信支付宝收款语音播报.Properties.Settings";
            File.WriteAllText(设置文件,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <configSections>\n" +
                "    <sectionGroup name=\"userSettings\" type=\"System.Configuration.UserSettingsGroup, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">\n" +
                "      <section name=\"" + 节 + "\" type=\"System.Configuration.ClientSettingsSection, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\" allowExeDefinition=\"MachineToLocalUser\" requirePermission=\"false\" />\n" +
                "    </sectionGroup>\n  </configSections>\n  <userSettings>\n    <" + 节 + ">\n" +
                "      <setting name=\"服务器地址\" serializeAs=\"String\">\n        <value>127.0.0.1:" + 端口 + "</value>\n      </setting>\n" +
                string.Concat(Enumerable.Range(0, 其它设置.Length / 2).Select(i => "      <setting name=\"" + 其它设置[2 * i] + "\" serializeAs=\"String\">\n        <value>" + 其它设置[2 * i + 1] + "</value>\n      </setting>\n")) +
                "    </" + 节 + ">\n  </userSettings>\n</configuration>\n", new UTF8Encoding(false));
            return 设置文件;
        }

        [Fact]
        public void 卸载模式登录后弹出卸载窗口勾选删除数据后卸载()
        {
            // HKCU\Software\RALVANEX 的 工作文件夹（Mono 的注册表文件）
            Directory.CreateDirectory(Path.GetDirectoryName(注册表文件));
            File.WriteAllText(注册表文件, "<values>\n<value name=\"工作文件夹\"\ntype=\"string\">" + 工作文件夹 + "</value>\n</values>\n", new UTF8Encoding(false));
            var 设置文件 = 开自己的厂商服务器();
            var 原有窗口 = new HashSet<string>(可见窗口());

            var 卸载记录 = Path.Combine(程序实例.bin, "unins000.log");
            File.Delete(卸载记录);
            // 桌面有系统托盘（trayer）时托盘图标才真的放上去：退出前不收起它，Mono 结束时的终结器会让进程崩溃
            进程们.Add(Process.Start(new ProcessStartInfo("trayer", "--edge bottom") { UseShellExecute = false }));
            var 程序 = 运行("收钱快报.exe", "un");
            程序实例.等到(() => 服务器日志.Any(行 => 行.Contains(" 登录 ")), 90, "程序没有在自己的厂商服务器上登录");
            string 卸载窗口 = null;
            程序实例.等到(() => (卸载窗口 = 叫做("卸载收钱快报", 原有窗口).FirstOrDefault()) != null, 60, "登录后没有弹出卸载窗口");
            Assert.True(Directory.Exists(Path.Combine(工作文件夹, "数据库")));

            // 勾选“同时删除软件设置和收款记录等数据”，点“卸载”
            Thread.Sleep(1000);
            点(叫做("同时删除软件设置和收款记录等数据", 原有窗口).Single());
            Thread.Sleep(500);
            // 主窗口上也有“卸载”按钮；卸载窗口的建得晚，窗口号大
            var 卸载按钮 = 叫做("卸载", 原有窗口).OrderBy(long.Parse).Last();
            程序实例.等到(() =>
            {
                点(卸载按钮);
                Thread.Sleep(300);
                return !可见窗口().Contains(卸载窗口);
            }, 10, "点了卸载，卸载窗口没有关");

            // 告诉服务器卸载了，删除设置文件、工作文件夹里的数据和记着工作文件夹的注册表项
            程序实例.等到(() => 服务器日志.Any(行 => Regex.IsMatch(行, @"^\d\d:\d\d:\d\d 卸载 ")), 10, "没有告诉服务器卸载");
            程序实例.等到(() => !Directory.Exists(Path.Combine(工作文件夹, "数据库")), 10, "工作文件夹里的数据库没有删除");
            Assert.False(File.ReadAllText(注册表文件).Contains("工作文件夹"), "注册表里还记着工作文件夹");
            Assert.False(File.Exists(设置文件), "设置文件没有删除");
            // 启动安装程序留下的卸载程序，然后退出
            Assert.True(程序.WaitForExit(10000), "卸载后程序没有在几秒内退出");
            Assert.Equal(0, 程序.ExitCode);
            Assert.Contains("卸载程序运行", File.ReadAllText(卸载记录));
        }

        string 登录行(int 从) => 服务器日志.Skip(从).FirstOrDefault(行 => 行.Contains(" 登录 "));

        /// <summary>
        /// 启动子进程里的程序，等它在自己的厂商服务器上登录，返回它和登录那一行
        /// </summary>
        Process 启动并登录(out string 登录)
        {
            int 已有 = 服务器日志.Count;
            var p = 运行("收钱快报.exe", "");
            string 行 = null;
            程序实例.等到(() => (行 = 登录行(已有)) != null, 90, "程序没有在自己的厂商服务器上登录");
            登录 = 行;
            return p;
        }

        int 账号行数(string 条件 = "1")
        {
            // 程序还没建表时算 -1
            try
            {
                using (var 库 = new SQLite.SQLiteConnection(Path.Combine(工作文件夹, "数据库", "数据库.sqlite")))
                    return 库.ExecuteScalar<int>("select count(*) from 微信账号 where " + 条件);
            }
            catch (SQLite.SQLiteException) { return -1; }
        }

        [Fact]
        public void 重启不添加账号_微信登录后用它登录_被挤出后告诉用户并退出()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(注册表文件));
            File.WriteAllText(注册表文件, "<values>\n<value name=\"工作文件夹\"\ntype=\"string\">" + 工作文件夹 + "</value>\n</values>\n", new UTF8Encoding(false));
            // 像看过启动询问和微信引导提示的店（它们是模式窗口，挤出的提示会叠在它们上面）
            开自己的厂商服务器("自动运行微信程序", "True", "微信引导提示", "False");
            string 登录;
            // 没有微信登录过：软件账号是一个空账号，存一行；再启动不再添加
            var 程序 = 启动并登录(out 登录);
            程序实例.等到(() => 账号行数() == 1, 30, "没有存下软件账号");
            结束(程序.Id);
            程序 = 启动并登录(out 登录);
            Thread.Sleep(12000);
            Assert.Equal(1, 账号行数());
            // 主窗口显示后加载窗口的线程已经结束（Mono 收到 SIGQUIT 时把所有线程打印到标准输出；
            // 输出有缓冲，不一定马上送到：没看到就再要一次，后一次把前一次的推出来）
            程序实例.等到(() =>
            {
                if (程序输出.Any(行 => 行.Contains("\"Finalizer\""))) return true;
                Process.Start("kill", "-QUIT " + 程序.Id).WaitForExit();
                Thread.Sleep(2000);
                return false;
            }, 30, "没有打印线程");
            Assert.DoesNotContain(程序输出, 行 => 行.StartsWith("\"启动加载窗口\""));
            // 微信登录后，下次启动用这个微信的 wxid 登录
            Assert.True(运行("微信钩子.exe", "登录 wxid_restart01 restart01 重启小店").WaitForExit(30000));
            程序实例.等到(() => 账号行数("wxid = 'wxid_restart01'") == 1, 30, "没有记下登录的微信");
            结束(程序.Id);
            程序 = 启动并登录(out 登录);
            Assert.Contains("登录 wxid_restart01 ", 登录);
            // 登录后的窗口初始化做完：标题换成带微信号的分享地址
            程序实例.等到(() => 可见窗口().Any(w => xdotool("getwindowname " + w).StartsWith("收钱快报:http://restart01.")), 60, "登录后标题没有换成分享地址");

            // 服务器要它退出：告诉用户理由和被挤出，然后退出，不再重新登录
            var 原有窗口 = new HashSet<string>(可见窗口());
            int 已有 = 服务器日志.Count;
            厂商服务器.StandardInput.WriteLine("踢出 wxid_restart01 别处登录");
            foreach (var 提示 in new[] { "别处登录", "账号被强制挤出" })
            {
                string 确认 = null;
                程序实例.等到(() => 叫做(提示, 原有窗口).Any() && (确认 = 叫做("确认(&O)", 原有窗口).OrderBy(long.Parse).LastOrDefault()) != null, 30, "没有提示" + 提示);
                程序实例.等到(() =>
                {
                    // 本进程里运行的程序的窗口也在这个显示上，可能盖在提示上面：先把提示升到最上面
                    foreach (var 窗口 in 叫做(提示, 原有窗口)) xdotool("windowraise " + 窗口);
                    点(确认);
                    Thread.Sleep(500);
                    return !叫做(提示, 原有窗口).Any();
                }, 20, 提示 + " 的提示没有关");
            }
            Assert.True(程序.WaitForExit(20000), "被挤出后程序没有退出");
            Assert.Null(登录行(已有));
        }

        [Fact]
        public void 开着自动收银启动_监控线程找窗口时程序不退出()
        {
            // 设置里开着自动收银：启动时开监控线程，它要桌面窗口、逐个看子窗口（替身库答登记的窗口）；免费版随后把勾选退回
            开自己的厂商服务器("启用自动收银操作", "True");
            var 程序 = 启动并登录(out _);
            Assert.False(程序.WaitForExit(15000), "开着自动收银启动后程序退出了");
        }

        [Fact]
        public void 上次启动失败时删除设置文件()
        {
            // 注册表的 状态 还是 启动失败（上次启动没有走完）：这次启动先删除设置
            Directory.CreateDirectory(Path.GetDirectoryName(注册表文件));
            File.WriteAllText(注册表文件, "<values>\n<value name=\"工作文件夹\"\ntype=\"string\">" + 工作文件夹 + "</value>\n<value name=\"状态\"\ntype=\"string\">启动失败</value>\n</values>\n", new UTF8Encoding(false));
            var 设置文件 = 写服务器地址设置(home, 空闲端口());
            运行("收钱快报.exe", "");
            程序实例.等到(() => !File.Exists(设置文件), 60, "设置文件没有删除");
        }

        [Fact]
        public void 断网时说没有网络_网络回来后说已连接网络()
        {
            // 开着断网通知的程序和它的厂商服务器替身在只有 lo 的网络命名空间里：本机没有别的网络，就是断网
            写服务器地址设置(home, 8733, "断网通知", "True");
            var 原有窗口 = new HashSet<string>(可见窗口());
            var 服务器日志文件 = Path.Combine(目录, "服务器.log");
            var p = 运行("收钱快报.exe", "", false, "mono \"" + Path.Combine(程序实例.bin, "供应商服务器.exe") + "\" --数据目录 \"" + Path.Combine(目录, "服务器")
                + "\" > \"" + 服务器日志文件 + "\" 2>&1 & for i in $(seq 150); do (exec 3<>/dev/tcp/127.0.0.1/8733) 2>/dev/null && break; sleep 0.2; done");
            Func<string, bool> 说了 = 话 => File.Exists(服务器日志文件) && File.ReadAllLines(服务器日志文件).Any(行 => 行.EndsWith("语音合成 " + 话));
            // 断网时一遍遍说“没有网络”，主窗口上显示“关闭断网通知”
            程序实例.等到(() => 叫做("关闭断网通知", 原有窗口).Any(), 90, "断网时没有提醒（没有显示“关闭断网通知”）");
            Assert.True(说了("没有网络"));
            Assert.False(说了("已连接网络"));

            // 网络回来：命名空间里有了一块启用的网卡和默认路由（不往外发任何东西）
            var 接网 = Process.Start(new ProcessStartInfo("nsenter", "-t " + p.Id + " -n sh -c \"ip link add v0 type veth peer name v1 && ip link set v0 up && ip link set v1 up"
                + " && ip addr add 10.99.0.1/24 dev v0 && ip route add default dev v0\"") { UseShellExecute = false });
            Assert.True(接网.WaitForExit(10000) && 接网.ExitCode == 0, "没能在命名空间里接上网");
            程序实例.等到(() => 说了("已连接网络") && !叫做("关闭断网通知", 原有窗口).Any(), 60, "网络回来后没有说“已连接网络”并停下提醒");
        }

        [Fact]
        public void 管理员助手安装千牛走到打开千牛安装程序()
        {
            // 它要驱动的千牛安装程序（程序旁边的 千牛安装程序.exe）这里没有：打开它时失败，助手带着这个错误退出
            Assert.False(File.Exists(Path.Combine(程序实例.bin, "千牛安装程序.exe")));
            var p = 运行("收钱快报需要管理员权限.exe", "安装千牛", true);
            var 错误输出 = p.StandardError.ReadToEnd();
            Assert.True(p.WaitForExit(60000), "管理员助手没有退出");
            Assert.NotEqual(0, p.ExitCode);
            Assert.Contains("Win32Exception", 错误输出);
            Assert.Matches(@"at 收钱快报\.功能函数\.打开千牛安装程序 \(\)[^\n]*\n\s*at 安装程序\.安装千牛 \(\)", 错误输出);
        }

        [Fact]
        public void 窗口监视器在替身上登记和撤销前景窗口钩子()
        {
            // 管理员助手的 窗口监视器（安装千牛 时监视安装程序弹出的窗口）：user32 的 SetWinEventHook/UnhookWinEvent 经 dllmap 到替身库
            var 窗口监视器 = Assembly.LoadFrom(Path.Combine(程序实例.bin, "收钱快报需要管理员权限.exe")).GetType("窗口监视器", true);
            窗口监视器.GetMethod("监视窗口出现").Invoke(null, new object[] { new Action<IntPtr>(h => { }) });
            Assert.NotEqual(IntPtr.Zero, (IntPtr)窗口监视器.GetField("_winEventHook", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
            窗口监视器.GetMethod("停止监视窗口出现").Invoke(null, null);
        }

        /// <summary>
        /// 进程 的子进程（按 /proc/*/stat 的父进程号）
        /// </summary>
        static IEnumerable<int> 子进程(int 进程号)
        {
            foreach (var d in Directory.GetDirectories("/proc"))
            {
                int id;
                string stat;
                if (!int.TryParse(Path.GetFileName(d), out id)) continue;
                try { stat = File.ReadAllText(Path.Combine(d, "stat")); }
                catch (Exception) { continue; }
                var 字段 = stat.Substring(stat.LastIndexOf(')') + 2).Split(' ');
                if (字段.Length > 1 && 字段[1] == 进程号.ToString()) yield return id;
            }
        }
        static void 结束(int 进程号)
        {
            foreach (var 子 in 子进程(进程号).ToList()) 结束(子);
            try { using (var p = Process.GetProcessById(进程号)) { p.Kill(); p.WaitForExit(10000); } }
            catch (Exception) { }
        }

        public void Dispose()
        {
            foreach (var p in 进程们)
            {
                try { if (!p.HasExited) 结束(p.Id); } catch (Exception) { }
                p.Dispose();
            }
            try { Directory.Delete(目录, true); } catch (Exception) { }
        }
    }
}
