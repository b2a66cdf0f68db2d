using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Runtime.Serialization;

// 厂商云服务器的服务协定（双工）。主程序与 stubs/供应商服务器（厂商服务器的替身）共用这一个文件。
namespace 收钱快报.ServiceReference2
{
    /// <summary>
    /// 厂商服务器提供的操作；id 是软件账号（微信的 wxid）
    /// </summary>
    [ServiceContract(Namespace = "http://收钱快报/服务", SessionMode = SessionMode.Required, CallbackContract = typeof(IServerCallback))]
    public interface 服务客户端
    {
        #region 登录与会话
        /// <summary>
        /// 登录：新账号登记推荐人；同一账号再登录时，先前的会话收到 挤出
        /// </summary>
        [OperationContract]
        登陆返回值 登陆(string id, string 微信号, string 昵称, string 手机号, string 推荐人微信号, int 版本号);

        /// <summary>
        /// 心跳，返回下一次心跳的间隔毫秒数（-2 要求更新后退出，-3 要求立即结束）
        /// </summary>
        [OperationContract]
        int 心跳(string id);

        /// <summary>
        /// 会员剩余时长（负数表示已到期）
        /// </summary>
        [OperationContract]
        TimeSpan 取会员时长(string id);

        [OperationContract(IsOneWay = true)]
        void 退出(string id);

        [OperationContract]
        void 卸载(string id);

        [OperationContract]
        void 上传设置(string id, string 名称, string 值);

        [OperationContract]
        void 设置状态(string id, string 名称, string 状态);

        /// <summary>
        /// 申请多开一个账号（如第二个支付宝），会员才可以
        /// </summary>
        [OperationContract]
        bool 多开账号(string id, string 账号);

        /// <summary>
        /// 多少秒没有心跳，服务器就把这个会话当作已关闭
        /// </summary>
        [OperationContract]
        void 设置关闭倒计时时间(string id, int 秒);

        /// <summary>
        /// 上传收款金额统计，返回累计的余额
        /// </summary>
        [OperationContract]
        float 上传统计金额(string id, float 金额);

        /// <summary>
        /// 授权模式下按商户上传金额统计，返回还没有记上的金额（记上了为 0）
        /// </summary>
        [OperationContract]
        decimal 上传授权统计金额(string id, string 商户编号, string 商户编号2, decimal 金额);
        #endregion

        #region 充值
        [OperationContract]
        充值选择表类 充值选择表(string id);

        /// <summary>
        /// 下单充值，返回付款二维码；付款结果由回调 完成扫码/充值天数完成/取消付款 通知
        /// </summary>
        [OperationContract]
        充值返回值 充值(string id, int 天数);

        [OperationContract]
        void 取消充值(string id);

        /// <summary>
        /// 用充值卡的卡号续费，返回给用户看的结果（时长记在服务器上，客户端再取会员时长）
        /// </summary>
        [OperationContract]
        string 卡号充值(string id, string 卡号);

        /// <summary>
        /// 把本账号剩余的会员时长转给另一个微信号（微信号或 wxid），返回给用户看的结果
        /// </summary>
        [OperationContract]
        string 转让会员(string id, string 对方微信号);
        #endregion

        #region 推广与用户
        [OperationContract]
        分享说明返回值 取分享说明(string id);

        [OperationContract]
        推广人数据 取推荐人数据(string id);

        /// <summary>
        /// 起始时间之后的收益记录
        /// </summary>
        [OperationContract]
        收益记录类[] 取收益记录(string id, DateTime 起始时间);

        /// <summary>
        /// 起始时间之后注册的、推荐人是 id 的用户
        /// </summary>
        [OperationContract]
        用户类[] 取用户s(string id, DateTime 起始时间);

        /// <summary>
        /// 按微信号或 wxid 查询用户，没有注册时返回 null
        /// </summary>
        [OperationContract]
        用户类 查询用户(string id, string 微信号);

        /// <summary>
        /// 把还没有推荐人的用户的推荐人改为 id，返回给用户看的结果
        /// </summary>
        [OperationContract]
        string 自助修改推荐人(string id, string 微信号);

        [OperationContract]
        天数排行记录[] 天数排行榜(string id);

        [OperationContract]
        用户广告信息 获取用户广告信息(string id);

        [OperationContract]
        bool 保存用户广告信息(string id, 用户广告信息 信息);
        #endregion

