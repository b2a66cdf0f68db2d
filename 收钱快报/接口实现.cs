using System;
using System.Collections.Generic;
using System.Drawing;
using System.ServiceModel;
using System.Windows.Forms;
using 微信支付宝收款语音播报.Properties;

namespace 收钱快报
{
    /// <summary>
    /// 本机命名管道 WCF 服务（net.pipe://localhost/I接口，见 实现.创建通道）的服务端，给支付宝助手（支付宝.exe）用。
    /// 扫码、到账、取消扫码的通知转给订阅了的助手（I支付宝接口.到账通知）。
    /// </summary>
    public static class 接口实现
    {
        const string 地址 = "net.pipe://localhost/" + nameof(I接口);

        static ServiceHost 服务;
        static readonly List<I支付宝接口> 订阅者s = new List<I支付宝接口>();

        /// <summary>
        /// 打开服务（已打开时不做什么）。打开后自己连一次：连不上（如 Mono 的命名管道 WCF 不支持双工会话，
        /// 它的监听线程还会不停地往控制台写）就关掉服务并抛出异常
        /// </summary>
        public static void 打开()
        {
            if (服务 != null)
                return;
            var 主机 = WWWCF.OpenServer<I接口>(typeof(I接口服务), 地址);
            try
            {
                var 通道 = (IClientChannel)实现.创建通道<I接口>(new 自检回调());
                通道.Open();
                通道.Close();
            }
            catch (Exception)
            {
                主机.Abort();
                throw;
            }
            服务 = 主机;
        }

        /// <summary>打开服务时自己连接用的回调（这个连接不订阅，服务不会回调它）</summary>
        class 自检回调 : I支付宝接口
        {
            public bool 更新() => false;
            public int Get进程Id() => System.Diagnostics.Process.GetCurrentProcess().Id;
            public void 退出() { }
            public void 隐藏阿里旺旺(bool b) { }
            public void 设置登陆url(string b) { }
            public void 显示窗口(bool b) { }
            public string 到账通知(float 金额, string wxid, string 昵称, 到账类型 类型) => null;
        }

        internal static bool 订阅(I支付宝接口 回调)
        {
            lock (订阅者s)
                if (!订阅者s.Contains(回调))
                    订阅者s.Add(回调);
            return true;
        }

        public static void 扫码通知(float 金额, string wxid, string 昵称)
        {
            通知订阅者(金额, wxid, 昵称, 到账类型.扫码);
        }

        /// <summary>到账通知，返回助手们的回复（作收款记录的备注），没有回复为 null</summary>
        public static string 到账通知(float 金额, string wxid, string 昵称, 到账类型 类型)
        {
            return 通知订阅者(金额, wxid, 昵称, 类型);
        }

        public static void 取消扫码通知(float 金额, string wxid, string 昵称)
        {
            通知订阅者(金额, wxid, 昵称, 到账类型.取消扫码);
        }

        /// <summary>逐个通知订阅者；通道已断开（助手退出了）的移除</summary>
        static string 通知订阅者(float 金额, string wxid, string 昵称, 到账类型 类型)
        {
            I支付宝接口[] 订阅者;
            lock (订阅者s)
                订阅者 = 订阅者s.ToArray();
            string 结果 = null;
            foreach (var a in 订阅者)
            {
                try
                {
                    var 回复 = a.到账通知(金额, wxid, 昵称, 类型);
                    if (文本.is非空(回复))
                        结果 = 结果 == null ? 回复 : 结果 + "," + 回复;
                }
                catch (Exception ex)
                {
                    公共功能.添加日志("接口实现", "通知订阅者失败,已移除:" + ex.Message);
                    lock (订阅者s)
                        订阅者s.Remove(a);
                }
            }
            return 结果;
        }
    }

