/*
 * 替身：Windows 的内核命名事件（System.Threading.EventWaitHandle 带名字时）。
 * Mono 的命名 EventWaitHandle 只在本进程里有效，第二次启动的程序总以为自己是第一个；
 * 这个类在命名空间 收钱快报 里遮住 System.Threading.EventWaitHandle（只对这个命名空间里的代码起作用），
 * 有名字的事件照 Windows 上 .NET 本来的做法经 kernel32 的 CreateEventW/OpenEventW/SetEvent/WaitForSingleObject/CloseHandle，
 * 这里由 dllmap 交给替身库 stubs/win32/win32stub.c，它让别的进程也找得到同名事件；Windows 上就是真的 kernel32。
 * 没有名字的事件照旧是本进程的 System.Threading.EventWaitHandle。只写调用者用到的成员。
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace 收钱快报
{
    /// <summary>
    /// 事件：有名字时是系统里的命名事件（不同进程用同一个名字得到同一个事件），没有名字时只在本进程
    /// </summary>
    public sealed class EventWaitHandle : IDisposable
    {
        const int ERROR_ALREADY_EXISTS = 183;
        const uint WAIT_OBJECT_0 = 0, WAIT_TIMEOUT = 0x102, 等待片段毫秒 = 500;
        const uint SYNCHRONIZE = 0x00100000, EVENT_MODIFY_STATE = 0x0002;

        [DllImport("kernel32.dll", EntryPoint = "CreateEventW", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern 事件句柄 CreateEvent(IntPtr 安全属性, bool 手动复位, bool 初始状态, string 名称);
        [DllImport("kernel32.dll", EntryPoint = "OpenEventW", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern 事件句柄 OpenEvent(uint 访问, bool 继承, string 名称);
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool SetEvent(事件句柄 句柄);
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern uint WaitForSingleObject(IntPtr 句柄, uint 毫秒);
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool CloseHandle(IntPtr 句柄);

        /// <summary>
        /// 内核事件的句柄：和 .NET 的 SafeWaitHandle 一样，正在等待时 Dispose 要等这次等待结束才真的关掉
        /// </summary>
        sealed class 事件句柄 : SafeHandleZeroOrMinusOneIsInvalid
        {
            事件句柄() : base(true) { }
            protected override bool ReleaseHandle() => CloseHandle(handle);
        }

        readonly System.Threading.EventWaitHandle 本进程事件;
        readonly 事件句柄 句柄;

        public EventWaitHandle(bool initialState, EventResetMode mode)
        {
            本进程事件 = new System.Threading.EventWaitHandle(initialState, mode);
        }

        public EventWaitHandle(bool initialState, EventResetMode mode, string name, out bool createdNew)
        {
            if (string.IsNullOrEmpty(name))
            {
                本进程事件 = new System.Threading.EventWaitHandle(initialState, mode);
                createdNew = true;
                return;
            }
            句柄 = CreateEvent(IntPtr.Zero, mode == EventResetMode.ManualReset, initialState, name);
            var 错误 = Marshal.GetLastWin32Error();
            if (句柄.IsInvalid) throw new Win32Exception(错误, "无法建立命名事件 " + name);
            createdNew = 错误 != ERROR_ALREADY_EXISTS;
            AppDomain.CurrentDomain.ProcessExit += 进程退出;
        }

        EventWaitHandle(事件句柄 已打开的句柄)
        {
            句柄 = 已打开的句柄;
            AppDomain.CurrentDomain.ProcessExit += 进程退出;
        }

        /// <summary>
        /// 进程退出时系统就关掉它的句柄；Mono 在真正退出前还要停线程、跑终结器，这里先关掉，
        /// 免得紧接着启动的程序（例如 主窗口类.重启）以为它还在。正在等的线程就一直等到进程结束
        /// </summary>
        void 进程退出(object 发送者, EventArgs 参数)
        {
            if (句柄.IsClosed) return;
            CloseHandle(句柄.DangerousGetHandle());
            句柄.SetHandleAsInvalid();
        }

        /// <summary>
        /// 打开已有的命名事件；没有这个事件时返回 false
        /// </summary>
        public static bool TryOpenExisting(string name, out EventWaitHandle result)
        {
            var h = OpenEvent(EVENT_MODIFY_STATE | SYNCHRONIZE, false, name);
            if (h.IsInvalid)
            {
                h.Dispose();
                result = null;
                return false;
            }
            result = new EventWaitHandle(h);
            return true;
        }

        public bool Set()
        {
            if (本进程事件 != null) return 本进程事件.Set();
            return SetEvent(句柄);
        }

        public bool WaitOne()
        {
            if (本进程事件 != null) return 本进程事件.WaitOne();
            var 已引用 = false;
            try
            {
                句柄.DangerousAddRef(ref 已引用);
                var h = 句柄.DangerousGetHandle();
                // 一段一段地等：线程一直停在原生代码里时，Mono 在进程退出时停不下这个后台线程，进程就退不出去
                for (;;)
                {
                    var 结果 = WaitForSingleObject(h, 等待片段毫秒);
                    if (结果 == WAIT_OBJECT_0) return true;
                    if (结果 == WAIT_TIMEOUT) continue;
                    if (句柄.IsClosed) Thread.Sleep(Timeout.Infinite);
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
            }
            finally
            {
                if (已引用) 句柄.DangerousRelease();
            }
        }

        public void Dispose()
        {
            本进程事件?.Dispose();
            if (句柄 == null) return;
            AppDomain.CurrentDomain.ProcessExit -= 进程退出;
            句柄.Dispose();
        }
    }
}
