/*
 * Handles payment messages pushed by the server and watches network connectivity. 处理消息 reads an
 * income message's four strings from the socket and passes them to 来自服务器收款通知. That method finds or
 * creates the matching 收款记录 by serial number, or reuses a waiting record with the same payer id,
 * then updates its status from the type text and keeps the 正在付款 waiting list in step. The nested
 * class wraps Win32 connectivity calls and ping, and 监控网络状态 loops in the background, retrying with
 * growing delays while the network is offline.
 */
using System;
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using 收钱快报;

class 消息处理
{
    #region 网络连接类  
    public class GetInternetConStatus
    {
        /// <summary>
        /// These are Win32 flag values: IsNetworkAlive reports 1 for a LAN, and
        /// InternetGetConnectedState sets bit 1 for a modem and bit 2 for a LAN.
        /// </summary>
        const int LanNetworkConnectedFlag = 0x01;
        const int INTERNET_CONNECTION_MODEM = 1;
        const int INTERNET_CONNECTION_LAN = 2;

        //链接状态
        [DllImport("sensapi.dll", EntryPoint = "IsNetworkAlive", SetLastError = true)]
        static extern bool IsNetworkAlive(out int connectionDescription);

        /// <summary>
        /// Two overloads of the same export: IsConnected passes the flag as an IntPtr and
        /// GetNetConStatus passes it as an int.
        /// </summary>
        [DllImport("winInet.dll")]
        private static extern bool InternetGetConnectedState(ref IntPtr dwFlag, int dwReserved);
        [DllImport("winInet.dll")]
        private static extern bool InternetGetConnectedState(ref int dwFlag, int dwReserved);

        // 返回网络连接状态        
        public static bool IsConnected
        {
            // The result is IsNetworkAlive's answer, except that when it reports a LAN connection,
            // InternetGetConnectedState decides. An exception is thrown only when both last-error
            // readings are nonzero.
            get
            {
                bool flgIsNetworkAlive;
                int tmpFlgIsNetworkAlive;

                flgIsNetworkAlive = IsNetworkAlive(out tmpFlgIsNetworkAlive);

                int aa = Marshal.GetLastWin32Error();
                if (aa != 0)
                {
                    Console.WriteLine("通过IsNetworkAlive非托管DLL函数，获取网络状态时，遇到异常！");
                }

                if (flgIsNetworkAlive && tmpFlgIsNetworkAlive == LanNetworkConnectedFlag)
                {
                    IntPtr intPtr = new IntPtr(0);
                    flgIsNetworkAlive = InternetGetConnectedState(ref intPtr, 0);

                    int newint = Marshal.GetLastWin32Error();
                    if (newint != 0 && aa != 0)
                    {
                        throw new System.Exception("通过InternetGetConnectedState非托管DLL函数，获取网络状态时，遇到异常！");
                    }
                }

                return flgIsNetworkAlive;
            }

        }


        /// <summary>
        /// 获取网络连接状态
        /// </summary>
        /// <param name="strNetAddress">欲ping验证的地址信息</param>
        /// <returns></returns>
        public static int GetNetConStatus(string strNetAddress)
        {
            int result = 0; //number of the status

            int ltag = 0; //Net connecthion status tag

            //the status:not connected to internet  
            if (!InternetGetConnectedState(ref ltag, 0))
            {
                result = 1;     //not connect to internet
            }
            else if ((ltag & INTERNET_CONNECTION_MODEM) != 0) //connected by Modem
            {
                if (PingNetAddress(strNetAddress))
                {
                    result = 2;     //connect to internet.Modem
                }
                else
                {
                    result = 4;     //can not connect to specified internet
                }

            }
            else if ((ltag & INTERNET_CONNECTION_LAN) != 0)   //connect by LAN
            {
                if (PingNetAddress(strNetAddress))
                {
                    result = 3;     //connect to internet.Lan
                }
                else
                {
                    result = 5;     //can not connect to specified internet
                }

            }

            return result;
        }


