// 替身：代替 Windows UI 自动化（UIAutomationTypes.dll）的标识类。这里的桌面上没有可自动化的东西，
// 标识只是“编号 + 名称”，用来组成查找条件与模式请求；编号取 Windows 公开的 UIA 常量值。
namespace System.Windows.Automation
{
    /// <summary>属性、模式、控件类型等标识的基类</summary>
    public class AutomationIdentifier
    {
        internal AutomationIdentifier(int 编号, string 程序名称)
        {
            Id = 编号;
            this.程序名称 = 程序名称;
        }

        /// <summary>标识的编号（UIA 常量，例如按钮控件类型是 50000）</summary>
        public int Id { get; }

        /// <summary>标识的程序名称，例如“AutomationElementIdentifiers.NameProperty”（只在内部留着，便于调试）</summary>
        internal string 程序名称 { get; }

        public override string ToString() => 程序名称;
    }

    /// <summary>自动化元素的属性标识（名称、类名、进程号……），用在 PropertyCondition 与 CacheRequest 里</summary>
    public class AutomationProperty : AutomationIdentifier
    {
        internal AutomationProperty(int 编号, string 程序名称) : base(编号, 程序名称) { }
    }

    /// <summary>控件模式的标识（Invoke、Toggle、Value……），用来向元素要模式对象</summary>
    public class AutomationPattern : AutomationIdentifier
    {
        internal AutomationPattern(int 编号, string 程序名称) : base(编号, 程序名称) { }
    }
}
