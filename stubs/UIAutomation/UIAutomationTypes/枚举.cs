// 替身：代替 Windows UI 自动化（UIAutomationTypes.dll）的枚举。这里的桌面上没有可自动化的东西。
// 取值同 Windows 的公开定义（调用方编译时就把这些值写进了自己的代码）。
namespace System.Windows.Automation
{
    /// <summary>查找范围：元素自己、直接子元素、所有后代</summary>
    [Flags]
    public enum TreeScope
    {
        Element = 0x1,
        Children = 0x2,
        Descendants = 0x4,
    }

    /// <summary>复选框（Toggle 模式）的状态</summary>
    public enum ToggleState
    {
        Off = 0,
        On = 1,
        Indeterminate = 2,
    }
}
