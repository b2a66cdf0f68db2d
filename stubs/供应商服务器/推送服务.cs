// 厂商云服务器的替身：推送连接（TCP，格式见 收钱快报/BSocket.cs）。
// 客户端（收钱快报服务）连上后先发 登记(wxid)，之后服务器按账号把消息推过去。
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using 收钱快报;

namespace 供应商服务器
{
    static class 推送服务
    {
        /// <summary>
        /// 多久没有收到消息（客户端每分钟至少一次心跳）就关掉连接
        /// </summary>
        static readonly TimeSpan 空闲超时 = TimeSpan.FromMinutes(5);

        class 推送连接
        {
            public BSocket 连接;
            public string wxid;
            /// <summary>
            /// 客户端开启了收款码扫码通知
            /// </summary>
            public bool 扫码提示;
        }

        static TcpListener 监听;
        static readonly List<推送连接> 连接s = new List<推送连接>();

        public static void 启动(IPAddress 地址, int 端口)
        {
            监听 = new TcpListener(地址, 端口);
            // 重启时不被上次留下的 TIME_WAIT 连接挡住
            监听.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            监听.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient tcp;
                    try
                    {
                        tcp = 监听.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    new Thread(() => 服务(tcp)) { IsBackground = true, Name = "推送连接" }.Start();
                }
            }) { IsBackground = true, Name = "推送监听" }.Start();
        }

        public static void 停止() => 监听?.Stop();

        static void 服务(TcpClient tcp)
        {
            var c = new 推送连接 { 连接 = new BSocket(tcp) };
            lock (连接s)
                连接s.Add(c);
            try
            {
                while (true)
                {
                    var 类型 = c.连接.读消息();
                    switch (类型)
                    {
                        case 消息类型.登记:
                            c.wxid = c.连接.ReadString();
                            服务器数据.日志("推送连接登记 " + c.wxid);
                            break;
                        case 消息类型.心跳:
                            c.连接.发送(消息类型.心跳);
                            break;
                        case 消息类型.开始充值:
                            服务器数据.推送等待充值(c.wxid);
                            break;
                        case 消息类型.结束充值:
                            服务器数据.取消订单(c.wxid);
                            break;
                        case 消息类型.获取图片:
                            var 名称 = c.连接.ReadString();
                            c.连接.发送(消息类型.图片, 名称, 服务器数据.取图片(名称) ?? new byte[0]);
                            break;
                        case 消息类型.开启扫码提示:
                            c.扫码提示 = c.连接.ReadBoolean();
                            服务器数据.日志("扫码提示 " + c.wxid + " " + (c.扫码提示 ? "开启" : "关闭"));
                            break;
                        case 消息类型.退出:
                            return;
                        default:
                            服务器数据.日志("推送连接收到不认识的消息 " + 类型);
                            break;
                    }
                }
            }
            catch (Exception)
            {
                // 客户端断开了
            }
            finally
            {
                lock (连接s)
                    连接s.Remove(c);
                c.连接.Close();
            }
        }

        /// <summary>
        /// 推给这个账号的所有连接，返回发出去的连接数
        /// </summary>
        public static int 发送(string wxid, 消息类型 类型, params object[] 字段) => 发送给(c => c.wxid == wxid, 类型, 字段);

        /// <summary>
        /// 推收款码扫码通知给开启了扫码提示的连接，返回发出去的连接数
        /// </summary>
        public static int 发送扫码提示(string wxid, string 类型) => 发送给(c => c.wxid == wxid && c.扫码提示, 消息类型.收款码扫码通知, new object[] { 类型 });

        static int 发送给(Func<推送连接, bool> 条件, 消息类型 类型, object[] 字段)
        {
            推送连接[] 目标s;
            lock (连接s)
                目标s = 连接s.Where(条件).ToArray();
            int 个数 = 0;
            foreach (var c in 目标s)
            {
                try
                {
                    c.连接.发送(类型, 字段);
                    个数++;
                }
                catch (Exception)
                {
                    c.连接.Close();
                }
            }
            return 个数;
        }

        public static string[] 在线账号()
        {
            lock (连接s)
                return 连接s.Select(c => (c.wxid ?? "(未登记)") + (c.扫码提示 ? "（扫码提示）" : "")).ToArray();
        }

        public static void 关闭空闲连接()
        {
            推送连接[] 空闲s;
            lock (连接s)
                空闲s = 连接s.Where(c => DateTime.Now - c.连接.最后收到时间 > 空闲超时).ToArray();
            foreach (var c in 空闲s)
                c.连接.Close();
        }
    }
}