        #region 收款通道
        /// <summary>
        /// 所有客户端上传的收款通道（公众号通知的解析结果）
        /// </summary>
        [OperationContract]
        收款通道列表[] 下载收款通道(string id);

        [OperationContract]
        void 上传收款通道(string id, 收款通道列表 通道);

        /// <summary>
        /// 已关联的商家支付宝的商户编号，没有关联时返回 null
        /// </summary>
        [OperationContract]
        string 取商家收款接口信息(string id);
        #endregion

        #region 文件
        /// <summary>
        /// 保存文件，返回它的网址
        /// </summary>
        [OperationContract]
        string 上传文件(string id, byte[] 内容, string 文件名);

        /// <summary>
        /// 按相对路径（如 bin/x86/sqlite3.dll）取文件，没有时返回 null
        /// </summary>
        [OperationContract]
        byte[] 下载文件(string id, string 路径);

        /// <summary>
        /// 文件夹里（含子文件夹）所有文件的相对路径，以 / 分隔
        /// </summary>
        [OperationContract]
        string[] 取文件夹文件列表(string id, string 路径);

        /// <summary>
        /// 申请一个扫码上传文件的编号；手机上传后由回调 扫码获取文件扫码成功/处理扫码获取文件 送来
        /// </summary>
        [OperationContract]
        int 申请扫码获取文件(string id, string 类型, string 备注);

        [OperationContract]
        void 结束扫码获取文件(string id, int 扫码id);
        #endregion

        #region 语音与版本
        /// <summary>
        /// 语音合成，返回 WAV（16 kHz 单声道 16 位 PCM）
        /// </summary>
        [OperationContract]
        byte[] 取讯飞语音合成文件(string 文本, string 发音人, int 语速, int 音调, int 音量);

        [OperationContract]
        最新版本信息类 取最新版本信息(string id, int 版本号);
        #endregion
    }

    /// <summary>
    /// 服务器回调客户端（由 收钱快报.服务器回调接口实现 实现）
    /// </summary>
    public interface IServerCallback
    {
        [OperationContract(IsOneWay = true)]
        void 充值天数完成(int 实际充值天数);

        [OperationContract(IsOneWay = true)]
        void 取消付款();

        [OperationContract(IsOneWay = true)]
        void 完成扫码();

        [OperationContract(IsOneWay = true)]
        void 挤出();

        [OperationContract(IsOneWay = true)]
        void 收款码扫码通知(string 类型, float 金额, string 备注);

        [OperationContract(IsOneWay = true)]
        void 服务器退出();

        [OperationContract(IsOneWay = true)]
        void 退出软件(string 理由);

        [OperationContract(IsOneWay = true)]
        void 处理扫码获取文件(int id, byte[] bs);

        [OperationContract(IsOneWay = true)]
        void 扫码获取文件扫码成功(int id);

        [OperationContract(IsOneWay = true)]
        void 商家收款码扫码通知(string wxid, string 类型, float 金额, string 流水号, string 备注);
    }

    /// <summary>
    /// 服务客户端 的双工客户端
    /// </summary>
    public class ServerClient : DuplexClientBase<服务客户端>, 服务客户端
    {
        /// <summary>
        /// 服务在服务器上的路径：net.tcp://主机:端口/服务客户端
        /// </summary>
        public const string 服务路径 = "服务客户端";

        public ServerClient(InstanceContext 回调, Binding 绑定, EndpointAddress 地址) : base(回调, 绑定, 地址)
        {
        }

        /// <summary>
        /// 客户端与服务器用同一个绑定：net.tcp，不加密；文件与语音可能较大，放宽消息大小
        /// </summary>
        public static Binding 创建绑定()
        {
            var 绑定 = new NetTcpBinding(SecurityMode.None)
            {
                MaxReceivedMessageSize = 64 * 1024 * 1024,
                MaxBufferSize = 64 * 1024 * 1024,
                OpenTimeout = TimeSpan.FromSeconds(15),
                SendTimeout = TimeSpan.FromSeconds(60),
                // 心跳至少每分钟一次，这里放宽，免得会话因为一时空闲被关掉
                ReceiveTimeout = TimeSpan.FromHours(24),
            };
            绑定.ReaderQuotas.MaxArrayLength = int.MaxValue;
            绑定.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            绑定.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            return 绑定;
        }

