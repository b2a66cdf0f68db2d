// 替身：代替 Windows UI 自动化（UIAutomationTypes.dll）的事件参数与异常。这里的桌面上没有可自动化的东西，
// 事件从不发生，所以这些参数类型只给调用方的处理函数签名用，替身里没有人创建它们。
namespace System.Windows.Automation
{
    /// <summary>UI 自动化事件的参数</summary>
    public class AutomationEventArgs : EventArgs
    {
        internal AutomationEventArgs() { }
    }

    /// <summary>属性改变事件的参数</summary>
    public sealed class AutomationPropertyChangedEventArgs : AutomationEventArgs
    {
        AutomationPropertyChangedEventArgs() { }
    }

    /// <summary>元素已经不在了（窗口关了、列表项没了）时抛出；替身的元素不会消失，所以替身自己不抛它</summary>
    public class ElementNotAvailableException : InvalidOperationException
    {
        public ElementNotAvailableException() : base("元素已不可用") { }
    }
}
