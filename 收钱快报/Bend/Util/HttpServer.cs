using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Bend.Util
{
    /// <summary>
    /// 一个连接的请求处理：读请求行和请求头，GET/POST 交给服务器的处理函数，回应写到 outputStream
    /// </summary>
    public class HttpProcessor
    {
        /// <summary>POST 内容最大 10M</summary>
        const int 最大内容长度 = 10 * 1024 * 1024;

        readonly TcpClient 连接;
        readonly HttpServer 服务器;
        Stream 输入流;
        bool 已写状态行;

        string http_method;
        public string http_url;
        readonly Dictionary<string, string> httpHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>回应的文本流（UTF-8），先调用 writeSuccess 写状态行和头</summary>
        public StreamWriter outputStream;

        public HttpProcessor(TcpClient 连接, HttpServer 服务器)
        {
            this.连接 = 连接;
            this.服务器 = 服务器;
        }

        /// <summary>
        /// 读一行（请求行和请求头都是 ASCII，以 \r\n 结尾），连接断开返回 null
        /// </summary>
        string 读一行()
        {
            var 行 = new StringBuilder();
            while (true)
            {
                int c = 输入流.ReadByte();
                if (c == -1) return 行.Length == 0 ? null : 行.ToString();
                if (c == '\n') break;
                if (c == '\r') continue;
                行.Append((char)c);
            }
            return 行.ToString();
        }

        /// <summary>处理这个连接的一个请求，然后关闭连接</summary>
        public void process()
        {
            try
            {
                输入流 = new BufferedStream(连接.GetStream());
                outputStream = new StreamWriter(new BufferedStream(连接.GetStream()), new UTF8Encoding(false)) { NewLine = "\r\n" };
                try
                {
                    读请求行();
                    读请求头();
                    if (http_method.Equals("GET", StringComparison.OrdinalIgnoreCase))
                        服务器.handleGETRequest(this);
                    else if (http_method.Equals("POST", StringComparison.OrdinalIgnoreCase))
                        处理POST();
                    else
                        writeFailure("405 Method Not Allowed");
                }
                catch (Exception ex)
                {
                    Console.WriteLine("HTTP请求处理异常:" + ex.Message);
                    if (!已写状态行) writeFailure("400 Bad Request");
                }
                outputStream.Flush();
            }
            catch (Exception)
            {
                // 对方已断开，回应写不出去
            }
            finally
            {
                输入流 = null;
                outputStream = null;
                连接.Close();
            }
        }

        void 读请求行()
        {
            string 行 = 读一行();
            if (行 == null) throw new IOException("连接已断开");
            string[] 段 = 行.Split(' ');
            if (段.Length != 3) throw new FormatException("请求行格式错误:" + 行);
            http_method = 段[0];
            http_url = 段[1];
        }

        void 读请求头()
        {
            string 行;
            while ((行 = 读一行()) != null && 行 != "")
            {
                int 冒号 = 行.IndexOf(':');
                if (冒号 <= 0) throw new FormatException("请求头格式错误:" + 行);
                httpHeaders[行.Substring(0, 冒号).Trim()] = 行.Substring(冒号 + 1).Trim();
            }
        }

        /// <summary>
        /// 按 Content-Length 读出 POST 内容，放进内存流交给 handlePOSTRequest（它可以 ReadToEnd）
        /// </summary>
        void 处理POST()
        {
            var 内容 = new MemoryStream();
            if (httpHeaders.TryGetValue("Content-Length", out string 长度文本))
            {
                int 长度 = Convert.ToInt32(长度文本);
                if (长度 > 最大内容长度)
                    throw new InvalidDataException("POST内容太长:" + 长度);
                var 缓冲 = new byte[4096];
                int 剩余 = 长度;
                while (剩余 > 0)
                {
                    int n = 输入流.Read(缓冲, 0, Math.Min(缓冲.Length, 剩余));
                    if (n == 0)
                        throw new IOException("POST内容未读完连接已断开");
                    内容.Write(缓冲, 0, n);
                    剩余 -= n;
                }
                内容.Position = 0;
            }
            服务器.handlePOSTRequest(this, new StreamReader(内容, Encoding.UTF8));
        }

        /// <summary>写 200 状态行和头，之后写回应内容</summary>
        public void writeSuccess(string content_type = "text/html; charset=utf-8")
        {
            已写状态行 = true;
            outputStream.WriteLine("HTTP/1.0 200 OK");
            outputStream.WriteLine("Content-Type: " + content_type);
            outputStream.WriteLine("Connection: close");
            outputStream.WriteLine("");
        }

        void writeFailure(string 状态)
        {
            已写状态行 = true;
            outputStream.WriteLine("HTTP/1.0 " + 状态);
            outputStream.WriteLine("Connection: close");
            outputStream.WriteLine("");
        }
    }

    /// <summary>
    /// 在 TcpListener 上的简单 HTTP 服务器（所有网卡的 port 端口）；listen 是线程函数，停止 让它返回
    /// </summary>
    public abstract class HttpServer
    {
        protected int port;
        TcpListener 监听器;
        volatile bool 运行中;

        protected HttpServer(int port)
        {
            this.port = port;
        }

        /// <summary>接受连接，每个连接在一个后台线程里处理；停止后返回。端口被占用时写一行提示就返回</summary>
        public void listen()
        {
            监听器 = new TcpListener(IPAddress.Any, port);
            try
            {
                监听器.Start();
            }
            catch (SocketException ex)
            {
                Console.WriteLine("HTTP接收端口" + port + "打开失败:" + ex.Message);
                return;
            }
            运行中 = true;
            while (运行中)
            {
                TcpClient 连接;
                try
                {
                    连接 = 监听器.AcceptTcpClient();
                }
                catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    // 停止 关闭了监听器；运行中出错就接着等下一个连接
                    if (!运行中) break;
                    Console.WriteLine("HTTP接受连接异常:" + ex.Message);
                    continue;
                }
                var 处理 = new HttpProcessor(连接, this);
                new Thread(处理.process) { IsBackground = true }.Start();
            }
            监听器.Stop();
        }

        /// <summary>关闭监听端口，listen 随即返回</summary>
        public void 停止()
        {
            运行中 = false;
            监听器?.Stop();
        }

        public abstract void handleGETRequest(HttpProcessor p);
        public abstract void handlePOSTRequest(HttpProcessor p, StreamReader inputData);
    }
}