        public static Uri 取服务地址(string 主机, int 端口) => new Uri("net.tcp://" + 主机 + ":" + 端口 + "/" + 服务路径);

        public 登陆返回值 登陆(string id, string 微信号, string 昵称, string 手机号, string 推荐人微信号, int 版本号) => Channel.登陆(id, 微信号, 昵称, 手机号, 推荐人微信号, 版本号);
        public int 心跳(string id) => Channel.心跳(id);
        public TimeSpan 取会员时长(string id) => Channel.取会员时长(id);
        public void 退出(string id) => Channel.退出(id);
        public void 卸载(string id) => Channel.卸载(id);
        public void 上传设置(string id, string 名称, string 值) => Channel.上传设置(id, 名称, 值);
        public void 设置状态(string id, string 名称, string 状态) => Channel.设置状态(id, 名称, 状态);
        public bool 多开账号(string id, string 账号) => Channel.多开账号(id, 账号);
        public void 设置关闭倒计时时间(string id, int 秒) => Channel.设置关闭倒计时时间(id, 秒);
        public float 上传统计金额(string id, float 金额) => Channel.上传统计金额(id, 金额);
        public decimal 上传授权统计金额(string id, string 商户编号, string 商户编号2, decimal 金额) => Channel.上传授权统计金额(id, 商户编号, 商户编号2, 金额);
        public 充值选择表类 充值选择表(string id) => Channel.充值选择表(id);
        public 充值返回值 充值(string id, int 天数) => Channel.充值(id, 天数);
        public void 取消充值(string id) => Channel.取消充值(id);
        public string 卡号充值(string id, string 卡号) => Channel.卡号充值(id, 卡号);
        public string 转让会员(string id, string 对方微信号) => Channel.转让会员(id, 对方微信号);
        public 分享说明返回值 取分享说明(string id) => Channel.取分享说明(id);
        public 推广人数据 取推荐人数据(string id) => Channel.取推荐人数据(id);
        public 收益记录类[] 取收益记录(string id, DateTime 起始时间) => Channel.取收益记录(id, 起始时间);
        public 用户类[] 取用户s(string id, DateTime 起始时间) => Channel.取用户s(id, 起始时间);
        public 用户类 查询用户(string id, string 微信号) => Channel.查询用户(id, 微信号);
        public string 自助修改推荐人(string id, string 微信号) => Channel.自助修改推荐人(id, 微信号);
        public 天数排行记录[] 天数排行榜(string id) => Channel.天数排行榜(id);
        public 用户广告信息 获取用户广告信息(string id) => Channel.获取用户广告信息(id);
        public bool 保存用户广告信息(string id, 用户广告信息 信息) => Channel.保存用户广告信息(id, 信息);
        public 收款通道列表[] 下载收款通道(string id) => Channel.下载收款通道(id);
        public void 上传收款通道(string id, 收款通道列表 通道) => Channel.上传收款通道(id, 通道);
        public string 取商家收款接口信息(string id) => Channel.取商家收款接口信息(id);
        public string 上传文件(string id, byte[] 内容, string 文件名) => Channel.上传文件(id, 内容, 文件名);
        public byte[] 下载文件(string id, string 路径) => Channel.下载文件(id, 路径);
        public string[] 取文件夹文件列表(string id, string 路径) => Channel.取文件夹文件列表(id, 路径);
        public int 申请扫码获取文件(string id, string 类型, string 备注) => Channel.申请扫码获取文件(id, 类型, 备注);
        public void 结束扫码获取文件(string id, int 扫码id) => Channel.结束扫码获取文件(id, 扫码id);
        public byte[] 取讯飞语音合成文件(string 文本, string 发音人, int 语速, int 音调, int 音量) => Channel.取讯飞语音合成文件(文本, 发音人, 语速, 音调, 音量);
        public 最新版本信息类 取最新版本信息(string id, int 版本号) => Channel.取最新版本信息(id, 版本号);
    }

