using System;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace 收钱快报
{
    /// <summary>
    /// 与厂商服务器的推送连接（TCP，主机是 在线服务.服务器主机，端口是 在线服务.推送端口，格式见 BSocket）：
    /// 登记 wxid 以后，服务器把收款、充值、扫码提示、图片推过来。断开后自动重连
    /// </summary>
    public class 收钱快报服务
    {
        public static 收钱快报服务 def = new 收钱快报服务();

        #region 启动时接上的处理函数（启动.填入功能函数接口）
        public static Action 完成扫码, 取消付款;
        public static Action<int> 充值完成;
        /// <summary>
        /// 连上服务器后，合并收款码要扫码提示时，用它重新开启扫码提示
        /// </summary>
        public static Func<bool, bool> 主窗口类开启扫码提示服务;
        public static Action<string> 收款码扫码通知;
        public static Func<bool> 合并收款码扫码通知;
        /// <summary>
        /// 这里不处理的消息（一笔收入消息、收入地址）交给它；返回 false 表示它也不认识
        /// </summary>
        public static Func<BSocket, 消息类型, bool> 外部处理;
        #endregion

        string wxid;
        volatile BSocket 连接;
        Thread 接收线程;
        volatile bool 已退出;
        readonly object 锁 = new object();
        readonly AutoResetEvent 重连信号 = new AutoResetEvent(false);

        /// <summary>
        /// 用这个账号登记推送连接；还没有连接时开始连接
        /// </summary>
        public static void SetWxid(string wxid) => def.登记(wxid);

        /// <summary>
        /// 发心跳；连接断了就马上重连
        /// </summary>
        public static void 心跳() => def.发心跳();

        public static void 退出() => def.关闭();

        /// <summary>
        /// 开启或关闭收款码扫码通知（主窗口类.开启扫码提示服务 用它）；没有连上服务器时返回 false
        /// </summary>
        public static bool 开启扫码提示(bool 开启) => def.发送(消息类型.开启扫码提示, 开启);

        /// <summary>
        /// 告诉服务器正在显示充值二维码，付款结果从这条连接推过来
        /// </summary>
        public void 开始充值() => 发送(消息类型.开始充值);

        public void 结束充值() => 发送(消息类型.结束充值);

        /// <summary>
        /// 向服务器要图片（如“某某头像”），收到后放进 数据库.缓存图片
        /// </summary>
        public void 获取image(string 名称) => 发送(消息类型.获取图片, 名称);

        void 登记(string wxid)
        {
            lock (锁)
            {
                已退出 = false;
                bool 在接收 = 接收线程 != null && 接收线程.IsAlive;
                if (this.wxid == wxid && 在接收)
                    return;
                this.wxid = wxid;
                // 换了账号：断开旧连接，接收线程用新账号重连
                连接?.Close();
                重连信号.Set();
                if (!在接收)
                {
                    接收线程 = new Thread(接收循环) { IsBackground = true, Name = "收钱快报服务" };
                    接收线程.Start();
                }
            }
        }

        void 接收循环()
        {
            int 失败次数 = 0;
            while (!已退出)
            {
                BSocket b = null;
                try
                {
                    var tcp = new TcpClient();
                    tcp.Connect(在线服务.服务器主机, 在线服务.推送端口);
                    b = new BSocket(tcp);
                    b.发送(消息类型.登记, wxid);
                    连接 = b;
                    失败次数 = 0;
                    if (合并收款码扫码通知?.Invoke() == true)
                        主窗口类开启扫码提示服务?.Invoke(true);
                    while (!已退出)
                        处理(b, b.读消息());
                }
                catch (Exception)
                {
                    // 连不上或断开了：等一会儿重连，连续失败时等得更久（最长一分钟），心跳时会提前重连
                    失败次数++;
                }
                finally
                {
                    if (连接 == b)
                        连接 = null;
                    b?.Close();
                }
                if (!已退出)
                    重连信号.WaitOne(TimeSpan.FromSeconds(Math.Min(失败次数, 12) * 5));
            }
        }

        void 处理(BSocket b, 消息类型 类型)
        {
            // 处理函数出错只记下来，不断开连接
            try
            {
                switch (类型)
                {
                    case 消息类型.心跳:
                        break;
                    case 消息类型.完成扫码:
                        完成扫码?.Invoke();
                        break;
                    case 消息类型.取消付款:
                        取消付款?.Invoke();
                        break;
                    case 消息类型.充值完成:
                        充值完成?.Invoke(b.ReadInt32());
                        break;
                    case 消息类型.收款码扫码通知:
                        收款码扫码通知?.Invoke(b.ReadString());
                        break;
                    case 消息类型.图片:
                        收到图片(b.ReadString(), b.ReadBytes());
                        break;
                    default:
                        if (外部处理?.Invoke(b, 类型) != true)
                            公共功能.添加日志("收钱快报服务", "不认识的推送消息:" + 类型);
                        break;
                }
            }
            catch (Exception ex)
            {
                公共功能.记录异常(ex, "推送消息" + 类型);
            }
        }

        static void 收到图片(string 名称, byte[] 图片)
        {
            // 服务器没有这张图时长度为 0：缓存里留着 null，表示已经要过
            if (图片.Length == 0)
                return;
            数据库.缓存图片.Set(名称, Image.FromStream(new MemoryStream(图片)));
        }

        bool 发送(消息类型 类型, params object[] 字段)
        {
            var b = 连接;
            if (b == null)
                return false;
            try
            {
                b.发送(类型, 字段);
                return true;
            }
            catch (Exception)
            {
                b.Close();
                return false;
            }
        }

        void 发心跳()
        {
            if (!发送(消息类型.心跳))
                重连信号.Set();
        }

        void 关闭()
        {
            发送(消息类型.退出);
            已退出 = true;
            连接?.Close();
            重连信号.Set();
        }
    }
}
