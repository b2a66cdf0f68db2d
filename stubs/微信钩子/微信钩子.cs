// 替身：代替注入电脑版微信的钩子 DLL（厂商的 WeiXinDll.dll，不在本项目里）。
// 它像钩子一样找到收钱快报的隐藏窗口（类名“收钱快报窗口类名”），用 WM_COPYDATA 发送钩子会发的数据：
// 微信登录、收到的消息（微信支付收款通知、收款码扫码/到账/取消、好友转账）、微信退出。
// 标识与文本格式见 收钱快报/微信.cs 开头的说明。
//
// 用法：微信钩子.exe [--账号=wxid] 命令 参数…
//   登录 [wxid] [微信号] [昵称] [手机号] [进程]
//   收款 金额 [今日第几笔]            微信支付公众号的“收款到账通知”
//   扫码 金额 付款人wxid 昵称 [流水号]  收款码：顾客扫码（到账、取消 同样的参数）
//   到账 金额 付款人wxid 昵称 [流水号]
//   取消 金额 付款人wxid 昵称 [流水号]
//   转账 金额 付款人wxid [留言]        好友转账，待收款
//   退出 [wxid]
// 没有命令时：登录，再发一笔 0.01 元的收款通知。找不到收钱快报的窗口时返回 1。
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace 微信钩子
{
    public static class 钩子
    {
        public const string 接收窗口类名 = "收钱快报窗口类名";
        public const int 微信登录 = 23001, 微信退出 = 23002, 微信消息 = 23004;
        public const string 缺省账号 = "wxid_stubshop001";
        const string 微信支付 = "gh_f0a92aa7146c";
        const uint WM_COPYDATA = 0x004A;

        [StructLayout(LayoutKind.Sequential)]
        struct COPYDATASTRUCT { public IntPtr dwData; public int cbData; public IntPtr lpData; }

        [DllImport("user32", EntryPoint = "FindWindowW", CharSet = CharSet.Unicode, ExactSpelling = true)]
        static extern IntPtr FindWindow(string 类名, string 标题);
        [DllImport("user32", EntryPoint = "SendMessageW", ExactSpelling = true)]
        static extern IntPtr SendMessage(IntPtr hWnd, uint 消息, IntPtr wParam, IntPtr lParam);

        public static int Main(string[] args)
        {
            return 运行(args, 发送);
        }

        /// <summary>
        /// 执行命令行（见文件开头）；每条数据交给 投递(标识, 文本)，它返回 false 时停止并返回 1。
        /// 命令行程序用 发送；测试可以传自己的投递，比如把 打包 的结果交给 收钱快报.微信.win消息处理。
        /// </summary>
        public static int 运行(string[] 参数, Func<int, string, bool> 投递)
        {
            string 账号 = 缺省账号;
            int 起 = 0;
            if (参数.Length > 0 && 参数[0].StartsWith("--账号="))
            {
                账号 = 参数[0].Substring("--账号=".Length);
                起 = 1;
            }
            string 取(int i, string 缺省) => 参数.Length > 起 + i ? 参数[起 + i] : 缺省;
            decimal 金额() => decimal.Parse(取(1, "0.01"), CultureInfo.InvariantCulture);
            string 命令 = 取(0, null);
            DateTime 现在 = DateTime.Now;
            switch (命令)
            {
                case null:
                    if (!投递(微信登录, 登录文本(账号, "stubshop001", "替身小店", null, 0))) return 1;
                    return 投递(微信消息, 收款通知文本(账号, 0.01m, 1, 0.01m, 现在)) ? 0 : 1;
                case "登录":
                    return 投递(微信登录, 登录文本(取(1, 账号), 取(2, null), 取(3, null), 取(4, null), int.Parse(取(5, "0")))) ? 0 : 1;
                case "收款":
                    {
                        int 笔数 = int.Parse(取(2, "1"));
                        return 投递(微信消息, 收款通知文本(账号, 金额(), 笔数, 金额() * 笔数, 现在)) ? 0 : 1;
                    }
                case "扫码":
                case "到账":
                case "取消":
                    {
                        int 状态 = 命令 == "扫码" ? 0 : 命令 == "到账" ? 1 : 2;
                        string 付款人 = 取(2, "wxid_stubpayer01");
                        string 流水号 = 取(4, "4200" + 稳定编号(付款人 + 元(金额())));
                        return 投递(微信消息, 收款码消息文本(账号, 付款人, 取(3, "顾客"), 金额(), 状态, 流水号, 现在)) ? 0 : 1;
                    }
                case "转账":
                    return 投递(微信消息, 转账消息文本(账号, 取(2, "wxid_stubpayer01"), 金额(), 1, "1000050001" + 现在.ToString("yyyyMMddHHmmss"), 取(3, ""), 现在)) ? 0 : 1;
                case "退出":
                    return 投递(微信退出, 取(1, 账号)) ? 0 : 1;
                default:
                    Console.Error.WriteLine("未知命令:" + 命令);
                    return 2;
            }
        }

        #region 钩子发送的文本
        /// <summary>同样的文本总得到同样的 10 位数（扫码和到账两次运行用同一个流水号）</summary>
        static string 稳定编号(string s)
        {
            uint h = 2166136261;
            foreach (char c in s)
                h = (h ^ c) * 16777619;
            return h.ToString("D10");
        }

        static string 元(decimal 金额) => 金额.ToString("0.00", CultureInfo.InvariantCulture);
        static long 秒(DateTime t) => (long)(t.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;

        /// <summary>微信登录：每行 名称=值；进程 为 0 时不报告进程</summary>
        public static string 登录文本(string wxid, string 微信号, string 昵称, string 手机号, int 进程)
        {
            string s = "wxid=" + wxid;
            if (微信号 != null) s += "\n微信号=" + 微信号;
            if (昵称 != null) s += "\n昵称=" + 昵称;
            if (手机号 != null) s += "\n手机号=" + 手机号;
            if (进程 != 0) s += "\n进程=" + 进程;
            return s;
        }

        /// <summary>微信支付公众号的“收款到账通知”（个人收款码收到钱时微信推送的模板消息）</summary>
        public static string 收款通知文本(string 账号wxid, decimal 金额, int 今日笔数, decimal 今日合计, DateTime 时间)
        {
            string 汇总 = "今日第" + 今日笔数 + "笔收款，共计￥" + 元(今日合计);
            return 账号wxid + ":" + 微信支付 +
                "<msg><appmsg appid=\"\" sdkver=\"0\"><title><![CDATA[微信支付收款" + 元(金额) + "元]]></title>" +
                "<des><![CDATA[收款金额￥" + 元(金额) + "\n汇总" + 汇总 + "\n备注收款成功，已存入零钱。点击可查看详情]]></des>" +
                "<action></action><type>5</type><showtype>1</showtype><url><![CDATA[https://payapp.weixin.qq.com/]]></url>" +
                "<mmreader><category type=\"0\" count=\"1\"><name><![CDATA[微信支付]]></name></category>" +
                "<publisher><username><![CDATA[" + 微信支付 + "]]></username><nickname><![CDATA[微信支付]]></nickname></publisher>" +
                "<template_header><title><![CDATA[收款到账通知]]></title><pub_time>" + 秒(时间) + "</pub_time></template_header>" +
                "<template_detail><line_content>" +
                "<topline><key><word><![CDATA[收款金额]]></word></key><value><word><![CDATA[￥" + 元(金额) + "]]></word></value></topline>" +
                "<lines><line><key><word><![CDATA[汇总]]></word></key><value><word><![CDATA[" + 汇总 + "]]></word></value></line>" +
                "<line><key><word><![CDATA[备注]]></word></key><value><word><![CDATA[收款成功，已存入零钱。点击可查看详情]]></word></value></line></lines>" +
                "</line_content></template_detail></mmreader></appmsg><fromusername><![CDATA[" + 微信支付 + "]]></fromusername></msg>";
        }

        /// <summary>收款码的支付系统消息（PayMsgType 9）：状态 0 顾客扫码、1 到账、2 取消</summary>
        public static string 收款码消息文本(string 账号wxid, string 付款人wxid, string 付款人昵称, decimal 金额, int 状态, string 流水号, DateTime 时间)
        {
            return 账号wxid + ":" +
                "<sysmsg type=\"paymsg\"><paymsg><PayMsgType>9</PayMsgType>" +
                "<appmsgcontent><![CDATA[收款码收款]]></appmsgcontent><timestamp>" + 秒(时间) + "</timestamp>" +
                "<transid><![CDATA[" + 流水号 + "]]></transid>" +
                "<username><![CDATA[" + 付款人wxid + "]]></username><displayname><![CDATA[" + 付款人昵称 + "]]></displayname>" +
                "<fee>" + (long)(金额 * 100) + "</fee><status>" + 状态 + "</status>" +
                "<outtradeno>" + 流水号 + "</outtradeno></paymsg></sysmsg>";
        }

        /// <summary>好友转账消息：发送者 id 后面接消息 XML；转账状态 1 待收款、3 已收款、4 已退还</summary>
        public static string 转账消息文本(string 账号wxid, string 付款人wxid, decimal 金额, int 转账状态, string 转账单号, string 留言, DateTime 时间)
        {
            return 账号wxid + ":" + 付款人wxid +
                "<msg><appmsg appid=\"\" sdkver=\"\"><title><![CDATA[微信转账]]></title>" +
                "<des><![CDATA[收到转账" + 元(金额) + "元。如需收钱，请点此升级至最新版本]]></des><action></action><type>2000</type>" +
                "<content><![CDATA[]]></content><url><![CDATA[https://support.weixin.qq.com/]]></url>" +
                "<wcpayinfo><paysubtype>" + 转账状态 + "</paysubtype><feedesc><![CDATA[￥" + 元(金额) + "]]></feedesc>" +
                "<transcationid><![CDATA[5300" + 转账单号 + "]]></transcationid><transferid><![CDATA[" + 转账单号 + "]]></transferid>" +
                "<invalidtime><![CDATA[" + 秒(时间.AddDays(1)) + "]]></invalidtime><begintransfertime><![CDATA[" + 秒(时间) + "]]></begintransfertime>" +
                "<effectivedate><![CDATA[1]]></effectivedate><pay_memo><![CDATA[" + 留言 + "]]></pay_memo>" +
                "<receiver_username><![CDATA[" + 账号wxid + "]]></receiver_username><payer_username><![CDATA[" + 付款人wxid + "]]></payer_username>" +
                "</wcpayinfo></appmsg><fromusername><![CDATA[" + 付款人wxid + "]]></fromusername></msg>";
        }
        #endregion

        #region WM_COPYDATA
        /// <summary>在非托管内存里放一个 COPYDATASTRUCT（文本为 UTF-16，含结尾 \0），用完要 释放</summary>
        public static IntPtr 打包(int 标识, string 文本)
        {
            文本 = 文本 ?? "";
            IntPtr 数据 = Marshal.StringToHGlobalUni(文本);
            var cds = new COPYDATASTRUCT { dwData = (IntPtr)标识, cbData = (文本.Length + 1) * 2, lpData = 数据 };
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(COPYDATASTRUCT)));
            Marshal.StructureToPtr(cds, p, false);
            return p;
        }

        public static void 释放(IntPtr p)
        {
            var cds = (COPYDATASTRUCT)Marshal.PtrToStructure(p, typeof(COPYDATASTRUCT));
            Marshal.FreeHGlobal(cds.lpData);
            Marshal.FreeHGlobal(p);
        }

        /// <summary>找到收钱快报的隐藏窗口，用 SendMessage 发 WM_COPYDATA（等它处理完）；没有窗口返回 false</summary>
        public static bool 发送(int 标识, string 文本)
        {
            IntPtr hWnd = FindWindow(接收窗口类名, null);
            if (hWnd == IntPtr.Zero)
            {
                Console.Error.WriteLine("没有找到收钱快报的窗口（" + 接收窗口类名 + "）");
                return false;
            }
            IntPtr p = 打包(标识, 文本);
            try
            {
                SendMessage(hWnd, WM_COPYDATA, IntPtr.Zero, p);
            }
            finally
            {
                释放(p);
            }
            return true;
        }
        #endregion
    }
}
