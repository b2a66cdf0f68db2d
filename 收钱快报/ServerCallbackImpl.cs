using System.ServiceModel;

namespace 收钱快报
{
    /// <summary>
    /// Runs on WCF threads, possibly concurrently, never on the UI thread, so the handlers it calls
    /// must cope with that.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class 服务器回调接口实现 : ServiceReference2.IServerCallback
    {
        public void 充值天数完成(int 实际充值天数)
        {
            窗口.充值.充值完成(实际充值天数);
        }

        public void 取消付款()
        {
            窗口.充值.取消付款();
        }

        public void 完成扫码()
        {
            窗口.充值.完成扫码();

        }

        public void 挤出()
        {
            // The prompts wait for the user on a thread of their own: on Mono the duplex channel reads no
            // further message, not even the reply to a call the UI thread waits for, until a callback returns.
            功能函数.后台线程(被挤出);
        }

        static void 被挤出()
        {
            // Cleared first so loops that poll 正常运行, such as the Alipay heartbeat loop, stop.
            主窗口类.正常运行 = false;
            主窗口类.信息框("账号被强制挤出");
            主窗口类.Def.退出软件Invoke();
        }

        public void 收款码扫码通知(string 类型, float 金额, string 备注)
        {
            主窗口类.收款码扫码通知(类型);
        }

        public void 服务器退出()
        {
            ServiceInvoke.关闭();
        }

        public void 退出软件(string 理由)
        {
            // Shows the reason, then takes the same exit path as a forced logout.
            功能函数.后台线程(() => { 主窗口类.信息框(理由); 被挤出(); });
        }

        public void 处理扫码获取文件(int id, byte[] bs)
        {
            选择文件.def?.接收图片(bs);
        }

        public void 扫码获取文件扫码成功(int id)
        {
            选择文件.def?.扫码成功();
        }

        public void 商家收款码扫码通知(string wxid,string 类型, float 金额, string 流水号, string 备注)
        {
            
        }
    }

    

  
}
