using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using SQLite;
using 收钱快报;
using Xunit;

namespace 测试.主程序
{
    /// <summary>
    /// 工作库坏了时启动（启动.打开数据库 → 把故障交给数据库恢复窗口，本次启动退出）：
    /// 在子进程里按 README 启动 收钱快报.exe，HOME 和窗口登记目录都是自己的（不碰本进程里运行的程序）；
    /// 恢复窗口是它另开的进程，按钮和对话框用 xdotool 在 Xvfb 里点。每个按钮做完后重新打开收钱快报，
    /// 收钱快报打开后告诉恢复窗口，窗口就关掉
    /// </summary>
    [Collection("主程序")]
    public sealed class 数据库损坏启动测试 : IDisposable
    {
        // 路径只用 ASCII：xdotool 往 Mono 的文件对话框里打不出中文
        readonly string 目录 = Path.Combine(Path.GetTempPath(), "sqkb-bad-db-" + Guid.NewGuid().ToString("N"));
        string home => Path.Combine(目录, "home");
        string 工作文件夹 => Path.Combine(目录, "work");
        string 工作库 => Path.Combine(工作文件夹, "数据库", "数据库.sqlite");
        string 窗口登记目录 => Path.Combine(目录, "win32stub");
        const double 标记金额 = 12.34;
        readonly byte[] 坏内容 = new byte[8192];
        readonly HashSet<string> 原有窗口;

        public 数据库损坏启动测试(程序实例 f)
        {
            // Mono 的注册表文件：HKCU\Software\RALVANEX 的 工作文件夹
            var 注册表 = Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "ralvanex");
            Directory.CreateDirectory(注册表);
            File.WriteAllText(Path.Combine(注册表, "values.xml"),
                "<values>\n<value name=\"工作文件夹\"\ntype=\"string\">" + 工作文件夹 + "</value>\n</values>\n", new UTF8Encoding(false));
            Directory.CreateDirectory(Path.GetDirectoryName(工作库));
            Directory.CreateDirectory(窗口登记目录);
            new Random().NextBytes(坏内容);
            原有窗口 = new HashSet<string>(启动参数测试.可见窗口());
            // 重新打开的程序会登录：让它连一个没有服务器的端口，免得用同一个（空的）账号把本进程里的程序挤出
            启动参数测试.写服务器地址设置(home, 启动参数测试.空闲端口());
        }

        /// <summary>
        /// 工作库写成 内容 后启动收钱快报，等恢复窗口显示出 故障
        /// </summary>
        void 坏库启动(byte[] 内容, string 故障)
        {
            File.WriteAllBytes(工作库, 内容);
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
            程序实例.等到(() => 新窗口(故障) != null, 90, "恢复窗口没有显示启动故障 " + 故障);
        }

        string 新窗口(string 名称) => 启动参数测试.叫做(名称, 原有窗口).FirstOrDefault();

        /// <summary>
        /// 点名为 名称 的按钮，直到 条件 成立（窗口刚显示时点击可能还没有被处理；按钮在操作中是禁用的，多点不会重做）
        /// </summary>
        void 点到(string 名称, Func<bool> 条件, int 秒 = 10) => 程序实例.等到(() =>
        {
            启动参数测试.点(新窗口(名称));
            try { 程序实例.等到(条件, 3, ""); return true; }
            catch (TimeoutException) { return false; }
        }, 秒, "点了 " + 名称 + " 没有反应");

        /// <summary>
        /// 本测试启动的进程：环境里的 WIN32STUB_DIR 是本测试的窗口登记目录（收钱快报、恢复窗口、它重新打开的收钱快报）
        /// </summary>
        int[] 本测试的进程(string 参数 = "") => Directory.GetDirectories("/proc").Where(d => int.TryParse(Path.GetFileName(d), out _))
            .Where(d => { try { return File.ReadAllText(Path.Combine(d, "environ")).Split('\0').Contains("WIN32STUB_DIR=" + 窗口登记目录) && File.ReadAllText(Path.Combine(d, "cmdline")).Contains(参数); } catch (Exception) { return false; } })
            .Select(d => int.Parse(Path.GetFileName(d))).ToArray();
        int[] 恢复窗口进程() => 本测试的进程("--database-startup-recovery");

        /// <summary>
        /// 收钱快报在操作后的工作库上打开，告诉了恢复窗口，窗口关掉
        /// </summary>
        void 等到收钱快报打开恢复窗口关掉()
        {
            程序实例.等到(() => Directory.GetFiles(窗口登记目录, "*.win").Any(), 90, "收钱快报没有重新打开");
            程序实例.等到(() => 恢复窗口进程().Length == 0, 90, "收钱快报打开后恢复窗口没有关掉");
        }

        int 交接次数() => File.ReadAllLines(Path.Combine(工作文件夹, "日志", "闪退捕获.log")).Count(行 => 行.Contains("\t数据库启动故障\t已交接恢复窗口"));

