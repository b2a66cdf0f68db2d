/*
 * Watches the serial data that arrives on a listened port, tracks the amount and indicator state
 * it carries, and runs the configured key action when a payment arrives. 开启 either creates a
 * virtual serial-port pair, storing one end as the amount port and monitoring the other, or
 * monitors the physical display port directly. CommDataReceived forwards each read to the physical
 * display and parses ESC sequences into 金额 and 指示灯状态. 到账 then checks a payment against that state
 * before calling 到账触发按键配置.执行.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Text;
using System.Threading;
using 收钱快报;

class 到账触发按键功能
{
    /// <summary>
    /// These two fields are written by CommDataReceived on the serial event thread and read by 到账.
    /// </summary>
    public static 指示灯状态 指示灯状态;
    public static float 金额;
    static ulong 浏览统计;
    /// <summary>
    /// 上次读到末尾还没收全的 ESC 序列（串口数据常分几次读到），接在下次读到的数据前面解析
    /// </summary>
    static byte[] 没收全的 = new byte[0];

    public static void 应用开关()
    {
        if (主窗口类.软件设置.到账触发按键)
            开启();
        else
            关闭();
    }

    private class 按键程序
    {
        public string name;
    }

    /// <summary>
    /// Port names that change during creation are written back to the settings, so the same pair is
    /// found again on the next start. The physical display is opened separately so that received
    /// data can still be forwarded to it.
    /// </summary>
    public static void 开启()
    {
        string 金额端口;
        string 监听端口 = null;
        if (主窗口类.软件设置.自动创建虚拟串口)
        {
            金额端口 = 主窗口类.软件设置.获取金额串口;
            监听端口 = 配置.def.串口端口对之2;
            if (创建虚拟串口(ref 金额端口, ref 监听端口))
            {
                if (监听端口 != 配置.def.串口端口对之2)
                {
                    配置.def.串口端口对之2 = 监听端口;
                    配置.保存("", 监听端口);
                }

                if(金额端口 != 主窗口类.软件设置.获取金额串口)
                {
                    主窗口类.软件设置.获取金额串口 = 金额端口;
                    重新设置收银顾显端口();
                }

                if (主窗口类.软件设置.额外多创建一对虚拟串口)
                {
                    创建额外虚拟串口对();
                }
            }
            if (文本.is非空(配置.def.物理顾显端口))
                CustomerDisplay.创建(配置.def.物理顾显端口);
        }
        else
            监听端口 = 配置.def.物理顾显端口;

        if (监听端口 != null)
            设置监听端口(监听端口);
        
    }

    static void 创建额外虚拟串口对()
    {
        var 额外串口1 = 配置.def.额外COM端口;
        var 额外串口2 = 配置.def.额外COM端口对之2;
        if (创建虚拟串口(ref 额外串口1, ref 额外串口2)) {
            if (额外串口2 != 配置.def.额外COM端口对之2)
            {
                配置.def.额外COM端口对之2 = 额外串口2;
                配置.保存("", 额外串口2);
            }
            if(额外串口1 != 配置.def.额外COM端口)
            {
                配置.def.额外COM端口 = 额外串口1;
                配置.保存("", 额外串口1);
            }
        }
    }

    /// <summary>
    /// Returns true when the pair already exists or was created. A blank 金额端口 gets a newly
    /// generated free port name. An existing port returns at once and leaves 监听端口 as it was passed
    /// in. If creation yields no listen port, one retry is made on a freshly generated port.
    /// </summary>
    static bool 创建虚拟串口(ref string 金额端口,ref string 监听端口)
    {
        if (文本.is空(金额端口))
            金额端口 = 虚拟串口.虚拟串口.生成可用端口();
        else
        {
            if (虚拟串口是否已存在(金额端口))
            {
                提示("虚拟串口" + 金额端口 + "->" + 监听端口 + "已创建过");
                return true;
            }
        }
        

        提示("正在创建" + 金额端口);
        公共功能.提醒函数 old提示 = 公共功能.提示;
        // While 创建 runs, 公共功能.提示 is swapped for the local 提示 so its messages are also logged here;
        // the old handler is restored afterwards.
        公共功能.提示 = new 公共功能.提醒函数(提示);
        监听端口 = 虚拟串口.虚拟串口.创建(金额端口);
        公共功能.提示 = old提示;

        if (文本.is空(监听端口))
        {
            金额端口 = 虚拟串口.虚拟串口.生成可用端口();
            监听端口 = 虚拟串口.虚拟串口.创建(金额端口);
            if (文本.is空(监听端口))
            {
                主窗口类.提醒("创建虚拟端口失败!");
                return false;
            }
        }

        int i = 0;
        // Polls every 100 ms until the port is reported. The check i > 100 comes after each sleep,
        // so failure happens after 102 sleeps, about 10.2 s.
        while (!虚拟串口.虚拟串口.已存在端口(金额端口))
        {
            Thread.Sleep(100);
            if (i > 100)
            {
                提示("创建虚拟串口失败");
                return false;
            }
            ++i;
        }
        // Seconds use integer division: i = 25 gives 2500 / 1000 = 2.
        提示(String.Format("创建{0}->{1}成功,耗时{2}秒", 金额端口, 监听端口,  i * 100 / 1000));
        return true;
    }

    /// <summary>
    /// True only when the virtual-port check passes and a WMI Plug and Play device name also
    /// contains the port name.
    /// </summary>
    public static bool 虚拟串口是否已存在(string 金额端口)
    {
        if (虚拟串口.虚拟串口.已存在端口(金额端口))
        {
            // Backslashes and single quotes are escaped so the name fits inside the WQL
            // single-quoted LIKE literal.
            string 查询端口 = (金额端口 ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_PnPEntity where Name like '%" + 查询端口 + "%'"))
            {
                ManagementObjectCollection hardInfos = searcher.Get();
                foreach (ManagementBaseObject hardInfo in hardInfos)
                {
                    if (hardInfo.Properties["Name"].Value != null)
                    {
                        if ((hardInfo.Properties["Name"].Value as string).Contains(金额端口))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    static void 设置监听端口(string 监听端口)
    {
        串口.StartSerialPortMonitor(监听端口, CommDataReceived);
    }

    static bool 重新设置收银顾显端口()
    {
        return false;
    }

    public static void 测试串口()
    {
        // Sends 1,048,576 zero bytes to the physical display.
        var buf = new byte[1048576];
        CustomerDisplay.display.DisplayData(buf);
    }

    public static void 关闭()
    {
        串口.Stop();
    }

    /// <summary>
    /// Payments of 0 or less are ignored. Without the must-match setting, every payment stores its
    /// amount and runs the action. With the setting, the action runs only when the last displayed
    /// amount is positive, equals the payment exactly and the state is 合计; 12.5 matches 12.5, but
    /// 12.50001 does not. Exceptions are only reported through 提示.
    /// </summary>
    internal static void 到账(string 类型, float 金额)
    {
        try
        {
            if (金额 <= 0) return;

            if (配置.def.到账触发程序_必须与应收金额相同才执行==false)
            {
               到账触发按键功能.金额 = 金额;
                到账触发按键配置.执行();
            }
            else if (到账触发按键功能.金额 > 0)
            {
                if (到账触发按键功能.金额 == 金额)
                {
                    if (指示灯状态 == 指示灯状态.合计)
                    {
                        到账触发按键配置.执行();
                    }
                    else
                        提示(String.Format("客显状态是{0}不是合计", 指示灯状态));
                }
                else
                    提示("到账金额与客显不同");
            }
        }
        catch (Exception e)
        {

            提示(e.Message);
        }
        
    }

    /// <summary>
    /// 串口数据处理。
    /// </summary>
    /// <param name="sender">串口对象</param>
    /// <param name="e">串口事件</param>
    public static void CommDataReceived(object sender, SerialDataReceivedEventArgs e)
    {
        // i is declared outside the try so that the error message can report the buffer offset
        // where parsing failed.
        int i = 0;
        byte[] buf = null;
        try
        {
            SerialPort comm = sender as SerialPort;
            int size = comm.BytesToRead;
            buf = new byte[size];
            comm.Read(buf, 0, size);
            浏览统计 = (浏览统计 + (ulong)size);
            到账触发按键配置.log(tostring(buf));
            try
            {
                // Data is forwarded unless the listened port is itself the display port.
                // Forwarding errors are swallowed, so parsing still runs.
                if (主窗口类.软件设置.客显端口 != comm.PortName)
                {
                    if (CustomerDisplay.display == null)
                        CustomerDisplay.创建(配置.def.物理顾显端口);
                    CustomerDisplay.display.DisplayData(buf);
                }                   
            }
            catch (Exception)
            {
            }

            // Bytes carried over from the previous read go in front, and the carry is cleared so
            // they are parsed only once.
            buf = 没收全的.Concat(buf).ToArray();
            size = buf.Length;
            没收全的 = new byte[0];
            for (; i < size; i++)
            {
                // Byte 12, form feed, resets the state to 待机 and clears the amount, so a later 到账
                // under the must-match setting does nothing.
                if (buf[i] == 12) //      顾客屏的清屏和回待机状态
                {//待机 Esc q B 4 Esc s 0 Esc q B 0 12
                    指示灯状态 = 指示灯状态.待机;
                    金额 = 0;
                    
                }
                else if (buf[i] == 0x1b)
                {
                    // ESC needs two following bytes. If fewer remain, the tail from ESC onward is
                    // kept for the next read; for example, with size 10 and ESC at index 8, bytes
                    // 8 and 9 are carried over.
                    if (i + 2 >= size) { 没收全的 = buf.Skip(i).ToArray(); break; }
                    int 序列开始 = i;
                    i++;
                    if (buf[i] == 's')//弹出机器会发 Esc s 1
                    {
                        i++;
                        // In ESC s n, the byte after s is cast directly to the 指示灯状态 enum.
                        指示灯状态 =(指示灯状态)buf[i];
                    }
                    else if (buf[i] == 'Q' && buf[i + 1] == 'A')
                    {
                        // In ESC Q A amount CR, the amount text runs up to the carriage return. If
                        // no CR has arrived yet, the whole sequence from ESC is carried over.
                        i += 2;
                        int 金额开始 = i;
                        while(++i < size)
                            if (buf[i] == '\r')
                                break;
                        if (i >= size) { 没收全的 = buf.Skip(序列开始).ToArray(); break; }
                        // The text is decoded with the port's Encoding and parsed with the current
                        // culture; for example, bytes '1' '2' '.' '5' give 12.5.
                        String s = comm.Encoding.GetString(buf, 金额开始, i - 金额开始);
                        金额 = float.Parse(s);

                        string ss = String.Format("客显{0}:{1}元", 指示灯状态, 金额);
                        到账触发按键配置.log(ss);
                        if (主窗口类.软件设置.桌面显示获取的金额)
                            提示(ss);
                    }
                }
            }

        }
        catch (Exception ex)
        {
            提示(i.ToString()+ " 接收返回消息异常！具体原因：" + ex.Message);
        }
    }

    /// <summary>
    /// Shows the message in the main window and also writes it to the trigger log.
    /// </summary>
    private static void 提示(string s)
    {
        主窗口类.提示(s);
        到账触发按键配置.log(s);
    }

    /// <summary>
    /// Writes each byte as a decimal value followed by a space; for example, {27, 115, 49} gives
    /// "27 115 49 ".
    /// </summary>
    private static string tostring(byte[] buf)
    {
        string tempstr = "";
        foreach (byte buff in buf)
        {
            tempstr = tempstr + buff.ToString() + " ";
        }
        return tempstr;
    }
}
