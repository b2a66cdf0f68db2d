// 厂商云服务器的替身：文件网站（HTTP）。给出上传的文件、充值订单页（说明不收款）；
// 应答头里的 Date 供客户端的 网络时间 对时；POST /扫码上传/编号 相当于手机扫码上传文件。
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace 供应商服务器
{
    static class 文件网站
    {
        static HttpListener 监听;

        public static void 启动(string 主机, int 端口)
        {
            监听 = new HttpListener();
            监听.Prefixes.Add("http://" + 主机 + ":" + 端口 + "/");
            监听.Start();
            new Thread(() =>
            {
                while (监听.IsListening)
                {
                    HttpListenerContext 请求;
                    try
                    {
                        请求 = 监听.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(_ => 处理(请求));
                }
            }) { IsBackground = true, Name = "文件网站" }.Start();
        }

        public static void 停止()
        {
            try { 监听?.Close(); } catch (Exception) { }
        }

        static void 处理(HttpListenerContext 上下文)
        {
            var 应答 = 上下文.Response;
            try
            {
                var 路径 = Uri.UnescapeDataString(上下文.Request.Url.AbsolutePath).Trim('/');
                应答.Headers["Date"] = DateTime.UtcNow.ToString("r");
                if (上下文.Request.HttpMethod == "POST" && 路径.StartsWith("扫码上传/"))
                {
                    var ms = new MemoryStream();
                    上下文.Request.InputStream.CopyTo(ms);
                    int.TryParse(路径.Substring("扫码上传/".Length), out var 扫码id);
                    var 扩展名 = 上下文.Request.ContentType == "image/jpeg" ? ".jpg" : ".png";
                    写文本(上下文, 200, 服务器数据.扫码上传(扫码id, ms.ToArray(), 扩展名));
                }
                else if (路径 == "")
                    写文本(上下文, 200, "收钱快报厂商服务器（替身）");
                else if (路径.StartsWith("充值订单/") && int.TryParse(路径.Substring("充值订单/".Length), out var 订单号))
                {
                    var 订单 = 服务器数据.找订单(订单号);
                    写文本(上下文, 200, 订单 == null
                        ? "充值订单 " + 订单号 + " 已取消或过期"
                        : "充值订单 " + 订单号 + "：" + 订单.天数 + "天，" + 订单.金额 + "元。本服务器是替身，不收款，这个订单不会到账");
                }
                else
                {
                    var 内容 = 服务器数据.读文件(路径);
                    if (内容 == null)
                        写文本(上下文, 404, "没有这个文件");
                    else
                    {
                        应答.ContentType = 内容类型(路径);
                        写(上下文, 内容);
                    }
                }
            }
            catch (Exception ex)
            {
                服务器数据.日志("文件网站出错:" + ex.Message);
                try { 应答.Abort(); } catch (Exception) { }
            }
        }

        static void 写文本(HttpListenerContext 上下文, int 状态, string 文本)
        {
            上下文.Response.StatusCode = 状态;
            上下文.Response.ContentType = "text/plain; charset=utf-8";
            写(上下文, Encoding.UTF8.GetBytes(文本));
        }

        static void 写(HttpListenerContext 上下文, byte[] 内容)
        {
            var 应答 = 上下文.Response;
            应答.ContentLength64 = 内容.Length;
            if (上下文.Request.HttpMethod != "HEAD")
                应答.OutputStream.Write(内容, 0, 内容.Length);
            应答.Close();
        }

        static string 内容类型(string 路径)
        {
            switch (Path.GetExtension(路径).ToLowerInvariant())
            {
                case ".png": return "image/png";
                case ".jpg":
                case ".jpeg": return "image/jpeg";
                case ".gif": return "image/gif";
                case ".txt": return "text/plain; charset=utf-8";
                case ".wav": return "audio/wav";
                default: return "application/octet-stream";
            }
        }
    }
}
