using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using 收钱快报;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("测试.主程序.主程序最后", "Tests")]

namespace 测试.主程序
{
    /// <summary>
    /// 按 README 的启动方式运行：先开厂商服务器替身，再在本进程的 STA 线程里走 Program.Main，
    /// 等主窗口登录完成。声卡替身把播放的声音写到 声音目录。
    /// </summary>
    public sealed class 程序实例 : IDisposable
    {
        public static readonly string bin = AppDomain.CurrentDomain.BaseDirectory;
        public readonly string 声音目录 = Path.Combine(Path.GetTempPath(), "声卡" + Guid.NewGuid().ToString("N"));
        public readonly Process 厂商服务器;
        /// <summary>
        /// 厂商服务器替身打印的日志行
        /// </summary>
        public readonly System.Collections.Concurrent.ConcurrentQueue<string> 服务器日志 = new System.Collections.Concurrent.ConcurrentQueue<string>();
        readonly Thread 界面线程;

        public 程序实例()
        {
            Directory.CreateDirectory(声音目录);
            Environment.SetEnvironmentVariable("SQKB_AUDIO_OUT", 声音目录);
            厂商服务器 = 启动进程("供应商服务器.exe", "--数据目录 \"" + Path.Combine(声音目录, "服务器") + "\"", 服务器日志.Enqueue);
            等到(() => 端口开着(8733), 30, "厂商服务器替身没有监听 8733");
            // 像已经设置过“自动运行微信”的店：启动时不弹出“是否启用个人微信收款播报?”的询问
            微信支付宝收款语音播报.Properties.Settings.Default.自动运行微信程序 = true;
            // 也看过了微信的引导提示（否则它作为模式窗口挡住主窗口）
            微信支付宝收款语音播报.Properties.Settings.Default.微信引导提示 = false;
            var 原输出 = Console.Out;
            // 走 Program.Main（程序集的入口）：先开启动加载窗口，再 启动.运行
            界面线程 = new Thread(() => typeof(启动).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
            界面线程.SetApartmentState(ApartmentState.STA);
            界面线程.IsBackground = true;
            界面线程.Start();
            等到(() => 主窗口类.Def != null, 60, "没有创建主窗口");
            // 程序把控制台转进它的日志表；测试运行器还要用控制台
            Console.SetOut(原输出);
            等到(() => 主窗口类.Def.IsHandleCreated && 主窗口类.a语音 != null && 在线服务.已登陆, 60, "主窗口没有登录");
        }

        public static Process 启动进程(string 程序, string 参数, Action<string> 输出 = null)
        {
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(bin, 程序) + "\" " + 参数)
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = bin };
            var p = Process.Start(psi);
            p.OutputDataReceived += (s, e) => { if (e.Data != null) 输出?.Invoke(e.Data); };
            p.ErrorDataReceived += (s, e) => { };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }
        /// <summary>
        /// 运行一个替身程序（如 微信钩子.exe）到结束，返回退出码
        /// </summary>
        public static int 运行(string 程序, string 参数)
        {
            using (var p = 启动进程(程序, 参数))
            {
                Assert.True(p.WaitForExit(30000), 程序 + " 没有结束");
                return p.ExitCode;
            }
        }
        static bool 端口开着(int 端口)
        {
            try { using (new TcpClient("127.0.0.1", 端口)) return true; }
            catch (SocketException) { return false; }
        }
        /// <summary>
        /// 等到条件成立；等了一秒以上时每隔两秒挪一下鼠标（见 挪鼠标）
        /// </summary>
        public static void 等到(Func<bool> 条件, int 秒, string 说明)
        {
            var 到 = DateTime.Now.AddSeconds(秒);
            for (int 次 = 1; !条件(); 次++)
            {
                if (DateTime.Now > 到) throw new TimeoutException(说明);
                Thread.Sleep(100);
                if (次 % 20 == 10)
                    挪鼠标();
            }
        }
        static int 鼠标位置;
        /// <summary>
        /// 界面线程在等 X 事件、没被投递唤醒时（Mono 只让一个线程等它的唤醒套接字），挪一下鼠标给它一个 X 事件：
        /// 用户那里总有鼠标移动等事件
        /// </summary>
        static void 挪鼠标() => 启动参数测试.xdotool("mousemove " + (++鼠标位置 % 2 * 10 + 5) + " 5");
        /// <summary>
        /// 在界面线程上执行并取结果；界面线程一分钟不处理时失败（不让整轮测试挂住）
        /// </summary>
        public static T 界面<T>(Func<T> f)
        {
            var 主 = 主窗口类.Def;
            if (!主.InvokeRequired)
                return f();
            var r = 主.BeginInvoke(f);
            for (int 秒 = 1; !r.AsyncWaitHandle.WaitOne(1000); 秒++)
            {
                if (秒 == 60)
                    throw new TimeoutException("界面线程一分钟没有处理");
                挪鼠标();
            }
            return (T)主.EndInvoke(r);
        }

        public string[] 声音文件() => Directory.GetFiles(声音目录, "*.wav").OrderBy(f => f).ToArray();

        public void Dispose()
        {
            try { 厂商服务器.Kill(); } catch { }
        }
    }

    [CollectionDefinition("主程序", DisableParallelization = true)]
    public class 主程序集合 : ICollectionFixture<程序实例> { }

    /// <summary>
    /// 主程序集合最后运行：它在本进程里启动的程序一直运行到测试结束，
    /// 数据库测试换掉 数据库.默认 的工作文件夹，不能在程序运行时做
    /// </summary>
    public class 主程序最后 : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> 集合s) => 集合s.OrderBy(c => c.DisplayName == "主程序" ? 1 : 0);
    }
}
