using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Drawing;


using 收钱快报;

// 框架,应用程序类
namespace 收钱快报
{
    // 软件的调用
    public class 实现
    {
        public static T 创建通道<T>(object 回调)
        {
            Type t = typeof(T);
            // 第一个参数,其实就是监听的uri,唯一的一个字符串
            // 第二个为回调对象
            return WWWCF.创建连接通道<T>("net.pipe://localhost/" + t.Name, 回调);

        }




    }

    public interface I到账通知接口
    {
        [OperationContract]
        void 处理到账通知(float 金额, string wxid, string 昵称);
    }

    /// <summary>
    /// CallbackContract makes this contract duplex: the service can call I支付宝接口 members on the
    /// client that opened the channel. That is why 创建通道 takes a callback object.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(I支付宝接口))]
    public interface I接口
    {

        [OperationContract]
        string 获取id();

        [OperationContract]
        string 获取主进程路径();

        [OperationContract]
        void 收款处理(string 订单号, string 时间, string 金额, string 优惠金额, string 类型, string 付款人, string 汇总, string 备注, string 留言, string 状态, string id, string 流水号, string 手续费, string 收款人id, string 收款人, string 付款方式);

        /// <summary>
        /// One-way calls return once the message is sent, so the caller gets no reply. The default
        /// argument values are filled in by the caller's compiler.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void 提醒(string 内容, Image 图像 = null, bool 语音 = true);

        [OperationContract(IsOneWay = true)]
        void 设置支付宝汇总(string 内容, int 笔数, float 金额);

        [OperationContract]
        int 通知状态(string paytype, string account, string Status);

        [OperationContract]
        int 执行SQLite(string 语句);

        [OperationContract]
        bool 是否可保存设置();

        [OperationContract]
        bool 是否隐藏阿里旺旺();

        [OperationContract]
        bool 询问是否(string 内容);



        [OperationContract]
        bool 订阅到账通知();

        [OperationContract]
        void 支付宝心跳(TimeSpan 时间间隔);

        [OperationContract(IsOneWay = true)]
        void 支付宝多开();

        [OperationContract(IsOneWay = true)]
        void 支付宝登录成功(string id, string 昵称, string 图像, string 邮箱);

        [OperationContract(IsOneWay = true)]
        void 记录异常(string 类型, string 异常, string 堆栈);

        [OperationContract(IsOneWay = true)]
        void 上传设置(Dictionary<string, string> o);

    }

    public interface I支付宝接口
    {
        [OperationContract]
        bool 更新();


        [OperationContract]
        int Get进程Id();

        [OperationContract(IsOneWay = true)]
        void 退出();

        [OperationContract(IsOneWay = true)]
        void 隐藏阿里旺旺(bool b);

        [OperationContract(IsOneWay = true)]
        void 设置登陆url(string b);

        [OperationContract(IsOneWay = true)]
        void 显示窗口(bool b);

        
        /// <summary>
        /// Unlike the one-way callbacks above, this call waits for the client to return its string.
        /// </summary>
        [OperationContract]
        string 到账通知(float 金额, string wxid, string 昵称, 到账类型 类型);

    }

    /// <summary>
    /// Members take the implicit values 0 to 4 in declaration order.
    /// </summary>
    public enum 到账类型
    {
        扫码,
        取消扫码,
        到账,
        取消付款,
        微信到账,
    }
}
