using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Automation;

namespace 收钱快报
{
    /// <summary>
    /// 一个微信账号的电脑版微信主窗口（WeChatMainWndForPC，按账号的进程找）：
    /// 打开设置、读会话列表、截取会话列表里的头像（UI 自动化的部分在 微信窗口自动化）
    /// </summary>
    public class 微信窗口类
    {
        const string 主窗口类名 = "WeChatMainWndForPC";

        readonly 微信账号 账号;
        /// <summary>会话列表：名称 → 列表项在屏幕上的位置</summary>
        readonly Dictionary<string, Rectangle> 会话s = new Dictionary<string, Rectangle>();

        public 微信窗口类(微信账号 账号)
        {
            this.账号 = 账号;
        }

        /// <summary>这个账号的微信主窗口，找不到返回 IntPtr.Zero</summary>
        public IntPtr hWnd
        {
            get
            {
                try
                {
                    for (int i = 0; ; i++)
                    {
                        IntPtr h = Win32API.获取窗口句柄(主窗口类名, null, i);
                        if (h == IntPtr.Zero)
                            return IntPtr.Zero;
                        if (账号.进程id == 0 || Win32API.获取窗口进程Id(h) == 账号.进程id)
                            return h;
                    }
                }
                catch (Exception)
                {
                    return IntPtr.Zero;
                }
            }
        }

        /// <summary>显示微信窗口，点“设置及其他”再点“设置”</summary>
        public void 打开微信设置()
        {
            IntPtr h = hWnd;
            if (h == IntPtr.Zero)
            {
                主窗口类.提醒("没有找到微信" + 账号.昵称 + "的窗口");
                return;
            }
            账号.激活微信();
            微信窗口自动化.打开设置(h);
        }

        /// <summary>重新读出会话列表（“会话”列表里各项的名称和位置）</summary>
        public void 更新会话列表()
        {
            IntPtr h = hWnd;
            var 新的 = h == IntPtr.Zero ? new Dictionary<string, Rectangle>() : 微信窗口自动化.读会话列表(h);
            lock (会话s)
            {
                会话s.Clear();
                foreach (var 项 in 新的)
                    会话s[项.Key] = 项.Value;
            }
        }

        /// <summary>
        /// 截取会话列表里 名称 这一项左边的头像；列表里没有（或不在屏幕上）返回 null
        /// </summary>
        public Image 获取头像(string 名称)
        {
            if (文本.is空(名称))
                return null;
            Rectangle 区域;
            bool 有;
            lock (会话s)
                有 = 会话s.TryGetValue(名称, out 区域);
            if (!有)
            {
                更新会话列表();
                lock (会话s)
                    有 = 会话s.TryGetValue(名称, out 区域);
                if (!有)
                    return null;
            }
            if (区域.Width <= 0 || 区域.Height <= 0)
                return null;
            // 头像是列表项左边的正方形，边长约为项高的 0.6，上下居中
            int 边长 = (int)(区域.Height * 0.6);
            int 边距 = (区域.Height - 边长) / 2;
            var 头像 = new Bitmap(边长, 边长);
            using (var g = Graphics.FromImage(头像))
                g.CopyFromScreen(区域.Left + 边距, 区域.Top + 边距, 0, 0, new Size(边长, 边长));
            微信窗口自动化.记下头像(名称, 头像);
            return 头像;
        }

        /// <summary>顾客还没有头像时，按他的名称截取头像并保存</summary>
        public void 获取头像(顾客 c)
        {
            if (c.头像 != null)
                return;
            var 头像 = 获取头像(c.名称);
            if (头像 == null)
                return;
            c.头像 = 头像;
            微信窗口自动化.记下头像(c.id, 头像);
            c.保存();
        }
    }

    /// <summary>
    /// 微信窗口的 UI 自动化（读会话列表、点设置），和按 wxid（或名称）记下的头像；自己的微信账号用它的头像文件
    /// </summary>
    public static class 微信窗口自动化
    {
        static readonly Dictionary<string, Image> 头像s = new Dictionary<string, Image>();

        internal static void 记下头像(string 键, Image 头像)
        {
            if (文本.is空(键))
                return;
            lock (头像s)
                头像s[键] = 头像;
        }

        /// <summary>wxid 或 名称 的头像，没有返回 null</summary>
        public static Image wxid获取头像(string wxid, string 名称)
        {
            lock (头像s)
            {
                if (wxid != null && 头像s.TryGetValue(wxid, out var 头像))
                    return 头像;
                if (名称 != null && 头像s.TryGetValue(名称, out 头像))
                    return 头像;
            }
            if (wxid == null)
                return null;
            微信账号 a;
            lock (微信.微信账号信息s)
                a = 微信.微信账号信息s.Find(x => x.wxid == wxid);
            if (a == null || 文本.is空(a.头像路径) || !File.Exists(a.头像路径))
                return null;
            try
            {
                Image 图;
                using (var 原图 = Image.FromFile(a.头像路径))
                    图 = new Bitmap(原图);
                记下头像(wxid, 图);
                return 图;
            }
            catch (Exception ex)
            {
                公共功能.记录异常(ex, "读取微信头像");
                return null;
            }
        }

        /// <summary>微信主窗口里“会话”列表各项：名称 → 屏幕上的位置（不在屏幕上的项位置为空）</summary>
        internal static Dictionary<string, Rectangle> 读会话列表(IntPtr hWnd)
        {
            var 结果 = new Dictionary<string, Rectangle>();
            var 列表 = AutomationElement.FromHandle(hWnd).FindFirst(TreeScope.Descendants, new AndCondition(
                new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.List),
                new PropertyCondition(AutomationElement.NameProperty, "会话")));
            if (列表 == null)
                return 结果;
            foreach (AutomationElement 项 in 列表.FindAll(TreeScope.Children,
                new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ListItem)))
            {
                try
                {
                    var 当前 = 项.Current;
                    if (文本.is空(当前.Name))
                        continue;
                    var r = 当前.BoundingRectangle;
                    结果[当前.Name] = r.IsEmpty ? Rectangle.Empty : new Rectangle((int)r.Left, (int)r.Top, (int)r.Width, (int)r.Height);
                }
                catch (ElementNotAvailableException)
                {
                    // 列表在变，这一项已经没了
                }
            }
            return 结果;
        }

        /// <summary>点微信窗口的“设置及其他”，再点弹出菜单里的“设置”</summary>
        internal static void 打开设置(IntPtr hWnd)
        {
            var 窗口 = AutomationElement.FromHandle(hWnd);
            var 按钮 = 窗口.FindFirst(TreeScope.Descendants, new PropertyCondition(AutomationElement.NameProperty, "设置及其他"));
            if (按钮 == null)
                return;
            Win32API.点击窗口(窗口, 按钮);
            Thread.Sleep(500);
            // 弹出的菜单是同一进程的另一个顶层窗口
            var 设置 = AutomationElement.RootElement.FindFirst(TreeScope.Descendants, new AndCondition(
                new PropertyCondition(AutomationElement.NameProperty, "设置"),
                new PropertyCondition(AutomationElement.ProcessIdProperty, Win32API.获取窗口进程Id(hWnd))));
            if (设置 != null)
                Win32API.点击窗口(窗口, 设置);
        }
    }
}
