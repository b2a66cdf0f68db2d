using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Automation;
using System.Windows.Forms;
using Microsoft.Win32;

namespace 收钱快报
{
    /// <summary>
    /// Win32 接口：窗口、消息、按键、鼠标等 user32/kernel32 调用的封装
    /// </summary>
    public static class Win32API
    {
        #region 类型与常量
        /// <summary>窗口过程（32 位程序，LRESULT 为 int）</summary>
        public delegate int WNDPROC(IntPtr hWnd, uint message, IntPtr wParam, IntPtr lParam);
        public const uint WM_DESTROY = 0x0002, WM_COPYDATA = 0x004A;
        const uint WM_SETTEXT = 0x000C, WM_GETTEXT = 0x000D, WM_KEYDOWN = 0x0100, WM_KEYUP = 0x0101;
        const uint KEYEVENTF_EXTENDEDKEY = 0x0001, KEYEVENTF_KEYUP = 0x0002;
        const uint MOUSEEVENTF_LEFTDOWN = 0x0002, MOUSEEVENTF_LEFTUP = 0x0004;
        const uint SWP_NOSIZE = 0x0001, SWP_NOMOVE = 0x0002, SWP_NOACTIVATE = 0x0010;
        const byte VK_SHIFT = 0x10, VK_CONTROL = 0x11, VK_MENU = 0x12, VK_MEDIA_PLAY_PAUSE = 0xB3;
        static readonly IntPtr HWND_TOP = IntPtr.Zero;

        public enum 窗口消息 { WM_NCHITTEST = 0x0084 }
        public enum CmdShowEnum { SW_HIDE = 0, SW_SHOWNORMAL = 1, SW_SHOW = 5, SW_RESTORE = 9 }
        [Flags] public enum KeyModifiers { None = 0, Alt = 1, Ctrl = 2, Shift = 4, WindowsKey = 8 }
        [StructLayout(LayoutKind.Sequential)] public struct RECT { public int left, top, right, bottom; }
        [StructLayout(LayoutKind.Sequential)]
        public struct DRAWITEMSTRUCT { public int CtlType, CtlID, itemID, itemAction, itemState; public IntPtr hwndItem, hDC; public RECT rcItem; public IntPtr itemData; }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct WNDCLASS
        {
            public uint style;
            public WNDPROC lpfnWndProc;
            public int cbClsExtra, cbWndExtra;
            public IntPtr hInstance, hIcon, hCursor, hbrBackground;
            public string lpszMenuName, lpszClassName;
        }
        [StructLayout(LayoutKind.Sequential)] struct POINT { public int x, y; }
        [StructLayout(LayoutKind.Sequential)]
        struct MSG { public IntPtr hwnd; public uint message; public IntPtr wParam, lParam; public uint time; public POINT pt; }
        [StructLayout(LayoutKind.Sequential)]
        struct COPYDATASTRUCT { public IntPtr dwData; public int cbData; public IntPtr lpData; }

        /// <summary>主屏幕缩放比例</summary>
        public static class PrimaryScreen
        {
            /// <summary>水平 DPI / 96</summary>
            public static float ScaleX
            {
                get { using (var g = Graphics.FromHwnd(IntPtr.Zero)) return g.DpiX / 96f; }
            }
        }
        #endregion

        #region 原始接口
        // 含字符串的接口一律用 W 版本：类名“收钱快报窗口类名”是中文，A 版本在非中文系统上会变成问号
        [DllImport("user32", EntryPoint = "FindWindowW", CharSet = CharSet.Unicode, ExactSpelling = true)] public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32", EntryPoint = "FindWindowW", CharSet = CharSet.Unicode, ExactSpelling = true)] public static extern int FindWindowint(string lpClassName, string lpWindowName);
        [DllImport("user32")] public static extern bool ShowWindowAsync(IntPtr hWnd, CmdShowEnum nCmdShow);
        [DllImport("user32")] public static extern bool ShowWindowAsync(int hWnd, CmdShowEnum nCmdShow);
        [DllImport("user32")] public static extern IntPtr GetForegroundWindow();
        [DllImport("user32")] public static extern IntPtr GetFocus();
        [DllImport("user32")] public static extern IntPtr GetParent(IntPtr hWnd);
        [DllImport("user32")] public static extern int GetWindowLongA(IntPtr hWnd, int nIndex);
        [DllImport("user32")] public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out int processId);
        [DllImport("user32", EntryPoint = "DefWindowProcW", ExactSpelling = true)] public static extern int DefWindowProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32")] public static extern void PostQuitMessage(int nExitCode);
        [DllImport("kernel32")] public static extern int LoadLibrary(string lpFileName);
        [DllImport("kernel32")] public static extern IntPtr GetProcAddress(int hModule, string lpProcName);
        [DllImport("kernel32")] public static extern bool FreeLibrary(int hModule);
        [DllImport("kernel32")] public static extern int GetLastError();

