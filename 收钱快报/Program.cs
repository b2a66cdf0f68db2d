using System;
using System.Windows.Forms;

namespace 收钱快报
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点：数据库恢复窗口的入口、启动器报告、启动加载窗口，然后启动收钱快报；
        /// 启动抛出的异常显示在致命错误窗口里，退出码为 1（启动器的退出报告在进程退出时发出）
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (数据库恢复交接.处理恢复入口(args)) return;
            启动器健康报告.初始化(args);
            // 界面线程的同步上下文先在这个线程上建好：Mono 的 WindowsFormsSynchronizationContext 全进程只有一个投递用的控件，
            // 建在第一个建窗口的线程上；让加载窗口的线程先建，它结束后投递（异步下载的后续等）就都没人处理了
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // 等加载窗口在它自己的线程上建好、显示出来，再在这个线程上建窗口：
            // 两个线程同时建窗口时 Mono 的 libgdiplus（pango）会崩溃
            启动加载窗口服务.显示并等待就绪(10000);
            try
            {
                启动.运行(args);
            }
            catch (Exception 异常)
            {
                启动加载窗口服务.关闭();
                Environment.ExitCode = 1;
                启动器健康报告.报告异常("启动", 异常);
                客户机闪退捕获.记录生命周期事件("启动", 异常.GetType().FullName + "：" + 异常.Message, true);
                var 内容 = 致命错误内容生成器.生成("启动失败", 异常, 客户机闪退捕获.日志路径,
                    typeof(Program).Assembly.GetName().Version.ToString());
                // 窗口的“关闭软件”按钮靠 DialogResult 关闭，要模式显示
                using (var 窗口 = new 致命错误窗口(内容))
                    窗口.ShowDialog();
            }
            finally
            {
                启动加载窗口服务.关闭();
            }
        }
    }
}
