/*
 * Hands a database startup failure from the main program to a separate recovery-window process
 * over a named pipe, and later tells that window the business window has appeared. 显示恢复窗口 first
 * tries an existing window for 200 ms; otherwise it relaunches this executable with the recovery
 * argument, which 处理恢复入口 turns into one mutex-guarded window whose server loop is 监听. Each message
 * is a 4-byte length and then the payload, answered by a one-byte receipt of 1, and both ends
 * check that the peer runs this same executable. The pipe name is a SHA-256 hash of user, session,
 * executable path and database path.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Playpay.ModuleRuntime;

namespace 收钱快报
{
    internal static class 数据库恢复交接
    {
        /// <summary>
        /// Must be the first argument; 显示恢复窗口 builds it, followed by the Base64 path or "-", when
        /// it relaunches the executable.
        /// </summary>
        private const String 恢复参数 = "--database-startup-recovery";
        internal const String 主程序单实例事件 = "skbb1_Event";
        /// <summary>
        /// 独占数据库操作 creates both names together, while 正处理数据库 only checks whether this one exists.
        /// </summary>
        private const String 数据库维护事件 = "SqkbDatabaseStartupMaintenance";
        /// <summary>
        /// Upper bound on a payload, checked before sending and again on receipt.
        /// </summary>
        private const Int32 最大消息字节数 = 32 * 1024;
        /// <summary>
        /// Strict UTF-8 without BOM: invalid bytes throw instead of being replaced, so a corrupt
        /// path argument fails instead of yielding a wrong path.
        /// </summary>
        private static readonly UTF8Encoding UTF8 = new UTF8Encoding(false, true);

        /// <summary>
        /// Lets the server learn which process connected, so it can verify that process and read
        /// its start time.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern Boolean GetNamedPipeClientProcessId(
            Microsoft.Win32.SafeHandles.SafePipeHandle Pipe,
            out UInt32 ClientProcessId);

        /// <summary>
        /// Lets the client learn which process owns the pipe before writing any failure data to it.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern Boolean GetNamedPipeServerProcessId(
            Microsoft.Win32.SafeHandles.SafePipeHandle Pipe,
            out UInt32 ServerProcessId);

        /// <summary>
        /// Returns false only when the arguments are not a recovery request, so the caller
        /// continues normally; every recovery request, well-formed or not, returns true once any
        /// window has closed.
        /// </summary>
        internal static Boolean 处理恢复入口(String[] 参数)
        {
            if (参数 == null || 参数.Length == 0 || 参数[0] != 恢复参数)
            {
                return false;
            }
            try
            {
                // A wrong argument count still counts as handled, and nothing is shown.
                if (参数.Length != 2)
                {
                    return true;
                }
                // "-" stands for an empty database path, matching the encoding in 显示恢复窗口; any
                // other value is the UTF-8 path in Base64.
                var 路径 = 参数[1] == "-"
                    ? String.Empty
                    : Path.GetFullPath(UTF8.GetString(Convert.FromBase64String(参数[1])));
                var 名称 = 管道名称(路径);
                // The mutex uses the pipe name, so at most one recovery window exists per user,
                // session, executable and database path. A second launch returns at once, and the
                // caller's 8-second send then reaches the existing window.
                using (var 窗口锁 = new Mutex(true, "Local\\" + 名称, out var 已创建))
                {
                    if (!已创建)
                    {
                        return true;
                    }
                    try
                    {
                        Application.SetCompatibleTextRenderingDefault(true);
                        Application.EnableVisualStyles();
                        using (var 恢复窗口 = new 数据库恢复窗口(路径, 名称))
                        {
                            Application.Run(恢复窗口);
                        }
                    }
                    finally { 窗口锁.ReleaseMutex(); }
                }
            }
            catch (Exception 异常)
            {
                MessageBox.Show("无法打开数据库恢复窗口。\r\n" + 异常.Message, "收钱快报");
            }
            return true;
        }

        /// <summary>
        /// Tries for 200 ms to give an already open recovery window the failure. Only if that fails
        /// does it start a recovery process and wait up to 8 s for its receipt. Any failure,
        /// including a missing receipt, falls back to a plain message box with the reason and path.
        /// </summary>
        internal static void 显示恢复窗口(String 路径, String 原因, Boolean 可新建)
        {
            try
            {
                var 主库路径 = String.IsNullOrWhiteSpace(路径)
                    ? String.Empty
                    : Path.GetFullPath(路径);
                var 名称 = 管道名称(主库路径);
                // The first byte, "F" or "N", says whether the window may offer an empty database;
                // the reason text follows.
                var 信息 = UTF8.GetBytes((可新建 ? "N" : "F") + 原因);
                var 交接已发送 = 发送(名称, 信息, 200).GetAwaiter().GetResult();
                if (!交接已发送)
                {
                    var 当前程序 = Application.ExecutablePath;
                    var 路径参数 = 主库路径.Length == 0
                        ? "-"
                        : Convert.ToBase64String(UTF8.GetBytes(主库路径));
                    var 启动信息 = new ProcessStartInfo(
                        当前程序, "--database-startup-recovery " + 路径参数) {
                        UseShellExecute = false,
                        WorkingDirectory = Path.GetDirectoryName(当前程序)
                    };
                    // The started process object is disposed right after the send; disposing it
                    // does not stop the recovery window.
                    using (var 进程 = Process.Start(启动信息))
                    {
                        if (!发送(名称, 信息, 8000).GetAwaiter().GetResult())
                        {
                            throw new IOException("恢复窗口未确认接收本次故障。");
                        }
                    }
                }
                客户机闪退捕获.记录生命周期事件("数据库启动故障", "已交接恢复窗口", false);
            }
            catch (Exception 异常)
            {
                客户机闪退捕获.记录生命周期事件("数据库启动故障", "恢复窗口交接失败", false);
                MessageBox.Show("收款尚未启动。\r\n" + 原因 +
                    "\r\n\r\n工作库 " +
                    (String.IsNullOrWhiteSpace(路径) ? "尚未确定" : 路径) +
                    "\r\n\r\n请处理后重新打开收钱快报。",
                    "收钱快报 · 数据库启动");
            }
        }

        /// <summary>
        /// Fire-and-forget: returns at once and ignores every failure, because usually no recovery
        /// window is listening.
        /// </summary>
        internal static void 通知业务窗口已显示(String 路径)
        {
            if (String.IsNullOrWhiteSpace(路径))
            {
                return;
            }
            // 主窗口刚显示时程序最忙：Mono 上连管道、读写都在线程池上做，线程池的线程被登录的等待与 WCF 的监听占着，
            // 要等两三秒才加出新线程，一次交接常常超过 3 秒，通知丢了恢复窗口就一直等着
            var 毫秒 = Type.GetType("Mono.Runtime") != null ? 10000 : 1000;
            _ = Task.Run(async () =>
            {
                try
                {
                    // The one-byte ready message that 监听 hands to 收到就绪.
                    var 通知 = new Byte[] { 82 };
                    // Sent both to the window for this path and to the one for an empty path,
                    // since a failure may have been handed over before the path was known.
                    await Task.WhenAll(
                        发送(管道名称(路径), 通知, 毫秒),
                        发送(管道名称(String.Empty), 通知, 毫秒)
                    ).ConfigureAwait(false);
                }
                catch (Exception) { }
            });
        }

        /// <summary>
        /// Hashing keeps the name short and free of path characters, and upper-casing maps paths
        /// that differ only by case to the same pipe. The SID and session id keep users and logon
        /// sessions apart.
        /// </summary>
        private static String 管道名称(String 路径)
        {
            using (var 身份 = WindowsIdentity.GetCurrent())
            using (var 当前程序 = Process.GetCurrentProcess())
            using (var 哈希 = SHA256.Create())
            {
                var 当前路径 = Path.GetFullPath(Application.ExecutablePath)
                    .ToUpperInvariant();
                String 用户;
                try { 用户 = 身份.User.Value; }
                catch (NotImplementedException) { 用户 = 身份.Name; } // Mono 没有用户的 SID，用用户名
                var 正文 = 用户 + "|" + 当前程序.SessionId + "|" +
                    当前路径 + "|" + 路径.ToUpperInvariant();
                return "SqkbDbRecovery_" + BitConverter.ToString(
                    哈希.ComputeHash(UTF8.GetBytes(正文)))
                    .Replace("-", "");
            }
        }

        /// <summary>
        /// Returns true only when the peer is verified and answers with receipt byte 1. Connection
        /// failures and timeouts return false, while an oversized message throws before connecting.
        /// </summary>
        private static async Task<Boolean> 发送(
            String 名称, Byte[] 消息, Int32 毫秒)
        {
            if (消息.Length > 最大消息字节数)
            {
                throw new IOException("故障信息超过恢复窗口的接收长度。");
            }
            // Mono 上一次交接（连上、双方核对对方进程、回执）要几百毫秒，程序正忙着启动时还要更久
            if (Type.GetType("Mono.Runtime") != null) 毫秒 = Math.Max(毫秒, 3000);
            // One timeout covers the whole exchange; when it fires, the pipe is disposed so a
            // pending read or write fails instead of hanging.
            using (var 超时 = new CancellationTokenSource(毫秒))
            using (var 管道 = new NamedPipeClientStream(
                ".", 名称, PipeDirection.InOut, PipeOptions.Asynchronous))
            using (超时.Token.Register(() => 管道.Dispose()))
            {
                try
                {
                    await 管道.ConnectAsync(毫秒, 超时.Token)
                        .ConfigureAwait(false);
                    // The server is checked before anything is written, so failure text never
                    // reaches a process running another executable.
                    if (!GetNamedPipeServerProcessId(
                        管道.SafePipeHandle, out var 进程编号))
                    {
                        return false;
                    }
                    // The process is held only for the check; if it runs a different program,
                    // opening it throws, which ends the exchange.
                    using (打开同版本进程(进程编号))
                    {
                        // The length prefix is in the machine's byte order, which
                        // BitConverter.ToInt32 on the same machine reads back.
                        var 长度 = BitConverter.GetBytes(消息.Length);
                        await 管道.WriteAsync(长度, 0, 长度.Length, 超时.Token)
                            .ConfigureAwait(false);
                        await 管道.WriteAsync(消息, 0, 消息.Length, 超时.Token)
                            .ConfigureAwait(false);
                        var 回执 = new Byte[1];
                        await 读满(管道, 回执, 超时.Token).ConfigureAwait(false);
                        return 回执[0] == 1;
                    }
                }
                catch (Exception 异常) when (是交接异常(异常))
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Failures treated as a lost handover and mapped to false or a dropped connection; any
        /// other exception propagates.
        /// </summary>
        private static Boolean 是交接异常(Exception 异常)
        {
            return 异常 is IOException ||
                异常 is TimeoutException ||
                异常 is InvalidOperationException ||
                异常 is UnauthorizedAccessException ||
                异常 is OperationCanceledException ||
                异常 is ArgumentException ||
                异常 is Win32Exception;
        }

        /// <summary>
        /// Returns the process only if its main module, or on Mono a mapping line in
        /// /proc/&lt;id&gt;/maps, is this executable. On rejection or error the object is disposed
        /// before rethrowing, and checked makes an id above Int32.MaxValue throw instead of
        /// wrapping.
        /// </summary>
        private static Process 打开同版本进程(UInt32 进程编号)
        {
            var 进程 = Process.GetProcessById(checked((Int32)进程编号));
            try
            {
                if (进程.Handle == IntPtr.Zero ||
                    !String.Equals(进程.MainModule.FileName,
                        Application.ExecutablePath,
                        StringComparison.OrdinalIgnoreCase) &&
                    // Mono 上主模块是 mono 本身，程序是它映射进来的入口程序集
                    !(Type.GetType("Mono.Runtime") != null && File.ReadLines(
                        "/proc/" + 进程.Id + "/maps").Any(行 => 行.EndsWith(
                        " " + Application.ExecutablePath, StringComparison.Ordinal))))
                {
                    throw new IOException("恢复通信进程不属于当前程序版本。");
                }
                return 进程;
            }
            catch
            {
                进程.Dispose();
                throw;
            }
        }

        /// <summary>
        /// A pipe read may return fewer bytes than asked, so this loops until the buffer is full; a
        /// zero-byte read means the peer closed and throws.
        /// </summary>
        private static async Task 读满(
            Stream 输入, Byte[] 缓冲, CancellationToken 取消)
        {
            var 已读 = 0;
            while (已读 < 缓冲.Length)
            {
                var 数量 = await 输入.ReadAsync(
                    缓冲, 已读, 缓冲.Length - 已读, 取消)
                    .ConfigureAwait(false);
                if (数量 == 0)
                {
                    throw new EndOfStreamException();
                }
                已读 += 数量;
            }
        }

        /// <summary>
        /// Serves one client at a time until cancelled, creating a fresh pipe after each
        /// connection. 收到故障 returns true when it keeps the Process it was given; otherwise the
        /// process is disposed here. Bad, oversized, unknown or unverified messages are dropped
        /// without a receipt.
        /// </summary>
        internal static async Task 监听(
            String 名称,
            Func<Process, DateTime, String, Boolean, Boolean> 收到故障,
            Action<DateTime> 收到就绪,
            CancellationToken 取消)
        {
            var 安全 = new PipeSecurity();
            using (var 身份 = WindowsIdentity.GetCurrent())
            {
                try
                {
                    // Drops inherited rules so only the two below apply: network logons are denied
                    // and the current user is allowed.
                    安全.SetAccessRuleProtection(true, false);
                    安全.AddAccessRule(new PipeAccessRule(
                        new SecurityIdentifier(WellKnownSidType.NetworkSid, null),
                        PipeAccessRights.FullControl, AccessControlType.Deny));
                    安全.AddAccessRule(new PipeAccessRule(身份.User,
                        PipeAccessRights.FullControl, AccessControlType.Allow));
                }
                // Mono 没有 SID 和管道的访问控制：它的命名管道是 unix 套接字，只有本用户能连，网络上连不到
                catch (NotImplementedException) { 安全 = null; }
            }
            while (!取消.IsCancellationRequested)
            {
                using (var 管道 = new NamedPipeServerStream(
                    名称, PipeDirection.InOut, 1,
                    PipeTransmissionMode.Byte,
                    PipeOptions.Asynchronous,
                    4096, 4096, 安全))
                using (取消.Register(() => 管道.Dispose()))
                {
                    try
                    {
                        await 管道.WaitForConnectionAsync(取消);
                        //一个客户端不能因为再也不写字节就永久占住收钱快报监听器
                        using (var 收包时限 = CancellationTokenSource
                            .CreateLinkedTokenSource(取消))
                        using (收包时限.Token.Register(() => 管道.Dispose()))
                        {
                            // Two seconds from connection to the finished reply. On expiry the
                            // pipe is disposed, so the pending read fails with an exception that
                            // the filter below swallows.
                            收包时限.CancelAfter(2000);
                            if (!GetNamedPipeClientProcessId(
                                管道.SafePipeHandle, out var 进程编号))
                            {
                                // continue leaves the using blocks, disposing this pipe before the
                                // next one is created.
                                continue;
                            }
                            var 长度字节 = new Byte[4];
                            await 读满(管道, 长度字节, 收包时限.Token);
                            var 长度 = BitConverter.ToInt32(长度字节, 0);
                            // A zero, negative or oversized length ends the connection before
                            // anything is allocated.
                            if (长度 <= 0 || 长度 > 最大消息字节数)
                            {
                                continue;
                            }
                            var 消息 = new Byte[长度];
                            await 读满(管道, 消息, 收包时限.Token);
                            // The sender's start time orders messages; the window ignores reports
                            // not newer than the last ones it accepted.
                            DateTime 启动时间 = default(DateTime);
                            // Opening and checking the process, including the Mono maps-file read,
                            // runs on the thread pool.
                            var 进程 = await Task.Run(() =>
                            {
                                var 执行进程 = 打开同版本进程(进程编号);
                                try
                                {
                                    启动时间 = 执行进程.StartTime.ToUniversalTime();
                                    return 执行进程;
                                }
                                catch
                                {
                                    执行进程.Dispose();
                                    throw;
                                }
                            }, 取消);
                            try
                            {
                                if (取消.IsCancellationRequested)
                                {
                                    break;
                                }
                                // A ready message is exactly the single byte 82. Failure messages
                                // start with 70 or 78, the bytes of the "F" and "N" prefixes, and
                                // 78 allows an empty database.
                                if (消息[0] == 82 && 长度 == 1)
                                {
                                    收到就绪(启动时间);
                                }
                                else if (消息[0] == 70 || 消息[0] == 78)
                                {
                                    if (收到故障(进程, 启动时间,
                                        UTF8.GetString(消息, 1, 长度 - 1),
                                        消息[0] == 78))
                                    {
                                        // Ownership has passed to the window, so the finally below
                                        // must not dispose it.
                                        进程 = null;
                                    }
                                }
                                else
                                {
                                    // Unknown types get no receipt, so the sender hits end of
                                    // stream and returns false.
                                    continue;
                                }
                                // 发送 waits for this receipt. It is written even when 收到故障 declined
                                // a stale failure, so a repeat still counts as handed over.
                                await 管道.WriteAsync(new Byte[] { 1 }, 0, 1,
                                    收包时限.Token);
                            }
                            finally { 进程?.Dispose(); }
                        }
                    }
                    catch (Exception 异常) when (是交接异常(异常)) { }
                    continue;
                }
            }
        }

        /// <summary>
        /// Runs 操作 while holding both named events. If either name already exists, it throws
        /// without running 操作; each name exists only while some handle to it stays open.
        /// </summary>
        internal static void 独占数据库操作(Action 操作)
        {
            using (var 维护信号 = new EventWaitHandle(
                false, EventResetMode.ManualReset,
                数据库维护事件, out var 维护信号已创建))
            using (var 单实例门 = new EventWaitHandle(
                false, EventResetMode.AutoReset,
                主程序单实例事件, out var 单实例门已创建))
            {
                if (!维护信号已创建 || !单实例门已创建)
                {
                    throw new IOException(
                        "收钱快报或另一项数据库操作正在运行，请稍后重试。");
                }
                操作();
            }
        }

        /// <summary>
        /// True while any process holds the maintenance event open, as 独占数据库操作 does.
        /// </summary>
        internal static Boolean 正处理数据库()
        {
            if (!EventWaitHandle.TryOpenExisting(数据库维护事件,
                out var 维护信号))
            {
                return false;
            }
            维护信号.Dispose();
            return true;
        }
    }
}