        /// <summary>
        /// 一个收钱快报的库，收款记录里有一笔 标记金额；没有 数据库信息 表时启动要建它（再从版本 0 升级）
        /// </summary>
        string 新建库(string 名称, bool 有数据库信息)
        {
            var 文件 = Path.Combine(目录, 名称);
            using (var 库 = new SQLiteConnection(文件))
            {
                if (有数据库信息)
                {
                    库.CreateTable<收钱快报数据库.数据库信息>();
                    库.Insert(new 收钱快报数据库.数据库信息 { 版本 = 收钱快报数据库.数据库版本号 });
                }
                库.CreateTable<收款记录类>();
                库.Execute("insert into 收款记录类(创建时间, 类型, 金额, 状态) values ('2026-01-02 10:00:00', '微信', ?, '完成')", 标记金额);
                // 留下一页空闲页（备份后修复的测试把它写坏）
                库.Execute("create table 占位(内容)");
                库.Execute("insert into 占位 values (zeroblob(3000))");
                库.Execute("drop table 占位");
            }
            return 文件;
        }

        int 标记笔数() { using (var 库 = new SQLiteConnection(工作库, SQLiteOpenFlags.ReadOnly)) return 库.ExecuteScalar<int>("select count(*) from 收款记录类 where 金额 = ?", 标记金额); }

        byte[] 自动修复里的库() => File.ReadAllBytes(Directory.GetFiles(Path.Combine(工作文件夹, "数据库", "自动修复"), "数据库.sqlite", SearchOption.AllDirectories).Single());

        [Fact]
        public void 重试时重新打开的程序又失败就交给同一个恢复窗口()
        {
            坏库启动(坏内容, "file is not a database");
            Assert.Equal(1, 交接次数());
            点到("重试", () => 交接次数() == 2, 60);
            Assert.Single(恢复窗口进程());
            Assert.Equal(坏内容, File.ReadAllBytes(工作库));
        }

        [Fact]
        public void 从已有备份恢复后在备份上打开()
        {
            var 备份 = 新建库("backup.sqlite", true);
            坏库启动(坏内容, "file is not a database");
            点到("从已有备份恢复", () => 新窗口("Open") != null);
            启动参数测试.xdotool("mousemove --window " + 新窗口("Open") + " 5 5 type --delay 20 \"" + 备份 + "\"");
            启动参数测试.xdotool("key Return");
            // 看过备份的概况后确认使用它
            程序实例.等到(() => 新窗口("Yes") != null, 30, "没有显示备份的概况");
            点到("Yes", () => 新窗口("Yes") == null);
            等到收钱快报打开恢复窗口关掉();
            Assert.Equal(1, 标记笔数());
            Assert.Equal(坏内容, 自动修复里的库());
        }

        [Fact]
        public void 备份后修复把坏库留作备份再修好()
        {
            // 空闲页链的第一页（文件头第 32 字节起记着它）写满 0xFF：启动时建 数据库信息 表要从它分配页而失败，读得出的表和行还在
            var 内容 = File.ReadAllBytes(新建库("repairable.sqlite", false));
            int 页大小 = 内容[16] << 8 | 内容[17], 空闲页 = 内容[32] << 24 | 内容[33] << 16 | 内容[34] << 8 | 内容[35];
            for (var i = 0; i < 页大小; i++) 内容[(空闲页 - 1) * 页大小 + i] = 0xFF;
            坏库启动(内容, "database disk image is malformed");
            点到("备份后修复", () => 新窗口("OK") != null);
            // 目录树里选“Personal”（HOME），它在 OK 按钮左上方
            启动参数测试.xdotool("mousemove --window " + 新窗口("OK") + " -- -60 -205 click 1");
            点到("OK", () => 新窗口("OK") == null);
            等到收钱快报打开恢复窗口关掉();
            Assert.Equal(内容, File.ReadAllBytes(Directory.GetFiles(home, "数据库.sqlite", SearchOption.AllDirectories).Single(f => Path.GetFileName(Path.GetDirectoryName(f)).StartsWith("收钱快报工作库备份_"))));
            Assert.Equal(1, 标记笔数());
        }

        [Fact]
        public void 新建空库后在空库上打开()
        {
            坏库启动(坏内容, "file is not a database");
            点到("新建空库继续", () => 新窗口("Yes") != null);
            点到("Yes", () => 新窗口("Yes") == null);
            等到收钱快报打开恢复窗口关掉();
            Assert.Equal("SQLite format 3\0", Encoding.ASCII.GetString(File.ReadAllBytes(工作库), 0, 16));
            Assert.Equal(坏内容, 自动修复里的库());
        }

        public void Dispose()
        {
            foreach (var 进程号 in 本测试的进程())
                try { using (var p = Process.GetProcessById(进程号)) { p.Kill(); p.WaitForExit(10000); } } catch (Exception) { }
            try { Directory.Delete(目录, true); } catch (Exception) { }
        }
    }
}