    /// <summary>
    /// I接口 的实现：每个助手的连接一个实例（本进程里也可以直接 new 来调用）
    /// </summary>
    [ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class I接口服务 : I接口
    {
        public string 获取id()
        {
            return 在线服务.id;
        }

        public string 获取主进程路径()
        {
            return Application.ExecutablePath;
        }

        /// <summary>助手收到的一笔收款，加进收款记录处理队列（去重、播报、保存）</summary>
        public void 收款处理(string 订单号, string 时间, string 金额, string 优惠金额, string 类型, string 付款人, string 汇总, string 备注, string 留言, string 状态, string id, string 流水号, string 手续费, string 收款人id, string 收款人, string 付款方式)
        {
            if (!DateTime.TryParse(时间, out DateTime 收款时间))
                收款时间 = 网络时间.Now;
            收款记录处理队列.def.添加收款(订单号, 收款时间, 金额, 优惠金额, 类型, 状态, 付款人, 汇总, 备注, 留言, id, 手续费, 流水号, 收款人id, 收款人, 付款方式);
        }

        public void 提醒(string 内容, Image 图像 = null, bool 语音 = true)
        {
            if (语音)
                主窗口类.提醒(内容, 图像);
            else
                主窗口类.提示(内容, 图像);
        }

        public void 设置支付宝汇总(string 内容, int 笔数, float 金额)
        {
            主窗口类.Def.执行(() => 主窗口类.Def.汇总控件容器.支付宝汇总控件.set(内容, 笔数, 金额));
        }

        public int 通知状态(string paytype, string account, string Status)
        {
            return 收款播报.运行状态通知?.Invoke(paytype, account, Status) ?? 0;
        }

        public int 执行SQLite(string 语句)
        {
            return 数据库.默认.Execute(语句);
        }

        public bool 是否可保存设置()
        {
            return !主窗口类.软件设置.禁止保存设置;
        }

        public bool 是否隐藏阿里旺旺()
        {
            return Settings.Default.隐藏支付宝及旺旺;
        }

        public bool 询问是否(string 内容)
        {
            return 主窗口类.信息框(内容);
        }

        public bool 订阅到账通知()
        {
            return 接口实现.订阅(OperationContext.Current.GetCallbackChannel<I支付宝接口>());
        }

        /// <summary>助手的心跳：记下它的连接，超过 时间间隔 没有下一次心跳就算超时（支付宝心跳维护 会重启它）</summary>
        public void 支付宝心跳(TimeSpan 时间间隔)
        {
            当前账号().心跳超时时间 = DateTime.Now + 时间间隔;
        }

        /// <summary>助手要再开一个支付宝账号：再启动一个助手进程</summary>
        public void 支付宝多开()
        {
            当前账号();
            支付宝账号 新账号;
            lock (支付宝账号.List)
                新账号 = 支付宝账号.添加();
            新账号.启动进程();
        }

        public void 支付宝登录成功(string id, string 昵称, string 图像, string 邮箱)
        {
            var a = 当前账号();
            a.Id = id;
            a.昵称 = 昵称;
            a.图像 = 图像;
            a.邮箱 = 邮箱;
            a.登录成功 = true;
            主窗口类.提示("支付宝" + 昵称 + "登录成功");
        }

        public void 记录异常(string 类型, string 异常, string 堆栈)
        {
            公共功能.记录异常(new Exception(类型 + ":" + 异常 + "\r\n" + 堆栈), "支付宝助手");
        }

        public void 上传设置(Dictionary<string, string> o)
        {
            foreach (var 项 in o)
                在线服务.上传设置(项.Key, 项.Value);
        }

        /// <summary>
        /// 调用者对应的支付宝账号：同一连接的；没有就是还没连接过的（刚启动的助手）；再没有就是 主。
        /// 助手不是本程序启动的（本程序重启过）时，这里先建好 主。
        /// </summary>
        static 支付宝账号 当前账号()
        {
            if (支付宝账号.List == null)
                支付宝账号.初始化();
            var 连接 = OperationContext.Current;
            string 会话 = 连接?.SessionId;
            lock (支付宝账号.List)
            {
                var a = 支付宝账号.List.Find(x => 会话 != null && x.Current != null && x.Current.SessionId == 会话)
                    ?? 支付宝账号.List.Find(x => x.Current == null)
                    ?? 支付宝账号.主;
                if (连接 != null)
                    a.Current = 连接;
                return a;
            }
        }
    }
}
