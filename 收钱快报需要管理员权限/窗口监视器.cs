using System;
using System.Runtime.InteropServices;

public static class 窗口监视器
{
    private delegate void WinEventDelegate(IntPtr hWinEventHook, uint eventType, IntPtr hwnd, int idObject, int idChild, uint dwEventThread, uint dwmsEventTime);

    [DllImport("user32.dll")]
    private static extern IntPtr SetWinEventHook(uint eventMin, uint eventMax, IntPtr hmodWinEventProc, WinEventDelegate lpfnWinEventProc, uint idProcess, uint idThread, uint dwFlags);

    [DllImport("user32.dll")]
    private static extern bool UnhookWinEvent(IntPtr hWinEventHook);

    [DllImport("user32.dll")]
    private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

    private const uint WINEVENT_OUTOFCONTEXT = 0;
    private const uint EVENT_SYSTEM_FOREGROUND = 3;

    /// <summary>
    /// Kept in a static field so the delegate is not collected while the native hook still calls
    /// it.
    /// </summary>
    private static WinEventDelegate _winEventDelegate;
    private static IntPtr _winEventHook;
    static Action<IntPtr> 处理出现的新窗口;

    public static void 监视窗口出现(Action<IntPtr> 处理出现的新窗口)
    {
        // Only one callback is kept; a later call replaces it.
        窗口监视器.处理出现的新窗口 = 处理出现的新窗口;
        _winEventDelegate = new WinEventDelegate(WinEventProc);

        // 订阅前景窗口变化事件
        _winEventHook = SetWinEventHook(
                EVENT_SYSTEM_FOREGROUND,
                EVENT_SYSTEM_FOREGROUND,
                IntPtr.Zero,
                _winEventDelegate,
                0,
                0,
                WINEVENT_OUTOFCONTEXT);
    }
    public static void 停止监视窗口出现()
    {
        // 取消事件订阅
        UnhookWinEvent(_winEventHook);
    }
    private static void WinEventProc(IntPtr hWinEventHook, uint eventType, IntPtr hWnd, int idObject, int idChild, uint dwEventThread, uint dwmsEventTime)
    {
        // Events without a window handle are ignored.
        if (hWnd != IntPtr.Zero)
        {
            处理出现的新窗口.Invoke(hWnd);
        }
    }
}
