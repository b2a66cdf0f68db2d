using System;
using System.Windows.Automation;
using System.Threading;
using 收钱快报;

static class Program
{
    /// <summary>
    /// 应用程序的主入口点。
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        // Only the "安装千牛" argument does anything; any other argument exits without touching the
        // browser setting.
        if (args.Length > 0)
        {
            switch (args[0])
            {
                case "安装千牛":
                    安装程序.安装千牛();
                    break;
            }
            return;
        }
        windows.api.设置json自己显示IEWeb();
    }
}

class 安装程序
{
    static AutomationElement 安装按钮 = null;
    /// <summary>
    /// Holds the name of the first focused control, not a runtime id. Focus returning to that name
    /// means the Tab cycle has visited every control.
    /// </summary>
    static string 起始元素RuntimeId = null;

    public static void 安装千牛()
    {
        var 进程 = 收钱快报.功能函数.打开千牛安装程序();
        进程.WaitForInputIdle();
        var 窗口句柄 = 进程.MainWindowHandle;
        var 窗口 = AutomationElement.FromHandle(窗口句柄);
        var 已点击安装 = false;
        // Set while the focus handler runs. The Tab loop stops at the first handled focus change,
        // after which each handler run sends the next Tab itself.
        var 正在处理Tab = false;
        // Pause before the next Tab: 100 ms after a checkbox, 1000 ms after the install click so
        // dialogs can appear.
        var 等待 = 10;
        // A new foreground window from the installer, such as a dialog, becomes the target of
        // later clicks and Tabs.
        窗口监视器.监视窗口出现(hWnd =>
        {
            收钱快报.Win32API.GetWindowThreadProcessId(hWnd, out var id);
            if (id != 进程.Id)
                return;
            窗口句柄 = hWnd;
            窗口 = AutomationElement.FromHandle(窗口句柄);
        });
        Automation.AddAutomationFocusChangedEventHandler(new AutomationFocusChangedEventHandler((sender, e) =>
        {
            try
            {
                var 元素 = sender as AutomationElement;
                if (元素.Current.ProcessId != 进程.Id)
                    return;
                正在处理Tab = true;
                var 名称 = 元素.Current.Name;
                // After installing, only confirmations and the control containing "使用" are
                // clicked; the latter also blocks updates.
                if (已点击安装)
                {
                    if (名称 == "是" || 名称 == "确定")
                    {
                        收钱快报.Win32API.点击窗口(窗口, 元素);
                    }
                    else if (名称.Contains("使用"))
                    {
                        收钱快报.Win32API.点击窗口(窗口, 元素);
                        收钱快报.Win32API.禁止千牛更新();
                    }
                    return;
                }
                if (起始元素RuntimeId == null)
                {
                    起始元素RuntimeId = 名称;
                }
                else if (起始元素RuntimeId == 名称)
                {
                    if (安装按钮 != null)
                    {
                        收钱快报.Win32API.点击窗口(窗口, 安装按钮);
                        已点击安装 = true;
                        等待 = 1000;
                    }
                    return;
                }
                if (元素.Current.ControlType == ControlType.Button)
                {
                    if (元素.Current.Name.EndsWith("安装"))
                        安装按钮 = 元素;
                }
                else if (元素.Current.ControlType == ControlType.CheckBox)
                {
                    等待 = 100;
                    收钱快报.Win32API.点击窗口(窗口, 元素);
                    var 切换 = 元素.GetCurrentPattern(TogglePattern.Pattern) as TogglePattern;
                    // Toggle only when not already On, so a box the click turned on stays on.
                    if (切换.Current.ToggleState != ToggleState.On)
                        切换.Toggle();
                    object 选择项;
                    元素.TryGetCurrentPattern(SelectionItemPattern.Pattern, out 选择项);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Exceptions are swallowed so this Tab (key code 9) is always sent; without it the
                // focus chain would stop.
                Thread.Sleep(等待);
                收钱快报.Win32API.模拟按键消息(窗口句柄, 9);
                正在处理Tab = false;
            }
        }));

        void 发送Tab键()
        {
            while (!进程.HasExited)
            {
                Thread.Sleep(100);
                收钱快报.Win32API.模拟按键消息(窗口句柄, 9);
                for (var i = 0; i < 20; i++)
                {
                    if (正在处理Tab)
                        return;
                    i++;
                    Thread.Sleep(100);
                }
            }
        }

        发送Tab键();

        // Blocks until the installer exits; the hooks and handler are never removed.
        while (!进程.HasExited)
            Thread.Sleep(等待);
    }

    static void OnUIAutomationEvent(object sender, AutomationEventArgs e)
    {
        AutomationElement
        element = sender as AutomationElement;
        WindowPattern
        depends = element.GetCurrentPattern(WindowPattern.Pattern) as WindowPattern;
        depends.Close();
    }

    static bool 相等(int[] RuntimeId)
    {
        for (int i = 0; i < RuntimeId.Length; i++)
        {
            if (起始元素RuntimeId[i] != 起始元素RuntimeId[i])
            {
                return false;
            }
        }
        return true;
    }

    bool 是否选中(AutomationElement CheckBox)
    {
        if (CheckBox.Current.ControlType != ControlType.CheckBox)
        {
            throw new ArgumentException("参数必须是复选框类型的 AutomationElement。");
        }

        // 获取复选框的选中状态
        object rack;
        if (CheckBox.TryGetCurrentPattern(TogglePattern.Pattern, out rack))
        {
            return (rack as TogglePattern).Current.ToggleState == ToggleState.On;
        }
        throw new InvalidOperationException("无法确定复选框的选中状态。");
    }
}
