// 替身：代替 Windows UI 自动化（UIAutomationClient.dll）的 Automation 事件登记。这里的桌面上没有可自动化的东西：
// 处理函数照常登记，但焦点永远不会改变，所以从不调用它们。
using System.Collections.Generic;

namespace System.Windows.Automation
{
    /// <summary>焦点改变事件的处理函数</summary>
    public delegate void AutomationFocusChangedEventHandler(object sender, AutomationFocusChangedEventArgs e);

    /// <summary>焦点改变事件的参数（事件从不发生，没有人创建它）</summary>
    public sealed class AutomationFocusChangedEventArgs : AutomationEventArgs
    {
        AutomationFocusChangedEventArgs() { }
    }

    public static class Automation
    {
        /// <summary>登记过的焦点改变处理函数（从不调用）</summary>
        static readonly List<AutomationFocusChangedEventHandler> 焦点处理函数们 = new List<AutomationFocusChangedEventHandler>();

        /// <summary>登记焦点改变事件的处理函数</summary>
        public static void AddAutomationFocusChangedEventHandler(AutomationFocusChangedEventHandler eventHandler)
        {
            if (eventHandler == null)
                throw new ArgumentNullException(nameof(eventHandler));
            lock (焦点处理函数们)
                焦点处理函数们.Add(eventHandler);
        }
    }
}
