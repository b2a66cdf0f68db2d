/*
 * Keeps one process-wide health-report session and forwards startup milestones, exceptions and the
 * exit code to it. 初始化 swaps in a new session and disposes any previous one. 报告退出 takes the
 * session out atomically, so the exit is reported and the session disposed at most once. After
 * that, the other report calls do nothing.
 */
using System;
using System.Threading;
using Playpay.ModuleRuntime;

namespace 收钱快报
{
    internal static class 启动器健康报告
    {
        private static 启动器健康报告会话 当前会话;

        private static Int32 已登记进程退出;

        public static void 初始化(String[] 参数)
        {
            var 新会话 = 启动器健康报告会话.尝试创建(参数, new 启动器健康报告配置());
            var 旧会话 = Interlocked.Exchange(ref 当前会话, 新会话);
            旧会话?.Dispose();
            // The 0-to-1 exchange means repeated 初始化 calls never add a second ProcessExit handler.
            if (Interlocked.Exchange(ref 已登记进程退出, 1) == 0)
            {
                AppDomain.CurrentDomain.ProcessExit += (发送者, 事件) =>
                {
                    // Exceptions are swallowed so a failing report cannot escape the exit handler.
                    try { 报告退出(Environment.ExitCode); }
                    catch { }
                };
            }
        }

        public static void 报告核心就绪()
        {
            var 会话 = 当前会话;
            if (会话 == null)
            {
                return;
            }
            会话.报告核心就绪();
        }

        public static void 报告窗口已显示()
        { 当前会话?.报告窗口已显示(); }

        public static void 报告退出(Int32 退出码)
        {
            var 会话 = Interlocked.Exchange(ref 当前会话, null);
            if (会话 == null)
            {
                return;
            }

            try
            {
                会话.报告退出(退出码);
            }
            finally
            {
                会话.Dispose();
            }
        }

        public static void 报告异常(String 来源, Exception 异常)
        { 当前会话?.报告异常(来源, 异常); }
    }
}
