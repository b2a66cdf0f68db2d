using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

// 厂商服务器的推送连接（TCP）。主程序的 收钱快报服务 与 stubs/供应商服务器（厂商服务器的替身）共用这一个文件。
namespace 收钱快报
{
    /// <summary>
    /// 推送连接里每条消息的类型（消息的第一个字节）
    /// </summary>
    public enum 消息类型 : byte
    {
        /// <summary>客户端 → 服务器，服务器原样回一个；无字段</summary>
        心跳 = 0,
        /// <summary>客户端 → 服务器：string wxid，之后发给这个账号的消息走这条连接</summary>
        登记 = 1,
        /// <summary>服务器 → 客户端：string 类型, string 流水号, string 付款者id, string 备注（由 消息处理.处理消息 处理）</summary>
        一笔收入消息 = 2,
        /// <summary>服务器 → 客户端：无字段（由 消息处理.处理消息 处理）</summary>
        收入地址 = 3,
        /// <summary>服务器 → 客户端：充值二维码已被扫；无字段</summary>
        完成扫码 = 4,
        /// <summary>服务器 → 客户端：充值订单取消或过期；无字段</summary>
        取消付款 = 5,
        /// <summary>服务器 → 客户端：int 实际充值天数</summary>
        充值完成 = 6,
        /// <summary>服务器 → 客户端：string 类型（顾客扫了合并收款码）</summary>
        收款码扫码通知 = 7,
        /// <summary>客户端 → 服务器：正在显示充值二维码；无字段</summary>
        开始充值 = 8,
        /// <summary>客户端 → 服务器：充值二维码已关闭；无字段</summary>
        结束充值 = 9,
        /// <summary>客户端 → 服务器：string 名称（如“某某头像”）</summary>
        获取图片 = 10,
        /// <summary>服务器 → 客户端：string 名称, byte[] 图片（没有时长度为 0）</summary>
        图片 = 11,
        /// <summary>客户端 → 服务器：bool 开启（要不要收 收款码扫码通知）</summary>
        开启扫码提示 = 12,
        /// <summary>客户端 → 服务器：客户端要退出了；无字段</summary>
        退出 = 13,
    }

    /// <summary>
    /// 推送连接的一端。每条消息是一帧：4 字节小端的长度 N，然后 N 字节内容；
    /// 内容的第一个字节是 消息类型，后面依次是各字段：
    /// 字符串为 BinaryWriter 的格式（7 位变长编码的 UTF-8 字节数，再是 UTF-8 字节），
    /// int 为 4 字节小端，bool 为 1 字节，byte[] 为 4 字节小端长度再是内容。
    /// </summary>
    public class BSocket : IDisposable
    {
        public const int 最大消息长度 = 16 * 1024 * 1024;

        readonly TcpClient 连接;
        readonly NetworkStream 流;
        readonly object 发送锁 = new object();
        BinaryReader 当前消息;

        public BSocket(TcpClient 连接)
        {
            this.连接 = 连接;
            连接.NoDelay = true;
            流 = 连接.GetStream();
        }

        /// <summary>
        /// 最后收到消息的时间
        /// </summary>
        public DateTime 最后收到时间 { get; private set; } = DateTime.Now;

        /// <summary>
        /// 等到下一条消息，返回它的类型，之后用 Read... 依次读它的字段。连接断开时抛出异常
        /// </summary>
        public 消息类型 读消息()
        {
            var 头 = 读满(4);
            int 长度 = 头[0] | 头[1] << 8 | 头[2] << 16 | 头[3] << 24;
            if (长度 < 1 || 长度 > 最大消息长度)
                throw new InvalidDataException("推送消息长度不对:" + 长度);
            当前消息 = new BinaryReader(new MemoryStream(读满(长度)), Encoding.UTF8);
            最后收到时间 = DateTime.Now;
            return (消息类型)当前消息.ReadByte();
        }

        public string ReadString() => 当前消息.ReadString();
        public int ReadInt32() => 当前消息.ReadInt32();
        public bool ReadBoolean() => 当前消息.ReadBoolean();
        public byte[] ReadBytes() => 当前消息.ReadBytes(当前消息.ReadInt32());

        /// <summary>
        /// 发一条消息；字段可以是 string（null 当作空串）、int、bool、byte[]。可以在多个线程里同时调用
        /// </summary>
        public void 发送(消息类型 类型, params object[] 字段)
        {
            var 内容 = new MemoryStream();
            var w = new BinaryWriter(内容, Encoding.UTF8);
            w.Write(0);
            w.Write((byte)类型);
            foreach (var 值 in 字段)
            {
                switch (值)
                {
                    case null: w.Write(""); break;
                    case string s: w.Write(s); break;
                    case int i: w.Write(i); break;
                    case bool b: w.Write(b); break;
                    case byte[] bs: w.Write(bs.Length); w.Write(bs); break;
                    default: throw new ArgumentException("推送消息不能带这种字段:" + 值.GetType().Name);
                }
            }
            w.Flush();
            var 帧 = 内容.ToArray();
            int 长度 = 帧.Length - 4;
            帧[0] = (byte)长度; 帧[1] = (byte)(长度 >> 8); 帧[2] = (byte)(长度 >> 16); 帧[3] = (byte)(长度 >> 24);
            lock (发送锁)
                流.Write(帧, 0, 帧.Length);
        }

        byte[] 读满(int 长度)
        {
            var bs = new byte[长度];
            for (int 已读 = 0; 已读 < 长度;)
            {
                int n = 流.Read(bs, 已读, 长度 - 已读);
                if (n <= 0) throw new EndOfStreamException("推送连接已断开");
                已读 += n;
            }
            return bs;
        }

        public void Close() => 连接.Close();

        public void Dispose() => Close();
    }
}
