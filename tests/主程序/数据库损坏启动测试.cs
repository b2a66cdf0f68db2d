using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace 测试.主程序
{
    /// <summary>
    /// 工作库文件坏了时启动（启动.打开数据库 → 询问是否删除数据库；不删就到 Program.Main 的致命错误窗口）：
    /// 在子进程里按 README 启动 收钱快报.exe，HOME 和窗口登记目录都是自己的（不碰本进程里运行的程序），
    /// 对话框用 xdotool 在 Xvfb 里点
    /// </summary>
    [Collection("主程序")]
    public sealed class 数据库损坏启动测试 : IDisposable
    {
        readonly string 目录 = Path.Combine(Path.GetTempPath(), "坏库启动" + Guid.NewGuid().ToString("N"));
        string 工作文件夹 => Path.Combine(目录, "工作");
        string 工作库 => Path.Combine(工作文件夹, "数据库", "数据库.sqlite");
        string 窗口登记目录 => Path.Combine(目录, "win32stub");
        readonly byte[] 坏内容 = new byte[8192];
        readonly List<Process> 进程们 = new List<Process>();
        readonly HashSet<string> 原有OK按钮;

        public 数据库损坏启动测试(程序实例 f)
        {
            var home = Path.Combine(目录, "home");
            // Mono 的注册表文件：HKCU\Software\RALVANEX 的 工作文件夹
            var 注册表 = Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "ralvanex");
            Directory.CreateDirectory(注册表);
            File.WriteAllText(Path.Combine(注册表, "values.xml"),
                "<values>\n<value name=\"工作文件夹\"\ntype=\"string\">" + 工作文件夹 + "</value>\n</values>\n", new UTF8Encoding(false));
            Directory.CreateDirectory(Path.GetDirectoryName(工作库));
            Directory.CreateDirectory(窗口登记目录);
            new Random().NextBytes(坏内容);
            File.WriteAllBytes(工作库, 坏内容);
            原有OK按钮 = new HashSet<string>(可见窗口("^OK$"));
            // 重启后的程序会登录：让它连一个没有服务器的端口，免得用同一个（空的）账号把本进程里的程序挤出
            启动参数测试.写服务器地址设置(home, 启动参数测试.空闲端口());

            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(程序实例.bin, "收钱快报.exe") + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = 程序实例.bin };
            psi.EnvironmentVariables["HOME"] = home;
            psi.EnvironmentVariables["WIN32STUB_DIR"] = 窗口登记目录;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            var p = Process.Start(psi);
            p.OutputDataReceived += (s, e) => { };
            p.ErrorDataReceived += (s, e) => { };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            进程们.Add(p);
        }

        static string xdotool(string 参数) => 启动参数测试.xdotool(参数);
        /// <summary>
        /// 名称符合正则的可见窗口（Mono 的每个控件都是一个 X 窗口，名称是它的文字）。
        /// xdotool 只认得出 ASCII 的名称
        /// </summary>
        static string[] 可见窗口(string 名称) =>
            xdotool("search --onlyvisible --name \"" + 名称 + "\"").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        /// <summary>
        /// 点名为 名称 的按钮窗口，直到它不见了（窗口刚出现时点击可能还没有被处理）
        /// </summary>
        static void 点击(string 窗口, string 名称) => 程序实例.等到(() =>
        {
            xdotool("mousemove --window " + 窗口 + " 5 5 click 1");
            Thread.Sleep(300);
            return !可见窗口("^" + 名称 + "$").Contains(窗口);
        }, 10, "点了 " + 名称 + " 没有反应");

        /// <summary>
        /// 子进程弹出的 OK 按钮（测试开始前就在屏幕上的不算）
        /// </summary>
        string 新的OK按钮() => 可见窗口("^OK$").FirstOrDefault(x => !原有OK按钮.Contains(x));

        /// <summary>
        /// 等启动时的询问框“初始化数据库失败是否删除数据库?”（标题是 SQLite 的错误），点 按钮
        /// </summary>
        void 回答删除数据库询问(string 按钮)
        {
            程序实例.等到(() => 可见窗口("^file is not a database$").Length > 0, 60, "没有弹出初始化数据库失败的询问");
            string 按钮窗口 = null;
            程序实例.等到(() => (按钮窗口 = 按钮 == "OK" ? 新的OK按钮() : 可见窗口("^" + 按钮 + "$").FirstOrDefault()) != null, 10, "询问框上没有 " + 按钮);
            点击(按钮窗口, 按钮);
            原有OK按钮.Add(按钮窗口);
        }

        [Fact]
        public void 选删除后坏库留作备份并重启开出新库()
        {
            回答删除数据库询问("OK");
            // 提示“数据库已部分,可以到软件设置>文件数据,找回”，确定后程序重启自己
            string 提示OK = null;
            程序实例.等到(() => File.Exists(Path.Combine(工作文件夹, "数据库", "数据库_备份.sqlite")) && (提示OK = 新的OK按钮()) != null, 30, "没有备份坏库并提示");
            Assert.False(File.Exists(工作库) && File.ReadAllBytes(工作库).SequenceEqual(坏内容), "坏库没有删掉");
            点击(提示OK, "OK");
            Assert.True(进程们[0].WaitForExit(30000), "重启时原来的进程没有退出");

            // 重启的进程登记了自己的隐藏窗口（句柄 = 进程号 << 12 | 序号），新的工作库是 SQLite 库
            int 新进程号 = 0;
            程序实例.等到(() => (新进程号 = 重启的进程号()) != 0, 60, "程序没有重启");
            进程们.Add(Process.GetProcessById(新进程号));
            程序实例.等到(() => File.Exists(工作库) && new FileInfo(工作库).Length > 0, 30, "重启后没有建立新的工作库");
            Assert.Equal("SQLite format 3\0", Encoding.ASCII.GetString(File.ReadAllBytes(工作库), 0, 16));
            Assert.Equal(坏内容, File.ReadAllBytes(Path.Combine(工作文件夹, "数据库", "数据库_备份.sqlite")));
        }

        int 重启的进程号()
        {
            foreach (var 文件 in Directory.GetFiles(窗口登记目录, "*.win"))
            {
                var 进程号 = (int)(Convert.ToInt64(Path.GetFileNameWithoutExtension(文件), 16) >> 12);
                if (进程号 == 进程们[0].Id) continue;
                try { if (!Process.GetProcessById(进程号).HasExited) return 进程号; }
                catch (ArgumentException) { }
            }
            return 0;
        }

        [Fact]
        public void 不删除时显示致命错误并记进闪退日志()
        {
            回答删除数据库询问("Cancel");
            // Program.Main 把启动的异常显示在致命错误窗口里（结论是异常类型和消息），并记进工作文件夹的闪退捕获日志
            程序实例.等到(() => 可见窗口("SQLiteException").Length > 0, 30, "没有显示致命错误窗口");
            var 日志 = Path.Combine(工作文件夹, "日志", "闪退捕获.log");
            程序实例.等到(() => File.Exists(日志), 10, "没有写闪退捕获日志");
            Assert.Contains(File.ReadAllLines(日志), 行 => 行.Contains("\t启动\tSQLite.SQLiteException") && 行.EndsWith("\t闪退"));
            Assert.Equal(坏内容, File.ReadAllBytes(工作库));
        }

        public void Dispose()
        {
            foreach (var p in 进程们)
            {
                try { if (!p.HasExited) { p.Kill(); p.WaitForExit(10000); } } catch (Exception) { }
                p.Dispose();
            }
            try { Directory.Delete(目录, true); } catch (Exception) { }
        }
    }
}