        [DllImport("user32", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)] static extern ushort RegisterClassW(ref WNDCLASS lpWndClass);
        [DllImport("user32", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        static extern IntPtr CreateWindowExW(uint dwExStyle, string lpClassName, string lpWindowName, uint dwStyle, int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam);
        [DllImport("user32", ExactSpelling = true)] static extern int GetMessageW(out MSG lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax);
        [DllImport("user32", ExactSpelling = true)] static extern bool TranslateMessage(ref MSG lpMsg);
        [DllImport("user32", ExactSpelling = true)] static extern IntPtr DispatchMessageW(ref MSG lpMsg);
        [DllImport("user32", CharSet = CharSet.Unicode, ExactSpelling = true)] static extern IntPtr SendMessageW(IntPtr hWnd, uint msg, IntPtr wParam, ref COPYDATASTRUCT lParam);
        [DllImport("user32", CharSet = CharSet.Unicode, ExactSpelling = true)] static extern IntPtr SendMessageW(IntPtr hWnd, uint msg, IntPtr wParam, StringBuilder lParam);
        [DllImport("user32", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)] static extern IntPtr SendMessageW(IntPtr hWnd, uint msg, IntPtr wParam, string lParam);
        [DllImport("user32", EntryPoint = "PostMessageW", ExactSpelling = true)] public static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32", ExactSpelling = true)] static extern int GetWindowTextLengthW(IntPtr hWnd);
        [DllImport("user32", CharSet = CharSet.Unicode, ExactSpelling = true)] static extern int GetWindowTextW(IntPtr hWnd, StringBuilder lpString, int nMaxCount);
        [DllImport("user32", CharSet = CharSet.Unicode, ExactSpelling = true)] static extern int GetClassNameW(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);
        [DllImport("user32", CharSet = CharSet.Unicode, ExactSpelling = true)] static extern IntPtr FindWindowExW(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
        [DllImport("user32", ExactSpelling = true)] static extern bool IsIconic(IntPtr hWnd);
        [DllImport("user32", ExactSpelling = true)] static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32", ExactSpelling = true)] static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
        [DllImport("user32", ExactSpelling = true)] static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, IntPtr dwExtraInfo);
        [DllImport("user32", ExactSpelling = true)] static extern uint MapVirtualKeyW(uint uCode, uint uMapType);
        [DllImport("user32", ExactSpelling = true)] static extern bool GetCursorPos(out POINT lpPoint);
        [DllImport("user32", ExactSpelling = true)] static extern bool SetCursorPos(int X, int Y);
        [DllImport("user32", ExactSpelling = true)] static extern void mouse_event(uint dwFlags, int dx, int dy, uint dwData, IntPtr dwExtraInfo);
        #endregion

        #region 消息窗口
        /// <summary>保持窗口过程委托不被回收（本机代码一直持有它的指针）</summary>
        static WNDPROC 窗口过程;

        /// <summary>
        /// 注册窗口类并创建一个隐藏的顶层窗口（不是仅消息窗口，这样别的进程能用 FindWindow 找到它），返回句柄。
        /// 必须在随后运行 消息循环 的线程上调用。
        /// </summary>
        public static IntPtr RegisterWindow(WNDPROC 回调, string 类名)
        {
            窗口过程 = 回调;
            IntPtr hInstance = Marshal.GetHINSTANCE(typeof(Win32API).Module);
            var wc = new WNDCLASS { lpfnWndProc = 回调, hInstance = hInstance, lpszClassName = 类名 };
            if (RegisterClassW(ref wc) == 0)
                throw new Win32Exception(Marshal.GetLastWin32Error(), "注册窗口类失败:" + 类名);
            // 样式 0（WS_OVERLAPPED，无 WS_VISIBLE）：窗口不显示
            IntPtr hWnd = CreateWindowExW(0, 类名, 类名, 0, 0, 0, 0, 0, IntPtr.Zero, IntPtr.Zero, hInstance, IntPtr.Zero);
            if (hWnd == IntPtr.Zero)
                throw new Win32Exception(Marshal.GetLastWin32Error(), "创建窗口失败:" + 类名);
            return hWnd;
        }

        /// <summary>本线程的消息循环，收到 WM_QUIT（或出错）时返回</summary>
        public static void 消息循环()
        {
            MSG msg;
            while (GetMessageW(out msg, IntPtr.Zero, 0, 0) > 0)
            {
                TranslateMessage(ref msg);
                DispatchMessageW(ref msg);
            }
        }

        /// <summary>
        /// 用 WM_COPYDATA 把字符串发给窗口：lpData 是 UTF-16 文本（含结尾 \0），cbData 是字节数，
        /// 接收方用 Marshal.PtrToStringUni(lpData) 读取。
        /// </summary>
        public static void 发送数据(IntPtr hWnd, int 标识, string 数据)
        {
            数据 = 数据 ?? "";
            IntPtr p = Marshal.StringToHGlobalUni(数据);
            try
            {
                var cds = new COPYDATASTRUCT { dwData = (IntPtr)标识, cbData = (数据.Length + 1) * 2, lpData = p };
                SendMessageW(hWnd, WM_COPYDATA, IntPtr.Zero, ref cds);
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }
        #endregion

        #region 窗口信息
        /// <summary>窗口标题（GetWindowText）</summary>
        public static string 获取窗口标题(IntPtr hWnd)
        {
            int n = GetWindowTextLengthW(hWnd);
            var sb = new StringBuilder(n + 1);
            GetWindowTextW(hWnd, sb, sb.Capacity);
            return sb.ToString();
        }

        /// <summary>窗口文本，最多 100 个字符（WM_GETTEXT，可读其它进程的控件）</summary>
        public static string 获取窗口文本100(IntPtr hWnd)
        {
            var sb = new StringBuilder(100);
            SendMessageW(hWnd, WM_GETTEXT, (IntPtr)100, sb);
            return sb.ToString();
        }

        /// <summary>窗口类名，失败返回 null</summary>
        public static string 获取窗口类名(IntPtr hWnd)
        {
            var sb = new StringBuilder(256);
            if (GetClassNameW(hWnd, sb, sb.Capacity) == 0)
                return null;
            return sb.ToString();
        }

        /// <summary>
        /// 窗口在同类名、同文本的顶层窗口中的序号（从 0 起，找不到返回 -1）。与 获取窗口句柄 配对使用。
        /// </summary>
        public static int 获取窗口索引(IntPtr hWnd, string 类名, string 文本)
        {
            IntPtr h = IntPtr.Zero;
            for (int i = 0; ; i++)
            {
                h = FindWindowExW(IntPtr.Zero, h, 类名, 文本);
                if (h == IntPtr.Zero)
                    return -1;
                if (h == hWnd)
                    return i;
            }
        }

        /// <summary>同类名、同文本的顶层窗口中第 索引 个（从 0 起）的句柄，没有则返回 IntPtr.Zero</summary>
        public static IntPtr 获取窗口句柄(string 类名, string 文本, int 索引)
        {
            if (索引 < 0)
                return IntPtr.Zero;
            IntPtr h = IntPtr.Zero;
            for (int i = 0; i <= 索引; i++)
            {
                h = FindWindowExW(IntPtr.Zero, h, 类名, 文本);
                if (h == IntPtr.Zero)
                    break;
            }
            return h;
        }

        /// <summary>窗口所属进程的 Id</summary>
        public static int 获取窗口进程Id(IntPtr hWnd)
        {
            int pid;
            GetWindowThreadProcessId(hWnd, out pid);
            return pid;
        }

        /// <summary>进程的可执行文件路径，取不到（进程已退出、权限或位数不同）时返回 ""</summary>
        public static string 获取进程文件路径(int pid)
        {
            try
            {
                using (var p = Process.GetProcessById(pid))
                    return p.MainModule.FileName;
            }
            catch (Exception)
            {
                return "";
            }
        }
        #endregion

        #region 窗口操作
        /// <summary>用 WM_SETTEXT 设置窗口（控件）文本，返回 0 表示失败（可用 GetLastError 取原因）</summary>
        public static int 设置窗口文本(IntPtr hWnd, string 文本)
        {
            return SendMessageW(hWnd, WM_SETTEXT, IntPtr.Zero, 文本 ?? "").ToInt32();
        }

        /// <summary>激活窗口：最小化的先还原，再置为前台窗口</summary>
        public static void 激活窗口(IntPtr hWnd)
        {
            if (IsIconic(hWnd))
                ShowWindowAsync(hWnd, CmdShowEnum.SW_RESTORE);
            SetForegroundWindow(hWnd);
        }

        /// <summary>把窗口放到 Z 序最上面，不激活、不改变位置大小，也不改变它的置顶（TopMost）状态</summary>
        public static void 置窗口到顶层(IntPtr hWnd)
        {
            SetWindowPos(hWnd, HWND_TOP, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE);
        }
        #endregion

        #region 键盘鼠标
        /// <summary>模拟按下并松开一个键（keybd_event，发给当前前台窗口）；Keys 中的修饰位被忽略</summary>
        public static void 模拟按键(Keys 键)
        {
            byte vk = (byte)(键 & Keys.KeyCode);
            keybd_event(vk, 0, 0, IntPtr.Zero);
            keybd_event(vk, 0, KEYEVENTF_KEYUP, IntPtr.Zero);
        }

        /// <summary>向指定窗口投递 WM_KEYDOWN / WM_KEYUP（不需要窗口在前台）</summary>
        public static void 模拟按键消息(IntPtr hWnd, int 虚拟键)
        {
            // lParam：重复次数 1，16-23 位为扫描码；松开时 30、31 位置 1
            uint 扫描码 = MapVirtualKeyW((uint)虚拟键, 0) & 0xFF;
            PostMessage(hWnd, WM_KEYDOWN, (IntPtr)虚拟键, (IntPtr)(int)(1u | (扫描码 << 16)));
            PostMessage(hWnd, WM_KEYUP, (IntPtr)虚拟键, (IntPtr)unchecked((int)(0xC0000001u | (扫描码 << 16))));
        }

        /// <summary>模拟组合键：按下所选的 Ctrl/Alt/Shift，按下松开 键，再按相反顺序松开修饰键</summary>
        public static void 模拟组合按键(bool ctrl, bool alt, bool shift, Keys 键)
        {
            if (ctrl) keybd_event(VK_CONTROL, 0, 0, IntPtr.Zero);
            if (alt) keybd_event(VK_MENU, 0, 0, IntPtr.Zero);
            if (shift) keybd_event(VK_SHIFT, 0, 0, IntPtr.Zero);
            模拟按键(键);
            if (shift) keybd_event(VK_SHIFT, 0, KEYEVENTF_KEYUP, IntPtr.Zero);
            if (alt) keybd_event(VK_MENU, 0, KEYEVENTF_KEYUP, IntPtr.Zero);
            if (ctrl) keybd_event(VK_CONTROL, 0, KEYEVENTF_KEYUP, IntPtr.Zero);
        }

        /// <summary>模拟多媒体“播放/暂停”键</summary>
        public static void 模拟暂停按键()
        {
            keybd_event(VK_MEDIA_PLAY_PAUSE, 0, KEYEVENTF_EXTENDEDKEY, IntPtr.Zero);
            keybd_event(VK_MEDIA_PLAY_PAUSE, 0, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, IntPtr.Zero);
        }

        /// <summary>把鼠标移到屏幕坐标 (x, y) 左键单击，再移回原来的位置</summary>
        public static void 点击鼠标并还原位置(int x, int y)
        {
            POINT 原位置;
            GetCursorPos(out 原位置);
            SetCursorPos(x, y);
            mouse_event(MOUSEEVENTF_LEFTDOWN, 0, 0, 0, IntPtr.Zero);
            mouse_event(MOUSEEVENTF_LEFTUP, 0, 0, 0, IntPtr.Zero);
            SetCursorPos(原位置.x, 原位置.y);
        }
        #endregion

        #region 千牛安装（仅管理员辅助程序使用）
        /// <summary>
        /// 激活 窗口，再点击 元素：支持 InvokePattern 就调用 Invoke，否则在它的矩形中心单击鼠标
        /// </summary>
        public static void 点击窗口(AutomationElement 窗口, AutomationElement 元素)
        {
            激活窗口((IntPtr)窗口.Current.NativeWindowHandle);
            object 模式;
            if (元素.TryGetCurrentPattern(InvokePattern.Pattern, out 模式))
            {
                ((InvokePattern)模式).Invoke();
                return;
            }
            System.Windows.Rect r = 元素.Current.BoundingRectangle;
            点击鼠标并还原位置((int)(r.Left + r.Width / 2), (int)(r.Top + r.Height / 2));
        }

        /// <summary>
        /// 禁止千牛自动更新：从“卸载程序”注册表项找到千牛的安装目录，
        /// 把目录里文件名含 update 的 exe 改名为 *.exe.禁用，更新程序就无法再运行。
        /// </summary>
        public static void 禁止千牛更新()
        {
            const string 卸载项 = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";
            foreach (var 根 in new[] { Registry.LocalMachine, Registry.CurrentUser })
            {
                using (var 卸载 = 根.OpenSubKey(卸载项))
                {
                    if (卸载 == null) continue;
                    foreach (var 名 in 卸载.GetSubKeyNames())
                    {
                        using (var 项 = 卸载.OpenSubKey(名))
                        {
                            var 显示名 = 项?.GetValue("DisplayName") as string;
                            if (显示名 == null || !显示名.Contains("千牛")) continue;
                            var 目录 = 项.GetValue("InstallLocation") as string;
                            if (string.IsNullOrWhiteSpace(目录))
                            {
                                var 卸载命令 = (项.GetValue("UninstallString") as string ?? "").Trim();
                                if (卸载命令.StartsWith("\"")) 卸载命令 = 卸载命令.Substring(1, 卸载命令.IndexOf('"', 1) - 1);
                                目录 = 卸载命令 == "" ? null : Path.GetDirectoryName(卸载命令);
                            }
                            if (目录 == null || !Directory.Exists(目录.Trim('"'))) continue;
                            foreach (var exe in Directory.GetFiles(目录.Trim('"'), "*.exe", SearchOption.AllDirectories))
                            {
                                if (Path.GetFileName(exe).IndexOf("update", StringComparison.OrdinalIgnoreCase) < 0) continue;
                                try { File.Move(exe, exe + ".禁用"); }
                                catch (Exception) { }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 开机启动
        /// <summary>
        /// 开机启动：在“启动”文件夹里建本程序的快捷方式 名称.lnk（WScript.Shell）
        /// </summary>
        public static void 添加开机启动快捷方式(string 名称)
        {
            var 类型 = Type.GetTypeFromProgID("WScript.Shell", true);
            var 外壳 = Activator.CreateInstance(类型);
            var 快捷方式 = 类型.InvokeMember("CreateShortcut", System.Reflection.BindingFlags.InvokeMethod, null, 外壳,
                new object[] { Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), 名称 + ".lnk") });
            var t = 快捷方式.GetType();
            t.InvokeMember("TargetPath", System.Reflection.BindingFlags.SetProperty, null, 快捷方式, new object[] { Application.ExecutablePath });
            t.InvokeMember("WorkingDirectory", System.Reflection.BindingFlags.SetProperty, null, 快捷方式, new object[] { Application.StartupPath });
            t.InvokeMember("Save", System.Reflection.BindingFlags.InvokeMethod, null, 快捷方式, null);
        }
        #endregion
    }

    /// <summary>波形输出音量</summary>
    public static class 音量api
    {
        [DllImport("winmm.dll")] public static extern int waveOutSetVolume(IntPtr hwo, uint dwVolume);
    }

    /// <summary>系统版本判断</summary>
    public static class 系统
    {
        /// <summary>Vista（6.0）及以上</summary>
        public static bool xp以上 => Environment.OSVersion.Version.Major >= 6;
    }
}
