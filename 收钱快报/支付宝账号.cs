/*
 * Manages Alipay helper processes, one 支付宝账号 per process, held in the static List with 主 as the
 * primary entry. Each account keeps its process, the WCF OperationContext used to reach its
 * callback channel, and a heartbeat deadline. 启用支付宝 runs on a background thread. It waits for or
 * creates 主, starts or shows the process, then starts 支付宝心跳维护. That loop restarts exited processes
 * and kills those whose deadline has passed. 退出支付宝s stops the loop before shutting every process
 * down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using 收钱快报;
using 微信支付宝收款语音播报.Properties;

namespace 收钱快报
{
    public class 支付宝账号
    {
        public DateTime 心跳超时时间;
        public string Id { get; set; }
        public string 昵称 { get; set; }
        public string 图像 { get; set; }
        public string 邮箱 { get; set; }
        public string sid { get; set; }
        public bool 登录成功;
        /// <summary>
        /// True once the clock passes 心跳超时时间; 启动进程 sets that deadline 120 seconds after each start.
        /// </summary>
        public bool 心跳超时 { get => DateTime.Now > 心跳超时时间; }
        public OperationContext Current;
        /// <summary>
        /// Reads the callback channel from Current on every access, so Current must already be set
        /// or this throws.
        /// </summary>
        public I支付宝接口 回 { get => Current.GetCallbackChannel<I支付宝接口>(); }
        public Process 支付宝进程;
        

        /// <summary>
        /// Forwards the URL only while a process object exists; the result is true either way.
        /// </summary>
        public bool 设置支付宝登陆url(string a)
        {
            if (支付宝进程 != null)
            {
                回.设置登陆url(a);
            }
            return true;
        }

        /// <summary>
        /// Asks the process to exit through the callback first, ignoring any channel failure, then
        /// kills it if it is still running.
        /// </summary>
        public void 退出支付宝进程()
        {
            try {
                回.退出();
            }
            catch (Exception)
            {

            }
            if (支付宝进程 == null || 支付宝进程.HasExited)
                return;
            支付宝进程.Kill();

        }
        #region //状态
        /// <summary>
        /// The heartbeat thread is stopped first so it cannot restart processes while they are
        /// being closed. Nulling 支付宝进程 makes any later heartbeat pass skip the entry.
        /// </summary>
        internal static void 退出支付宝s()
        {
            if (List ==null)
                return ;
            功能函数.关闭唯一后台线程(支付宝心跳维护);
            List .ForEach(item=> { item.退出支付宝进程(); item.支付宝进程 = null; } );
        }



        internal static bool 已打开()
        {
            return 主 != null ;
        }


        public static void 启用支付宝()
        {
            功能函数.唯一后台线程(() => {
                自动重启 = true;
                if (主 == null)
                {
                    // If a process named 支付宝 is already running, this polls for 主 to be assigned
                    // instead of creating a second entry.
                    if (!(Process.GetProcessesByName("支付宝").Length < 1))
                    {
                        // Polls every 3 seconds for at most 30 rounds, roughly 90 seconds, before
                        // giving up and initializing.
                        int c = 0;//计数避免一直阻塞
                        while (主 == null)
                        {
                            c++;
                            if (c > 30)
                            {
                                break;
                            }

                            Thread.Sleep(3000);
                        }
                    }

                    // 初始化 replaces List with a new list whose only entry is 主.
                    if (主 == null)
                        初始化();
                }

                if (主.支付宝进程 == null || 主.支付宝进程.HasExited == true)
                {
                    主.启动进程();
                }
                else
                {
                    // A live process is shown rather than restarted, unless the hide setting is
                    // on.
                    if (Settings.Default.隐藏支付宝及旺旺 == false)
                    显示窗口s(true);
                }
                启动.启动接收窗口消息();
                功能函数.唯一后台线程(支付宝心跳维护);
            }
            );
        }
        public DateTime 启动时间 = DateTime.Now;
        private static bool 自动重启;

        /// <summary>
        /// Makes one start attempt from the startup folder. If that fails with a Win32Exception
        /// because the file is missing, it retries once with the path from 在线服务. Other failures are
        /// turned into a user hint and logged. Start time and heartbeat deadline are reset even
        /// when starting failed.
        /// </summary>
        public void 启动进程()
        {
            var 重启新支付宝 = false;
            var ali = Application.StartupPath + "\\支付宝.exe";

            while(true)
            {
                try
                {
                    在线服务.获取本地可执行文件路径("支付宝收款监控.dll");
                    支付宝进程 = Process.Start(ali);
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    if (重启新支付宝 == false && !File.Exists(ali))
                    {
                        ali = 在线服务.获取本地可执行文件路径("支付宝.exe");
                        if (File.Exists(ali))
                        {
                            重启新支付宝 = true;
                            continue;
                        }
                    }

                    var e = ex.Message;
                    if (e.Contains("病毒"))
                        e = "被杀毒软件或防火墙阻止,请设置好它们";
                    else if (ex.ErrorCode == -2147467259)
                        e = "支付宝,被杀毒软件或防火墙删除文件,请设置好它们,重新安装软件";
                    else if (e.Contains("损坏"))
                        e = "程序文件损坏,请重新安装软件";
                    主窗口类.信息框("启动支付宝失败:" + e);
                    公共功能.记录异常(new System.ComponentModel.Win32Exception("ErrorCode:" + ex.ErrorCode, ex));
                }
                catch (Exception ex)
                {
                    主窗口类.信息框("启动支付宝失败:" + ex.Message);
                    公共功能.记录异常(ex);
                }
                break;
            }

            启动时间 = DateTime.Now;
            心跳超时时间 = 启动时间.AddSeconds(120);

        }

        /// <summary>
        /// List must already exist; 初始化 creates it.
        /// </summary>
        internal static 支付宝账号 添加()
        {
            var it = new 支付宝账号();
            List.Add(it);
            return it;
        }
        #endregion  //状态
        #region//初始化

        #region //wxid

        #endregion  //wxid

        #region//hook

        [DllImport("WeiXinDll.dll", CallingConvention = CallingConvention.Cdecl)]
        public extern static void 隐藏旺旺(bool b);
        #endregion //hook

        #region//信息
        #endregion  //信息

        #region//监控

        public static List<支付宝账号> List;
        internal static void 初始化()
        {
            List = new List<支付宝账号>();
            主 = 添加();
        }

        /// <summary>
        /// Checks every account once per second while the main window runs. Exceptions are logged
        /// so the loop keeps going.
        /// </summary>
        private static void 支付宝心跳维护()
        {
            while (主窗口类.正常运行)
            {
                Thread.Sleep(1000);

                try
                {
                    if (List ==null)
                    {
                        continue;
                    }
                    foreach (var item in List)
                    {
                        if (item.支付宝进程==null)
                        {
                            continue;
                        }
                        if (item.支付宝进程.HasExited)
                        {
                            if (自动重启 && Settings.Default.支付宝自动化)
                            {
                                // Example: a process started at 12:00:00 that exits at 12:00:40
                                // has run 40 s, which is under 60, so the user is asked. A true
                                // reply turns auto-restart off for all accounts.
                                if (功能函数.是否小于( (DateTime.Now - item.启动时间).TotalSeconds , 60))
                                {
                                    自动重启 = ! 主窗口类.信息框("支付宝频繁重启,是否停止自动重启支付宝?");//防止恶性循环内存暴涨
                                }
                                if (自动重启)
                                {
                                    主窗口类.提醒("正在启动支付宝");
                                    item.启动进程();
                                }
                            }
                                
                            continue  ;
                        }
                        // Killing here makes the next pass see HasExited, and that pass restarts
                        // the process when automation allows it.
                        if (item.心跳超时)
                        {
                            主窗口类.提醒("支付宝心跳超时");
                            if (Settings.Default.支付宝自动化) 主窗口类.提醒("正在重启");
                            item.退出支付宝进程();
                        }
                        
                    }
                }
                catch (ThreadAbortException ) { }
                catch (Exception error)
                {
                    公共功能.记录异常(error);
                }
            }
        }



        public static 支付宝账号 主;
        internal static bool 是否启用()
        {
           return 主窗口类.软件设置.支付宝自动化;
        }
        /// <summary>
        /// A failure on one account's callback is ignored, so the remaining accounts still get the
        /// call.
        /// </summary>
        internal static void 显示窗口s(bool v)
        {
            if (List != null)
            {
                foreach (var item in List)
                {
                    try
                    {
                       
                        item.回.显示窗口(v);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        #endregion   //监控
        #endregion
    }
}
