using System;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

namespace 收钱快报
{
    /// <summary>
    /// 监听一个串口（收银软件发给客显的数据）：后台线程等到有数据、一段数据收齐后调用处理函数，
    /// 处理函数的 sender 是这个 SerialPort，由它自己读出 BytesToRead 个字节
    /// </summary>
    public static class 串口
    {
        /// <summary>数据停止增加这么久（毫秒）算收齐一段，最多再等 300 毫秒</summary>
        const int 收齐等待 = 30, 最长等待 = 300;

        static SerialPort 端口;

        /// <summary>有数据时交给处理函数的事件参数（SerialData.Chars）</summary>
        static readonly SerialDataReceivedEventArgs 收到字符 = (SerialDataReceivedEventArgs)Activator.CreateInstance(
            typeof(SerialDataReceivedEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { SerialData.Chars }, null);

        /// <summary>
        /// 打开 端口名（关闭原来监听的端口）并开始监听；打不开时提醒并返回
        /// </summary>
        public static void StartSerialPortMonitor(string 端口名, SerialDataReceivedEventHandler 处理)
        {
            Stop();
            var p = new SerialPort();
            try
            {
                p.PortName = 端口名;
                p.BaudRate = CustomerDisplay.波特率;
                p.Open();
            }
            catch (Exception ex)
            {
                公共功能.提醒("打开串口" + 端口名 + "失败:" + ex.Message);
                return;
            }
            端口 = p;
            new Thread(() => 监听(p, 处理)) { IsBackground = true, Name = "串口监听" + 端口名 }.Start();
        }

        static void 监听(SerialPort p, SerialDataReceivedEventHandler 处理)
        {
            try
            {
                while (p.IsOpen)
                {
                    int 数量 = p.BytesToRead;
                    if (数量 == 0)
                    {
                        Thread.Sleep(20);
                        continue;
                    }
                    // 一条客显命令（如 ESC Q A 12.50 CR）分几次到达，等它收齐再处理
                    for (int 已等 = 0; 已等 < 最长等待; 已等 += 收齐等待)
                    {
                        Thread.Sleep(收齐等待);
                        int 现在 = p.BytesToRead;
                        if (现在 == 数量) break;
                        数量 = 现在;
                    }
                    try
                    {
                        处理(p, 收到字符);
                    }
                    catch (Exception ex) when (!(ex is ThreadAbortException))
                    {
                        公共功能.记录异常(ex, "串口数据处理");
                    }
                    if (p.IsOpen && p.BytesToRead == 数量)
                        Thread.Sleep(收齐等待); // 处理函数没有读走数据，避免空转
                }
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is IOException || ex is ObjectDisposedException)
            {
                // Stop 关闭了端口
            }
        }

        /// <summary>停止监听，关闭端口</summary>
        public static void Stop()
        {
            var p = 端口;
            端口 = null;
            if (p == null) return;
            try
            {
                p.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
