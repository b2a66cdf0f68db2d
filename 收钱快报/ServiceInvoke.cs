using System;
using System.Net.Sockets;
using System.ServiceModel;
using 收钱快报.ServiceReference2;

namespace 收钱快报
{
    /// <summary>
    /// 调用厂商服务器（ServiceReference2）：共用一个双工客户端（回调是 在线服务.服务端回调），
    /// 连接断开或出错后，下一次调用时重新连接。
    /// 一次只发一个请求：Mono 的双工通道上同时等着的两个请求会拿错对方的回复
    /// </summary>
    public static class ServiceInvoke
    {
        static readonly object 锁 = new object();
        static readonly object 请求锁 = new object();
        static ServerClient 客户端;

        /// <summary>
        /// 最近一次调用的异常，成功后清空；连不上服务器时是 EndpointNotFoundException
        /// </summary>
        public static Exception 异常 { get; private set; }

        /// <summary>
        /// 每新建一个连接加一；在线服务 据此知道服务器那边的会话换了，要重新登录
        /// </summary>
        internal static int 连接代;

        /// <summary>
        /// 现在有打开的连接
        /// </summary>
        internal static bool 已连接
        {
            get { lock (锁) return 客户端 != null && 客户端.State == CommunicationState.Opened; }
        }

        /// <summary>
        /// 调用服务器，失败时返回 default(T)（异常在 异常 里）
        /// </summary>
        public static T Invoke<T>(Func<服务客户端, T> 操作)
        {
            try
            {
                return 调用(操作);
            }
            catch (Exception ex)
            {
                if (!是通信异常(ex))
                    公共功能.记录异常(ex, "ServiceInvoke");
                return default(T);
            }
        }

        public static void Invoke(Action<服务客户端> 操作)
        {
            Invoke<object>(c =>
            {
                操作(c);
                return null;
            });
        }

        /// <summary>
        /// 调用服务器，失败时抛出异常
        /// </summary>
        internal static T 调用<T>(Func<服务客户端, T> 操作)
        {
            lock (请求锁)
            {
                var c = 取客户端();
                try
                {
                    var 结果 = 操作(c);
                    异常 = null;
                    return 结果;
                }
                catch (FaultException ex)
                {
                    // 服务器处理出错，连接还能用
                    异常 = ex;
                    throw;
                }
                catch (Exception ex)
                {
                    异常 = ex;
                    断开(c);
                    throw;
                }
            }
        }

        /// <summary>
        /// 连不上、断开、超时这类网络问题（不是服务器答的错误）
        /// </summary>
        internal static bool 是通信异常(Exception ex)
            => !(ex is FaultException) && (ex is CommunicationException || ex is TimeoutException || ex is SocketException || ex is ObjectDisposedException);

        static ServerClient 取客户端()
        {
            lock (锁)
            {
                if (客户端 != null && 客户端.State == CommunicationState.Opened)
                    return 客户端;
                中止(客户端);
                客户端 = null;
                if (在线服务.服务端回调 == null)
                    throw new InvalidOperationException("还没有设置 在线服务.服务端回调");
                var c = new ServerClient(在线服务.服务端回调, ServerClient.创建绑定(), 在线服务.服务地址);
                try
                {
                    c.Open();
                }
                catch (Exception ex)
                {
                    中止(c);
                    if (ex is SocketException)
                    {
                        异常 = new EndpointNotFoundException("连不上服务器:" + 在线服务.服务地址.Uri, ex);
                        throw 异常;
                    }
                    异常 = ex;
                    throw;
                }
                客户端 = c;
                连接代++;
                return c;
            }
        }

        static void 断开(ServerClient c)
        {
            lock (锁)
            {
                if (ReferenceEquals(c, 客户端))
                    客户端 = null;
            }
            中止(c);
        }

        /// <summary>
        /// 关掉连接（服务器退出、强制退出时）；之后再调用会重新连接
        /// </summary>
        public static void 关闭()
        {
            ServerClient c;
            lock (锁)
            {
                c = 客户端;
                客户端 = null;
            }
            中止(c);
        }

        /// <summary>
        /// 中止连接；Mono 上中止一个没有连上的客户端会再去连接并抛出异常，这里不管它
        /// </summary>
        static void 中止(ServerClient c)
        {
            if (c == null)
                return;
            try
            {
                c.Abort();
            }
            catch (Exception)
            {
            }
        }
    }
}
