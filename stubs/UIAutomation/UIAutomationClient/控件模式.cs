// 替身：代替 Windows UI 自动化（UIAutomationClient.dll）的控件模式。这里的桌面上没有可自动化的东西，
// 替身的元素不支持任何模式（TryGetCurrentPattern 返回 false，GetCurrentPattern 抛异常），所以这些模式对象
// 从不被创建；类型和成员只是让调用方的代码能在 Mono 上进入。真被调用时什么也不做（没有东西可点击）。
using System.Windows.Automation.Text;

namespace System.Windows.Automation
{
    /// <summary>Invoke 模式（按钮的“点击”）</summary>
    public class InvokePattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern(10000, "InvokePatternIdentifiers.Pattern");

        InvokePattern() { }

        public void Invoke() { }
    }

    /// <summary>Value 模式（编辑框的文字）</summary>
    public class ValuePattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern(10002, "ValuePatternIdentifiers.Pattern");

        ValuePattern() { }

        public ValuePatternInformation Current => new ValuePatternInformation();

        public struct ValuePatternInformation
        {
            public string Value => "";
        }
    }

    /// <summary>Window 模式（关闭窗口）</summary>
    public class WindowPattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern(10009, "WindowPatternIdentifiers.Pattern");

        WindowPattern() { }

        public void Close() { }
    }

    /// <summary>SelectionItem 模式（列表项的选中）</summary>
    public class SelectionItemPattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern(10010, "SelectionItemPatternIdentifiers.Pattern");

        SelectionItemPattern() { }
    }

    /// <summary>Text 模式（文档的文字）</summary>
    public class TextPattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern(10014, "TextPatternIdentifiers.Pattern");

        TextPattern() { }

        public TextPatternRange DocumentRange => new TextPatternRange();
    }

    /// <summary>Toggle 模式（复选框的勾选）</summary>
    public class TogglePattern
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern(10015, "TogglePatternIdentifiers.Pattern");

        TogglePattern() { }

        public TogglePatternInformation Current => new TogglePatternInformation();

        public void Toggle() { }

        public struct TogglePatternInformation
        {
            public ToggleState ToggleState => ToggleState.Off;
        }
    }
}

namespace System.Windows.Automation.Text
{
    /// <summary>Text 模式里的一段文字（替身里是空的）</summary>
    public class TextPatternRange
    {
        internal TextPatternRange() { }

        /// <summary>这段文字，最多 maxLength 个字符（-1 表示不限）：空字符串</summary>
        public string GetText(int maxLength)
        {
            if (maxLength < -1)
                throw new ArgumentOutOfRangeException(nameof(maxLength));
            return "";
        }
    }
}
