// 厂商云服务器的替身（控制台）：收钱快报的登录、授权、计费服务器在这里没有，用它代替。
// 它只在本机服务，登录总是答“没有付费时长”（客户端按免费版运行，播报免费版短语），
// 充值只给付款二维码、永远不会到账，也没有任何加会员时长的命令或参数。
//
// 用法：mono 供应商服务器.exe [--地址 127.0.0.1] [--端口 8733] [--推送端口 8734] [--文件端口 8735] [--数据目录 目录]
// 端口默认值与客户端设置 服务器地址（主机:端口，推送连接用下一个端口）的默认值一致。
// 启动后从标准输入读命令（输入“帮助”列出）；标准输入结束后继续服务，直到进程被结束。
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Threading;
using 收钱快报;
using 收钱快报.ServiceReference2;

namespace 供应商服务器
{
    static class Program
    {
        static ServiceHost 服务;
        static Timer 维护定时器;

        static int Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            Console.InputEncoding = new UTF8Encoding(false);
            IPAddress 地址 = IPAddress.Loopback;
            int 端口 = 8733, 推送端口 = 0, 文件端口 = 0;
            string 数据目录 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "供应商服务器数据");
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    string 值() => i + 1 < args.Length ? args[++i] : throw new ArgumentException(args[i] + " 后面少了值");
                    switch (args[i])
                    {
                        case "--地址": 地址 = IPAddress.Parse(值()); break;
                        case "--端口": 端口 = int.Parse(值()); break;
                        case "--推送端口": 推送端口 = int.Parse(值()); break;
                        case "--文件端口": 文件端口 = int.Parse(值()); break;
                        case "--数据目录": 数据目录 = 值(); break;
                        default: throw new ArgumentException("不认识的参数:" + args[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                Console.Error.WriteLine("用法：供应商服务器.exe [--地址 IP] [--端口 8733] [--推送端口 端口+1] [--文件端口 端口+2] [--数据目录 目录]");
                return 2;
            }
            if (推送端口 == 0) 推送端口 = 端口 + 1;
            if (文件端口 == 0) 文件端口 = 端口 + 2;
            var 主机 = 地址.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 ? "[" + 地址 + "]" : 地址.ToString();

            服务器数据.文件目录 = Path.Combine(Path.GetFullPath(数据目录), "文件");
            Directory.CreateDirectory(服务器数据.文件目录);
            服务器数据.文件网址 = "http://" + 主机 + ":" + 文件端口 + "/";

            var 服务地址 = ServerClient.取服务地址(地址.ToString(), 端口);
            // 刚结束的服务器留下的连接还在 TIME_WAIT 时端口绑不上（Mono 的 net.tcp 监听不复用地址），等一会儿再试
            for (var 截止 = DateTime.Now.AddSeconds(90); ; )
            {
                try
                {
                    服务 = new ServiceHost(typeof(服务实现));
                    服务.AddServiceEndpoint(typeof(服务客户端), ServerClient.创建绑定(), 服务地址);
                    服务.Open();
                    推送服务.启动(地址, 推送端口);
                    文件网站.启动(主机, 文件端口);
                    break;
                }
                catch (Exception ex) when (是端口占用(ex) && DateTime.Now < 截止)
                {
                    try { 服务?.Abort(); } catch (Exception) { }
                    推送服务.停止();
                    文件网站.停止();
                    服务器数据.日志("端口还被占用，两秒后再试:" + ex.Message);
                    Thread.Sleep(2000);
                }
            }
            维护定时器 = new Timer(_ =>
            {
                try { 服务器数据.维护(); }
                catch (Exception ex) { 服务器数据.日志("维护出错:" + ex.Message); }
            }, null, 10000, 10000);

            服务器数据.日志("供应商服务器（替身）已启动：服务 " + 服务地址 + "，推送 " + 主机 + ":" + 推送端口 + "，文件 " + 服务器数据.文件网址 + "，数据 " + 服务器数据.文件目录);
            string 行;
            while ((行 = Console.ReadLine()) != null)
            {
                try
                {
                    if (!执行命令(行.Trim()))
                        return 0;
                }
                catch (Exception ex)
                {
                    服务器数据.日志("命令出错:" + ex.Message);
                }
            }
            // 没有标准输入（或已读完）：继续服务
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        static bool 是端口占用(Exception ex)
        {
            for (; ex != null; ex = ex.InnerException)
                if (ex is AddressAlreadyInUseException || ex is System.Net.Sockets.SocketException s && s.SocketErrorCode == System.Net.Sockets.SocketError.AddressAlreadyInUse
                    || ex is HttpListenerException)
                    return true;
            return false;
        }

        /// <summary>
        /// 执行一条命令，返回 false 表示要结束
        /// </summary>
        static bool 执行命令(string 行)
        {
            if (行 == "")
                return true;
            var 段 = 行.Split(new[] { ' ' }, 2);
            var 其余 = 段.Length > 1 ? 段[1].Trim() : "";
            switch (段[0])
            {
                case "收入":
                    {
                        // 收入 <wxid> <类型> <流水号> <付款者id> <备注>；wxid 为 - 时发给没有登记账号的连接
                        var p = 其余.Split(new[] { ' ' }, 5, StringSplitOptions.RemoveEmptyEntries);
                        if (p.Length < 4)
                            throw new ArgumentException("用法：收入 <wxid> <类型> <流水号> <付款者id> [备注]");
                        if (p[0] == "-")
                            p[0] = "";
                        int n = 推送服务.发送(p[0], 消息类型.一笔收入消息, p[1], p[2], p[3], p.Length > 4 ? p[4] : "");
                        服务器数据.日志(n > 0 ? "收入消息已推送给 " + p[0] : "账号 " + p[0] + " 没有推送连接");
                        break;
                    }
                case "扫码":
                    {
                        // 扫码 <wxid> <类型>：顾客扫了合并收款码
                        var p = 其余.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                        if (p.Length < 2)
                            throw new ArgumentException("用法：扫码 <wxid> <类型>");
                        if (p[0] == "-")
                            p[0] = "";
                        if (推送服务.发送扫码提示(p[0], p[1]) > 0)
                            服务器数据.日志("扫码通知已推送给 " + p[0]);
                        else if (服务器数据.找会话(p[0]) is 会话 h)
                        {
                            服务器数据.回调(h, c => c.收款码扫码通知(p[1], 0, ""), "收款码扫码通知");
                            服务器数据.日志("扫码通知已回调给 " + p[0]);
                        }
                        else
                            服务器数据.日志("账号 " + p[0] + " 不在线");
                        break;
                    }
                case "关联":
                    {
                        // 关联 <wxid> <商户编号>：商户用支付宝扫了客户端 关联支付宝 窗口的二维码（二维码里是 wxid），授权后关联到这个账号
                        var p = 其余.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                        if (p.Length < 2)
                            throw new ArgumentException("用法：关联 <wxid> <商户编号>");
                        if (p[0] == "-")
                            p[0] = "";
                        lock (服务器数据.锁)
                            服务器数据.商家支付宝s[p[0]] = p[1];
                        服务器数据.日志("商家支付宝 " + p[1] + " 已关联到账号 " + p[0]);
                        break;
                    }
                case "扫码上传":
                    {
                        // 扫码上传 <扫码id> <文件>：手机扫码上传了这个文件
                        var p = 其余.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                        if (p.Length < 2)
                            throw new ArgumentException("用法：扫码上传 <扫码id> <文件>");
                        服务器数据.日志(服务器数据.扫码上传(int.Parse(p[0]), File.ReadAllBytes(p[1]), Path.GetExtension(p[1])));
                        break;
                    }
                case "踢出":
                    {
                        // 踢出 <wxid> <理由>
                        var p = 其余.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                        var h = 服务器数据.找会话(p.Length > 0 ? p[0] : null);
                        if (h == null)
                            throw new ArgumentException("没有这个账号的会话");
                        var 理由 = p.Length > 1 ? p[1] : "服务器要求退出";
                        服务器数据.回调(h, c => c.退出软件(理由), "退出软件");
                        服务器数据.日志("已要求 " + h.id + " 退出");
                        break;
                    }
                case "用户":
                    lock (服务器数据.锁)
                    {
                        foreach (var u in 服务器数据.用户s.Values)
                            服务器数据.日志("用户 " + u.wxid + " 微信号 " + u.微信号 + " 昵称 " + u.昵称 + " 推荐人 " + u.推荐人wxid
                                + " 使用期 " + u.使用期.TotalDays.ToString("0.00") + "天" + (服务器数据.会话s.ContainsKey(u.wxid) ? " 在线" : ""));
                    }
                    服务器数据.日志("推送连接：" + string.Join("，", 推送服务.在线账号()));
                    break;
                case "退出":
                    服务器数据.日志("服务器退出");
                    会话[] 会话s;
                    lock (服务器数据.锁)
                        会话s = 服务器数据.会话s.Values.ToArray();
                    foreach (var h in 会话s)
                    {
                        try { if (h.通道可用) h.回调.服务器退出(); }
                        catch (Exception) { }
                    }
                    推送服务.停止();
                    文件网站.停止();
                    try { 服务.Close(TimeSpan.FromSeconds(3)); } catch (Exception) { 服务.Abort(); }
                    return false;
                case "帮助":
                    Console.WriteLine("收入 <wxid> <类型> <流水号> <付款者id> [备注]   推送一笔收入消息（wxid 为 - 时发给没有登记账号的连接）");
                    Console.WriteLine("扫码 <wxid> <类型>                              推送收款码扫码通知（wxid 为 - 时给没有绑定微信的账号）");
                    Console.WriteLine("关联 <wxid> <商户编号>                          商户用支付宝扫了关联二维码：把商家支付宝关联到账号（wxid 为 - 同上）");
                    Console.WriteLine("扫码上传 <扫码id> <文件>                        把文件当作手机扫码上传的文件发给客户端");
                    Console.WriteLine("踢出 <wxid> [理由]                              要求客户端退出");
                    Console.WriteLine("用户                                            列出用户与连接");
                    Console.WriteLine("退出                                            通知客户端后结束");
                    break;
                default:
                    服务器数据.日志("不认识的命令（输入“帮助”）:" + 段[0]);
                    break;
            }
            return true;
        }
    }
}