    #region 数据协定
    /// <summary>
    /// 登录的结果
    /// </summary>
    [DataContract(Namespace = "http://收钱快报/数据")]
    public class 登陆返回值
    {
        /// <summary>
        /// 会员剩余时长；小于零是已到期（免费版）
        /// </summary>
        [DataMember] public TimeSpan 使用期 { get; set; }
        /// <summary>
        /// 心跳间隔毫秒数；-2 要求更新后退出，-3 要求立即结束
        /// </summary>
        [DataMember] public int 心跳时间间隔 { get; set; }
        /// <summary>
        /// 0 为默认收费方式（扫码充值）
        /// </summary>
        [DataMember] public int 收费方式 { get; set; }
        [DataMember] public string 推广人说明 { get; set; }
        /// <summary>
        /// 联系客服的网址；以汉字开头时是免费版播报的短语
        /// </summary>
        [DataMember] public string 联系方式链接 { get; set; }
        /// <summary>
        /// 广告出现的机会为 1/广告率（客户端再乘 100）
        /// </summary>
        [DataMember] public int 广告率 { get; set; }
        [DataMember] public string 软件名称 { get; set; }
        /// <summary>
        /// 取网络时间的网址（应答头里的 Date）
        /// </summary>
        [DataMember] public string 时间网址 { get; set; }
    }

    /// <summary>
    /// 收款通道（服务器上共享的公众号通知解析结果；本地表是 收款播报.收款通道列表）
    /// </summary>
    [DataContract(Namespace = "http://收钱快报/数据")]
    public class 收款通道列表
    {
        [DataContract(Namespace = "http://收钱快报/数据")]
        public enum 通道类型
        {
            [EnumMember] 普通微信消息通道,
        }
        [DataMember] public string 来源昵称 { get; set; }
        [DataMember] public string 消息标题_wxid { get; set; }
        [DataMember] public string 所属wxid { get; set; }
        [DataMember] public string 已解析原消息 { get; set; }
        [DataMember] public string 未解析原消息 { get; set; }
        [DataMember] public DateTime 更新时间 { get; set; }
        [DataMember] public bool 开启监控并记录 { get; set; }
        [DataMember] public 通道类型 类型 { get; set; }
    }

    /// <summary>
    /// 充值选项：告知[0] 是说明文字；选项/说明/天数 按下标一一对应（四项）
    /// </summary>
    [DataContract(Namespace = "http://收钱快报/数据")]
    public class 充值选择表类
    {
        [DataMember] public string[] 告知 { get; set; }
        [DataMember] public string[] 选项 { get; set; }
        [DataMember] public string[] 说明 { get; set; }
        [DataMember] public int[] 天数 { get; set; }
    }

    /// <summary>
    /// 充值下单的结果
    /// </summary>
    [DataContract(Namespace = "http://收钱快报/数据")]
    public class 充值返回值
    {
        /// <summary>
        /// 付款二维码（PNG）
        /// </summary>
        [DataMember] public byte[] 二维码 { get; set; }
        [DataMember] public float 金额 { get; set; }
    }

    [DataContract(Namespace = "http://收钱快报/数据")]
    public class 分享说明返回值
    {
        [DataMember] public string 说明 { get; set; }
        [DataMember] public TimeSpan 会员timeSpan { get; set; }
    }

    [DataContract(Namespace = "http://收钱快报/数据")]
    public class 推广人数据
    {
        [DataMember] public int 推荐用户数 { get; set; }
        [DataMember] public string 推广说明 { get; set; }
    }

    /// <summary>
    /// 收益记录；类型 是 充值消耗记录类.充值原因 的值。客户端把它复制成同名表存进 SQLite
    /// </summary>
    [DataContract(Namespace = "http://收钱快报/数据")]
    public class 收益记录类
    {
        [DataMember] public DateTime 日期 { get; set; }
        [DataMember] public string wxid { get; set; }
        [DataMember] public int 类型 { get; set; }
        [DataMember] public float 金额 { get; set; }
    }

    /// <summary>
    /// 软件用户；客户端按 注册日期 同步到同名表
    /// </summary>
    [DataContract(Namespace = "http://收钱快报/数据")]
    public class 用户类
    {
        [DataMember] public string wxid { get; set; }
        [DataMember] public string 推荐人wxid { get; set; }
        [DataMember] public DateTime 注册日期 { get; set; }
    }

    [DataContract(Namespace = "http://收钱快报/数据")]
    public class 天数排行记录
    {
        [DataMember] public string wxid { get; set; }
        [DataMember] public int 天数 { get; set; }
    }

    /// <summary>
    /// 手机收款页面上的广告
    /// </summary>
    [DataContract(Namespace = "http://收钱快报/数据")]
    public class 用户广告信息
    {
        [DataMember] public string 广告图片链接 { get; set; }
    }
    #endregion
}
