using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 在主窗口上注册的系统热键。按下时主窗口收到 WM_HOTKEY（主窗口类.DefWndProc），
    /// 按 id 在 list 里找到它，执行 action
    /// </summary>
    public class 注册快捷键
    {
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool RegisterHotKey(IntPtr hWnd, int id, Win32API.KeyModifiers fsModifiers, Keys vk);
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// 已注册的热键
        /// </summary>
        public static List<注册快捷键> list = new List<注册快捷键>();

        // 程序自己的热键 id 只能在 0x0000 到 0xBFFF 之间
        static int 下一个id = 1;

        public int id;
        public Win32API.KeyModifiers fsModifiers;
        /// <summary>
        /// 键码（不带修饰位）
        /// </summary>
        public Keys vk;
        /// <summary>
        /// 热键按下时执行（在主窗口的线程上）
        /// </summary>
        public Action action;
        // 接收 WM_HOTKEY 的窗口
        IntPtr hWnd;

        /// <summary>
        /// 在主窗口上注册热键，返回它（卸载时交回来）；被别的软件占用时提示
        /// </summary>
        public static 注册快捷键 注册(Win32API.KeyModifiers fsModifiers, Keys vk, Action action)
        {
            var a = new 注册快捷键
            {
                id = 下一个id++,
                fsModifiers = fsModifiers,
                vk = vk & Keys.KeyCode,
                action = action,
                hWnd = 主窗口类.Def.Handle,
            };
            if (!a.RegisterHotKey())
                主窗口类.提示("快捷键注册失败,可能已被其它软件占用");
            lock (list) list.Add(a);
            return a;
        }

        /// <summary>
        /// 注销热键；没有注册过（null）时什么也不做
        /// </summary>
        public static void 卸载(注册快捷键 a)
        {
            if (a == null)
                return;
            a.UnregisterHotKey();
            lock (list) list.Remove(a);
        }

        public bool RegisterHotKey() => RegisterHotKey(hWnd, id, fsModifiers, vk);

        public bool UnregisterHotKey() => UnregisterHotKey(hWnd, id);
    }
}