        /// <summary>
        /// 返回是不是有网络连接
        /// </summary>
        /// <param name="strNetAdd">验证的地址</param>
        public static bool PingNetAddress(string strNetAdd)
        {
            bool bResult = false;
            Ping vPing = new Ping();
            try
            {
                PingReply vRes = vPing.Send(strNetAdd, 3000);    //the ms for tiemout                
                if (vRes.Status == IPStatus.TimedOut)  //連線狀態
                {
                    bResult = false;
                }
                if (vRes.Status == IPStatus.Success)
                {
                    bResult = true;
                }
                else
                {
                    bResult = false;
                }

            }
            catch
            {
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Maps the codes 1 to 5 from GetNetConStatus to descriptive messages.
        /// </summary>
        public static void 网络诊断()
        {
            string str;
            int result = GetNetConStatus("www.payalert.example");
            if (result == 1)
            {
                str = "未连接互联网"; //The answer:not connected to the internet
            }
            else if (result == 2)
            {
                str = "采用调治解调器上网";  //the answer: connecthion status by Modem,and can ping test the default address 
            }
            else if (result == 3)
            {
                str = "采用网卡上网";  //the answer: connecthion status by LAN,and can ping test the default address 
            }
            else if (result == 4)
            {
                str = "采用调治解调器上网,但是联不通指定网络";  //the answer: connecthion status by Modem,but can not ping specified address 
            }
            else if (result == 5)
            {
                str = "采用网卡上网,但是联不通指定网络";  //the answer: connecthion status by LAN,but can not ping specified address 
            }

        }
    }
    #endregion

    /// <summary>
    /// 返回函数是否真 处理不属于该分发器的类型
    /// </summary>
    /// <param name="B"></param>
    /// <param name="消息类型"></param>
    /// <returns></returns>
    internal static bool 处理消息(BSocket B, 消息类型 消息类型)
    {
        try
        {
            switch (消息类型)
            {
                case 消息类型.一笔收入消息:
                    // The read order follows the message layout: type, serial number, payer id,
                    // remark.
                    string 类型 = B.ReadString();
                    string 流水号 = B.ReadString();
                    string 付款者id = B.ReadString();
                    string 备注 = B.ReadString();
                    来自服务器收款通知(类型, 流水号, 付款者id, 备注);
                    break;
                case 消息类型.收入地址:
                    break;
                default:
                    return false;
            }
        }
        catch (Exception ex)
        {
            公共功能.记录异常(ex, "");
        }

        return true;
    }

    /// <summary>
    /// 服务器发送后的处理
    /// </summary>
    public static void 来自服务器收款通知(string 类型, string 流水号, string 付款者id, string 备注)
    {
        // With no serial number nothing is stored, and only an Alipay-type message triggers a scan
        // announcement with a bare record.
        if (文本.is空(流水号))
        {
            公共功能.添加日志("来自服务器收款通知", "流水号==null" + 类型 + 付款者id);
            if(类型.Contains("支付宝"))收款播报.播报扫码(null, new 收款记录类() { 类型 = "支付宝" });
            return;
        }

        公共功能.添加日志("来自服务器收款通知", 流水号 + 类型 + 备注);

        SetMax订单号(流水号);

        // If several records share this serial number, FindLast returns the most recent one.
        收款记录类 收款记录 = 收款记录处理队列.账单.FindLast(i => i.流水号 == 流水号);
        if (收款记录 == null)
        {
            收款记录 = 更改流水号或创建(流水号, 付款者id);
            if (类型.Contains("微信"))
                收款记录.消息发送者昵称 = "商业版微信";
            else if (类型.Contains("支付宝"))
                收款记录.消息发送者昵称 = "商业版支付宝";
        }

        收款播报.正在付款 正在付款对象 = 收款播报.正在付款.Find(流水号);

        收款记录.汇总 = 备注;

        // Status changes apply only when the type text differs from the stored type and the record
        // is not yet successful. A repeated message with the same type just refreshes the remark
        // and saves.
        if (收款记录.类型 != 类型 && 收款记录.is成功 == false)
        {                 
            收款记录.类型 = 类型;

            // Types are matched by substring in this order, so a type containing both 取消 and 成功 is
            // treated as a cancel.
            if (类型.Contains("取消"))
            {
                收款记录.状态 = "取消";
                收款播报.取消扫码通知(收款记录);
                if (正在付款对象 != null) 收款播报.正在付款.移除(正在付款对象);
            }
            else if (类型.Contains("暂停"))
            {
                收款记录.状态 = "暂停";
                收款播报.提醒("",收款记录);
                if (正在付款对象 != null) 收款播报.正在付款.移除(正在付款对象);
            }
            else if (类型.Contains("成功"))
            {
                // An arrival time that is already set is kept; default(DateTime) means it has not
                // been set.
                if (收款记录.到账时间 == default(DateTime)) 收款记录.到账时间 = 网络时间.Now;
                // 付款成功：不再等这位顾客付款，像其它到账一样经收款队列播报并存下
                收款记录.状态 = "成功";
                if (正在付款对象 != null) 收款播报.正在付款.移除(正在付款对象);
                收款记录处理队列.def.更新并保存(收款记录);
                // Returning here skips 商家收款码.def.添加 and 更新或保存 below, so saving is left to 更新并保存.
                return;
            }
            else if ( 类型.Contains("创建") || 类型.Contains("继续") || 文本.is空(备注))
            {
                收款记录.创建时间 = 网络时间.Now;
                收款记录.状态 = "扫码";
                // Expiry uses local DateTime.Now, while the creation time above uses 网络时间.Now.
                收款记录.过期时间 = DateTime.Now.AddMinutes(5);

                if (收款记录.金额 == 0)
                {
                    备注 = "顾客正在输入金额";
                }

                if (正在付款对象 == null)
                {
                    正在付款对象 = new 收款播报.正在付款(收款记录);
                    收款播报.正在付款.添加(正在付款对象);
                }
                else 正在付款对象.Run超时();
            }
            商家收款码.def.添加(收款记录);
        }            
        收款记录.更新或保存();
    }

    /// <summary>
    /// A waiting payment with the same payer id takes the new serial number and is returned without
    /// further registration. Otherwise a new record in 扫码 state is added to the ledger and to the
    /// merchant code list.
    /// </summary>
    static 收款记录类 更改流水号或创建(string 流水号,string wxid)
    {
        收款记录类 收款记录;

        if (文本.is非空(wxid))
        {
            收款播报.正在付款 正在付款对象 = 收款播报.正在付款.List.Find(i => i.收款记录.wxid == wxid);
            if (正在付款对象 != null)
            {
                收款记录 = 正在付款对象.收款记录;
                收款记录.流水号 = 流水号;
                return 收款记录;
            }
        }


        收款记录 = new 收款记录类()
        {
            流水号 = 流水号,
            创建时间 = 网络时间.Now,
            wxid = wxid
        };
        收款记录处理队列.账单.Add(收款记录);
        收款记录.状态 = "扫码";
        商家收款码.def.添加(收款记录);

        return 收款记录;
    }

    static bool SetMax订单号(string 流水号)
    {
        // For example, serial 1000 stores 1001 if that exceeds the current maximum. A non-numeric
        // serial throws FormatException, which 处理消息 logs when the call comes through it.
        long i流水号 = long.Parse(流水号) + 1;//流水号写到数据库要加1，防止服务器超时未保存，重连后服务器再下发该流水号
        if (i流水号 > query.商家收款接口信息.def.Max订单号)
        {
            query.商家收款接口信息.def.Max订单号 = i流水号;
            return true;
        }
        return false;
    }

    public static void 开启监控网络状态()
    {
        收钱快报.功能函数.唯一后台线程(监控网络状态);
    }

    public static void 关闭网络状态监控()
    {
        收钱快报.功能函数.关闭唯一后台线程(监控网络状态);
    }

    /// <summary>
    /// true starts the monitor and asks for the 没有网络 sound handle; false stops the monitor.
    /// </summary>
    internal static void 断网通知(bool b)
    {
        if (b)
        {
            开启监控网络状态();
            主窗口类.a语音.取声音句柄("没有网络");
        }
        else
            关闭网络状态监控();
    }

    /// <summary>
    /// Returns true after an outage ends and false if the network is online at the start. The
    /// sleeps grow by 3 s each round: 3 s, 6 s, 9 s and so on. The finally block hides the
    /// disconnect button in both cases.
    /// </summary>
    private static bool 等待网络在线()
    {
        try
        {
            if (GetInternetConStatus.IsConnected == false)
            {
                收钱快报窗口类.添加唯一空闲执行(new Action(主窗口类.Def.关闭断网通知按钮.Show));
                for (int i = 1; true; ++i)
                {
                    主窗口类.提醒("没有网络");
                    Thread.Sleep(3000 * i);
                    if (GetInternetConStatus.IsConnected)
                        break;
                }
                主窗口类.提醒("已连接网络");
                return true;
            }
        }
        finally
        {
            收钱快报窗口类.添加唯一空闲执行(new Action(主窗口类.Def.关闭断网通知按钮.Hide));
        }
        
        return false;
    }

    /// <summary>
    /// Checks again 5 s after each wait. Any exception ends the loop and is logged, so monitoring
    /// stops until it is started again.
    /// </summary>
    public static void 监控网络状态()
    {
        try
        {
            while (true)
            {
                if (等待网络在线())
                {

                }
                Thread.Sleep(5000);
            }
        }
        catch (Exception e)
        {

            公共功能.记录异常(e);
        }

    }
}
