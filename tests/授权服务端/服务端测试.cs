using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace 测试.授权服务端
{
    /// <summary>
    /// 在临时工作目录里按 README 的方式启动 服务端.exe（mono），客户端从 127.0.0.1 连接 12350
    /// </summary>
    public sealed class 服务端进程 : IDisposable
    {
        public readonly string 目录 = Path.Combine(Path.GetTempPath(), "服务端" + Guid.NewGuid().ToString("N"));
        public readonly Process 进程;
        public 服务端进程()
        {
            Directory.CreateDirectory(目录);
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            // README 的启动方式：在带着数据文件（用户们、充值码.txt）的工作目录里运行
            foreach (var f in Directory.GetFiles(Path.Combine(bin, "服务端工作目录")))
                File.Copy(f, Path.Combine(目录, Path.GetFileName(f)));
            var 替身 = Path.GetFullPath(Path.Combine(bin, "..", "stubs"));
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "服务端.exe") + "\"")
            {
                WorkingDirectory = 目录, UseShellExecute = false,
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            };
            psi.EnvironmentVariables["PATH"] = 替身 + ":" + Environment.GetEnvironmentVariable("PATH");
            psi.EnvironmentVariables["XDG_OPEN_LOG"] = Path.Combine(目录, "打开记录");
            进程 = Process.Start(psi);
            var 已监听 = new ManualResetEvent(false);
            进程.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.Contains("服务器启动监听成功")) 已监听.Set(); };
            进程.BeginOutputReadLine();
            进程.BeginErrorReadLine();
            if (!已监听.WaitOne(20000)) throw new Exception("服务端没有在 12350 端口监听");
        }

        /// <summary>
        /// 前 21 字节为微信号（第 16 字节为其长度），返回服务端的 35 字节应答；没有应答时返回 null
        /// </summary>
        public static byte[] 请求(string 微信号, int 长度, byte[] 附加 = null, int 包长 = 27)
        {
            var buff = new byte[包长];
            Encoding.ASCII.GetBytes(微信号).CopyTo(buff, 0);
            buff[16] = (byte)微信号.Length;
            if (附加 != null) 附加.CopyTo(buff, 25);
            using (var c = new TcpClient("127.0.0.1", 12350))
            {
                c.ReceiveTimeout = 1500;
                var s = c.GetStream();
                s.Write(buff, 0, buff.Length);
                var 应答 = new byte[35];
                int n = 0;
                try { while (n < 35) { int k = s.Read(应答, n, 35 - n); if (k == 0) break; n += k; } }
                catch (IOException) { }
                return n == 35 ? 应答 : null;
            }
        }
        public static int 剩余天数(byte[] 应答) => BitConverter.ToInt32(应答, 0);
        public static int 用户号(byte[] 应答) => BitConverter.ToInt32(应答, 8);

        public void Dispose()
        {
            if (!进程.HasExited) { try { 进程.Kill(); } catch { } }
            进程.WaitForExit(5000);
            try { Directory.Delete(目录, true); } catch { }
        }
    }

    [CollectionDefinition("授权服务端", DisableParallelization = true)]
    public class 授权服务端集合 { }

    [Collection("授权服务端")]
    public class 服务端测试 : IClassFixture<服务端进程>
    {
        readonly 服务端进程 服务端;
        public 服务端测试(服务端进程 f) { 服务端 = f; }

        [Fact]
        public void 新用户注册得两天()
        {
            var 应答 = 服务端进程.请求("wxidnew001", 10);
            Assert.NotNull(应答);
            Assert.Equal(2, 服务端进程.剩余天数(应答));
            Assert.Equal(0, 应答[13]);
            // 同一个微信号再来，是同一个用户
            Assert.Equal(服务端进程.用户号(应答), 服务端进程.用户号(服务端进程.请求("wxidnew001", 10)));
        }

        [Fact]
        public void 充值码加31天且只能用一次()
        {
            服务端.进程.StandardInput.Write("c1\n");
            服务端.进程.StandardInput.Flush();
            var 文件 = Path.Combine(服务端.目录, "充值码.txt");
            string 码 = null;
            for (int i = 0; i < 50 && 码 == null; i++)
            {
                Thread.Sleep(100);
                码 = File.ReadAllLines(文件).Where(l => l.Length == 10 && l.All(char.IsDigit)).LastOrDefault();
            }
            Assert.NotNull(码);
            Assert.Contains("充值码.txt", File.ReadAllText(Path.Combine(服务端.目录, "打开记录")));
            var 附加 = BitConverter.GetBytes((ushort)int.Parse(码.Substring(0, 5))).Concat(BitConverter.GetBytes((ushort)int.Parse(码.Substring(5)))).ToArray();

            服务端进程.请求("wxidpay002", 10);
            Assert.Equal(33, 服务端进程.剩余天数(服务端进程.请求("wxidpay002", 10, 附加, 29)));
            // 已用过的码被拒，天数不变
            Assert.Equal(33, 服务端进程.剩余天数(服务端进程.请求("wxidpay002", 10, 附加, 29)));
            Assert.Equal(33, 服务端进程.剩余天数(服务端进程.请求("wxidelse03", 10, 附加, 29)) + 31);
        }

        [Fact]
        public void 推荐人得十天被推荐人得两天且只能推荐一次()
        {
            int 推荐人 = 服务端进程.用户号(服务端进程.请求("wxidref004", 10));
            var 附加 = new byte[] { 0, 0 }.Concat(BitConverter.GetBytes((ushort)推荐人)).ToArray();
            var 应答 = 服务端进程.请求("wxidnew005", 10, 附加, 29);
            Assert.Equal(4, 服务端进程.剩余天数(应答));
            Assert.Equal(1, 应答[13]);
            Assert.Equal(12, 服务端进程.剩余天数(服务端进程.请求("wxidref004", 10)));
            Assert.Equal(4, 服务端进程.剩余天数(服务端进程.请求("wxidnew005", 10, 附加, 29)));
        }

        [Fact]
        public void 错误的微信号不注册也不应答()
        {
            Assert.Null(服务端进程.请求("abc", 3));
            Assert.Null(服务端进程.请求("wx#d!!!!!!", 10));
            Assert.Equal(0, File.ReadAllBytes(Path.Combine(服务端.目录, "用户们")).Length % 29);
        }
    }

    [Collection("授权服务端")]
    public class 服务端退出测试
    {
        [Fact]
        public void 输入e结束()
        {
            using (var 服务端 = new 服务端进程())
            {
                服务端进程.请求("wxidkeep06", 10);
                服务端.进程.StandardInput.Write("e\n");
                服务端.进程.StandardInput.Flush();
                Assert.True(服务端.进程.WaitForExit(5000));
                // 用户已写进文件：重新启动后还是同一个用户、同样的天数
                Assert.Equal(29, File.ReadAllBytes(Path.Combine(服务端.目录, "用户们")).Length);
            }
        }
    }
}
