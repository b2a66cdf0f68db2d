/*
 * Runs a single process-wide HTTP listener. 开启 creates the one MyHttpServer and hands its listen
 * loop to 功能函数.唯一后台线程. 关闭 stops it, releases that thread and clears the field so a later 开启 can
 * start again. POST bodies go to 通知.记录接收 and are answered with 反发送 of the same body.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using 收钱快报;

namespace Bend.Util
{
    public class MyHttpServer : HttpServer {

        static HttpServer httpServer;
        public static int 开启(int 端口号)
        {
            // If a server already exists, nothing is started and the port argument is ignored; 0
            // is returned either way.
            if (httpServer == null)
            {
                httpServer = new MyHttpServer(端口号);
                功能函数.唯一后台线程(httpServer.listen);
            }
            return 0;
        }

        public static void 关闭()
        {
            httpServer.停止();
            功能函数.关闭唯一后台线程(httpServer.listen);
            httpServer = null;
        }

        public MyHttpServer(int port)
            : base(port) {
        }

        static Tuple<string, IEnumerable<KeyValuePair<string, string>>> UrlToData(string url)
        {
            if (url == null) throw new ArgumentNullException(nameof(url));
            url = url.Trim();

            string[] chunks;
            try
            {
                chunks = url.Split(new[] { '?', '&' }, StringSplitOptions.RemoveEmptyEntries);
                switch (chunks.Length)
                {
                    case 1:
                        // Empty pieces were dropped, so "/pay?" gives one chunk and returns the
                        // whole trimmed url with a null list, not an empty one.
                        return Tuple.Create(url, (IEnumerable<KeyValuePair<string, string>>)null);
                    default:
                        var location = chunks[0];
                        // For "/pay?a=1&b=%20x" this gives "/pay" and the pairs (a, 1) and (b, "
                        // x"). ToList runs the parsing inside the try, so a piece without '='
                        // (IndexOf -1 makes Substring throw) comes out as the FormatException
                        // below.
                        var parameters = chunks.Skip(1)
                            .Select(s =>
                            {
                                var i = s.IndexOf('=');
                                return new KeyValuePair<string, string>(
                                    Uri.UnescapeDataString(s.Substring(0, i)),
                                    Uri.UnescapeDataString(s.Substring(i + 1))
                                );
                            }).ToList();
                        return Tuple.Create(location, (IEnumerable<KeyValuePair<string, string>>)parameters);
                }
            }
            catch (Exception ex)
            {
                throw new FormatException("URL格式错误", ex);
            }
        }

        public override void handleGETRequest(HttpProcessor p)
        {
            Console.WriteLine("request: {0}", p.http_url);

            p.writeSuccess();
            p.outputStream.WriteLine("<html><body><h1>收钱快报接收端服务器创建成功</h1>");
            p.outputStream.WriteLine("时间: " + DateTime.Now.ToString("g"));
        }

        public override void handlePOSTRequest(HttpProcessor p, StreamReader inputData)
        {
            Console.WriteLine("POST request: {0}", p.http_url);
            string 收款记录 = inputData.ReadToEnd();
            收钱快报.窗口.通知.记录接收(p.http_url, 收款记录);

            // The success header has to be written before the reply body.
            p.writeSuccess();
           
            p.outputStream.WriteLine(收钱快报.收款播报.发送收款记录.反发送(收款记录));
        }

    }

}
