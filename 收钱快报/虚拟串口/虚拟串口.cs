/*
 * Creates and removes pairs of linked virtual COM ports through the native vspdctl.dll, picking
 * port numbers just above the highest COM number Windows currently reports. When a named pair
 * cannot be created, it looks for the evserial7.sys driver, downloads and runs its installer with
 * elevation if the driver is absent, then retries once. 取可用端口int supplies the numbers for every
 * naming path, and 创建(string) leaves the partner name in the shared static 对之2, overwriting it on
 * each call.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using static 收钱快报.公共功能;
using static 收钱快报.在线服务;

namespace 虚拟串口
{
    public class 虚拟串口
    {
        /// <summary>
        /// Holds the partner name chosen by the latest 创建(string) call; it is shared by all callers
        /// and overwritten each time.
        /// </summary>
        public static string 对之2;

        /// <summary>
        /// Runs once, before the first use of any static member of this class.
        /// </summary>
        static 虚拟串口()
        {
            获取本地可执行文件路径("");
        }

        /// <summary>
        /// Starts exe elevated through the "runas" verb and blocks until it exits; returns null on
        /// success and a fixed failure message when Start throws, for example when the user
        /// declines the elevation prompt.
        /// </summary>
        public static string CmdPc(string cmdinput, string exe)
        {
            Process proc = new Process();
            proc.StartInfo.FileName = exe;
            proc.StartInfo.UseShellExecute = true;
            proc.StartInfo.Verb = "runas";
            proc.StartInfo.CreateNoWindow = true; // 不显示窗口
            // With UseShellExecute true, the working directory is where the shell looks for a
            // relative exe, so passing the download folder here lets "vsbsetup.exe" resolve inside
            // it.
            proc.StartInfo.WorkingDirectory = cmdinput;

            try
            {
                proc.Start();
                proc.WaitForExit();
                proc.Close();

                return null;
            }
            catch (Exception e)
            {
                string str = "命令执行失败";
                return str;
            }
        }
        private static bool 检查虚拟串口驱动()
        {
            bool isx64 = Environment.Is64BitOperatingSystem;
            string windir = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            string driverPath = @"\drivers\evserial7.sys";
            // A 32-bit process on 64-bit Windows is redirected from System32 to SysWOW64, so
            // Sysnative is used to reach the real drivers folder.
            if (isx64 && !Environment.Is64BitProcess)
                driverPath = windir + @"\Sysnative" + driverPath;
            else
                driverPath = Environment.SystemDirectory + driverPath;

            if (File.Exists(driverPath))
                return true;
            else
            {
                // The download folder depends on the OS major version and bitness, e.g. major
                // version 10 on 64-bit gives dll\vspdctl\NT10x64.
                string url = $@"dll\vspdctl\NT" + Environment.OSVersion.Version.Major.ToString();
                if (isx64)
                    url += "x64";
                提示($"正在下载虚拟串口驱动{url}");
                var path = 下载文件夹(url);
                提示("安装虚拟串口驱动");

                string outString = CmdPc(Path.GetFullPath(path), "vsbsetup.exe");

                // The installer's result string is not used; success is judged only by the driver
                // file existing afterwards.
                if (File.Exists(driverPath))
                {
                    提示("虚拟串口驱动安装完成");
                    return true;
                }
                else
                {
                    提示("虚拟串口驱动安装失败!");
                    提示("请手动安装:vsbsetup.exe");

                    // Hands the download folder to the shell so the user can run the installer by
                    // hand.
                    Process.Start(path);

                    return false;
                }
            }

        }

        private static void da_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
        }

        /// <summary>
        /// Pairs 端口 with the next free COM name and returns that partner name, or null if creation
        /// fails even after the driver check. Example: with COM1 and COM3 present the partner is
        /// COM4, and if 端口 is itself "COM4" the partner becomes COM5.
        /// </summary>
        public static string 创建(string 端口)
        {
            int 枚举 = 取可用端口int();

            对之2 = "COM" + 枚举.ToString();

            if (端口 == 对之2)
                对之2 = "COM" + (枚举 + 1).ToString();

            if (vspdctl.CreatePair(端口, 对之2))
                return 对之2;
            else
            {
                // Only this overload attempts driver installation, and it retries CreatePair just
                // once afterwards.
                if (!检查虚拟串口驱动())
                    return null;

                if (vspdctl.CreatePair(端口, 对之2))
                    return 对之2;

                return null;
            }
        }
        /// <summary>
        /// Tries up to ten pairs (n, n+1) starting at the next free number, advancing n by one
        /// after each failure, and returns the lower number of the first pair created, or -1. With
        /// COM3 as the highest port the first try is COM4/COM5, then COM5/COM6.
        /// </summary>
        public static int 创建()
        {
            int 枚举 = 取可用端口int();

            for (int i = 0; i < 10; i++)
            {
                if (创建串口对(枚举))
                    return 枚举;
                枚举++;
            }

            return -1;
        }

        public static bool 已存在端口(string 端口)
        {
            string[] 端口s = SerialPort.GetPortNames();
            // Matches exact names with the default string comparer, so case and spelling must
            // agree with what Windows reports.
            return 端口s.Contains(端口);
        }
        public static string 生成可用端口()
        {
            return "COM" + (取可用端口int()).ToString();

        }
        /// <summary>
        /// Returns one more than the highest numeric COM suffix, so free numbers below it are never
        /// reused; names not starting with "COM" or with a non-numeric suffix are skipped, and with
        /// no ports it returns 1. Example: COM3 and COM10 give 11.
        /// </summary>
        private static int 取可用端口int()
        {
            int 端口 = 0;
            {
                string[] 端口s = SerialPort.GetPortNames();

                foreach (string p in 端口s)
                {
                    if (p.StartsWith("COM"))
                    {
                        int p_int;
                        if (int.TryParse(p.Substring(3), out p_int))
                        {
                            if (p_int > 端口)
                                端口 = p_int;
                        }
                    }
                }
            }

            return 端口 + 1;
        }


        private static bool 创建串口对(int 枚举)
        {
            string comName1 = "COM" + 枚举.ToString();
            string comName2 = "COM" + (枚举 + 1).ToString();
            return vspdctl.CreatePair(comName1, comName2);
        }

        public static bool 删除(string comName1)
            => vspdctl.DeletePair(comName1);

        public static bool 删除所有虚拟串口()
            => vspdctl.DeleteAll();
    }

    /// <summary>
    /// P/Invoke declarations for vspdctl.dll, which is loaded on the first call and raises
    /// DllNotFoundException then if it cannot be found; with no CharSet given, strings marshal as
    /// ANSI and bool as a 4-byte Win32 BOOL.
    /// </summary>
    class vspdctl
    {
        /// <summary>
        /// 生成一对虚拟串口对
        /// </summary>
        /// <param name="comName1">生成串口名称1，如"COM1"</param>
        /// <param name="comName2">生成串口名称2，如"COM2"</param>
        /// <returns>成功为true，失败为false</returns>
        [DllImport("vspdctl.dll")]
        public static extern bool CreatePair(string comName1, string comName2);

        /// <summary>
        /// Called by 删除 with a single port name.
        /// </summary>
        [DllImport("vspdctl.dll")]
        public static extern bool DeletePair(string comName);

        /// <summary>
        /// 删除本软件生成的虚拟串口对
        /// </summary>
        /// <returns>成功为true，失败为false</returns>
        [DllImport("vspdctl.dll")]
        public static extern bool DeleteAll();

        /// <summary>
        /// 设置某个虚拟串口对是否允许波特率级联
        /// </summary>
        /// <param name="comName">任一虚拟串口名称，如"COM1"，将在两端同时设置</param>
        /// <param name="isStrictBaudrate">true为禁止级联，false为允许级联</param>
        /// <returns>成功为true，失败为false</returns>
        [DllImport("vspdctl.dll")]
        public static extern bool SetStrictBaudrateName(string comName, bool isStrictBaudrate);

        /// <summary>
        /// 与SetStrictBaudrateName相同，使用handle(实际上为int32整数)作为参数
        /// </summary>
        /// <param name="handle">任一虚拟串口的handle，将在两端同时设置</param>
        /// <param name="isStrictBaudrate">true为禁止级联，false为允许级联</param>
        /// <returns>成功为true，失败为false</returns>
        [DllImport("vspdctl.dll")]
        public static extern bool SetStrictBaudrateHandle(IntPtr handle, bool isStrictBaudrate);

        /// <summary>
        /// 与SetStrictBaudrateName相同
        /// </summary>
        /// <param name="comName">任一虚拟串口名称，如"COM1"，将在两端同时设置</param>
        /// <param name="isStrictBaudrate">true为禁止级联，false为允许级联</param>
        /// <returns>成功为true，失败为false</returns>
        [DllImport("vspdctl.dll")]
        public static extern bool SetStrictBaudrate(string comName, bool isStrictBaudrate);

        /// <summary>
        /// 发送一个break
        /// </summary>
        /// <param name="comName">串口名称，如"COM1"</param>
        /// <param name="isBreak">true为SetBreak，false为ClearBreak</param>
        /// <returns></returns>
        [DllImport("vspdctl.dll")]
        public static extern bool SetBreak(string comName, bool isBreak);

        /// <summary>
        /// 发送查询总线轮询命令
        /// </summary>
        /// <param name="inBufferPtr">输入buffer指针</param>
        /// <param name="inBufferSize">输入buffer大小</param>
        /// <param name="outBufferPtr">输出buffer指针</param>
        /// <param name="outBufferSize">输出buffer大小</param>
        /// <returns></returns>
        [DllImport("vspdctl.dll")]
        public static extern bool QueryBus(IntPtr inBufferPtr, Int64 inBufferSize, IntPtr outBufferPtr, Int64 outBufferSize);

        /// <summary>
        /// 设置串口连线，配置在总线轮询中消息的流向
        /// </summary>
        /// <param name="comName">串口名称1，如"COM1"</param>
        /// <param name="bufferPtr">接口buffer指针</param>
        /// <param name="bufferSize">接口buffer大小</param>
        /// <returns></returns>
        [DllImport("vspdctl.dll")]
        public static extern bool SetWiring(string comName, IntPtr bufferPtr, Int64 bufferSize);

        /// <summary>
        /// 设置串口连线，配置在总线轮询中消息的方向
        /// </summary>
        /// <param name="comName">串口名称1，如"COM1"</param>
        /// <param name="bufferPtr">接口buffer指针</param>
        /// <param name="bufferSize">接口buffer大小</param>
        /// <returns></returns>
        [DllImport("vspdctl.dll")]
        public static extern bool SetAccessList(string comName, IntPtr bufferPtr, Int64 bufferSize);
    }

}
