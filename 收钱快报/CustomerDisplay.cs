using System;
using System.IO.Ports;
using System.Text;

namespace 收钱快报
{
    /// <summary>
    /// POS 顾客显示器（客显屏），接在串口上（2400 波特 8N1）：
    /// ESC s n 设置指示灯（n 为 '0'..'4'，见 指示灯状态），ESC Q A 金额 CR 显示金额。
    /// 到账触发按键功能.CommDataReceived 按同样的字节解析收银软件发来的客显数据。
    /// </summary>
    public class CustomerDisplay
    {
        public const int 波特率 = 2400;
        const byte ESC = 0x1B, CR = 0x0D;

        public static CustomerDisplay display;

        readonly string 端口名;
        SerialPort 端口;

        CustomerDisplay(string 端口名)
        {
            this.端口名 = 端口名;
        }

        /// <summary>
        /// 改用 串口名 上的客显：关闭原来的端口；新端口在第一次显示时才打开，打不开时由 DisplayData 抛出异常
        /// </summary>
        public static void 创建(string 串口名)
        {
            var 原来的 = display;
            display = new CustomerDisplay(串口名);
            原来的?.关闭();
        }

        /// <summary>显示金额（ESC Q A 金额 CR），指示灯不变</summary>
        public void DisplayData(string 金额)
        {
            写(金额命令(金额));
        }

        /// <summary>先设置指示灯（ESC s n），再显示金额</summary>
        public void DisplayData(string 金额, 指示灯状态 灯)
        {
            var 金额字节 = 金额命令(金额);
            var 数据 = new byte[3 + 金额字节.Length];
            数据[0] = ESC;
            数据[1] = (byte)'s';
            数据[2] = (byte)灯;
            金额字节.CopyTo(数据, 3);
            写(数据);
        }

        /// <summary>原样发送（转发收银软件发给客显的数据）</summary>
        public void DisplayData(byte[] 数据)
        {
            写(数据);
        }

        static byte[] 金额命令(string 金额)
        {
            var 文字 = Encoding.ASCII.GetBytes(金额 ?? "");
            var 数据 = new byte[3 + 文字.Length + 1];
            数据[0] = ESC;
            数据[1] = (byte)'Q';
            数据[2] = (byte)'A';
            文字.CopyTo(数据, 3);
            数据[数据.Length - 1] = CR;
            return 数据;
        }

        void 写(byte[] 数据)
        {
            lock (this)
            {
                if (端口 == null || !端口.IsOpen)
                {
                    端口 = new SerialPort(端口名, 波特率, Parity.None, 8, StopBits.One) { WriteTimeout = 3000 };
                    端口.Open();
                }
                try
                {
                    端口.Write(数据, 0, 数据.Length);
                }
                catch (Exception)
                {
                    // 设备拔掉等写不出去时关掉端口，下次显示重新打开
                    关闭();
                    throw;
                }
            }
        }

        void 关闭()
        {
            lock (this)
            {
                try
                {
                    端口?.Close();
                }
                catch (Exception)
                {
                }
                端口 = null;
            }
        }
    }
}
