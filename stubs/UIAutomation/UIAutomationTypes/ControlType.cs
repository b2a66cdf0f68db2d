// 替身：代替 Windows UI 自动化（UIAutomationTypes.dll）的 ControlType。这里的桌面上没有可自动化的东西；
// 只有调用方用到的控件类型，外加替身自己的根元素（窗格）与窗口句柄元素（窗口）要用的两个。
// 编号是 Windows 公开的 UIA 控件类型常量，本地化名称取中文 Windows 的说法（调用方拿“列表”比较）。
using System.Collections.Generic;

namespace System.Windows.Automation
{
    public class ControlType : AutomationIdentifier
    {
        /// <summary>按编号查找用的表（LookupById）</summary>
        static readonly Dictionary<int, ControlType> 编号表 = new Dictionary<int, ControlType>();

        public static readonly ControlType Button = 登记(50000, "Button", "按钮");
        public static readonly ControlType CheckBox = 登记(50002, "CheckBox", "复选框");
        public static readonly ControlType ListItem = 登记(50007, "ListItem", "列表项目");
        public static readonly ControlType List = 登记(50008, "List", "列表");

        /// <summary>替身的窗口句柄元素（AutomationElement.FromHandle）的类型；调用方没有直接用它</summary>
        internal static readonly ControlType Window = 登记(50032, "Window", "窗口");
        /// <summary>替身的桌面根元素（AutomationElement.RootElement）的类型；调用方没有直接用它</summary>
        internal static readonly ControlType Pane = 登记(50033, "Pane", "窗格");

        ControlType(int 编号, string 程序名称, string 本地化名称) : base(编号, 程序名称)
        {
            this.本地化名称 = 本地化名称;
        }

        /// <summary>本地化的控件类型名称（元素的 Current.LocalizedControlType 读的就是它）</summary>
        internal string 本地化名称 { get; }

        static ControlType 登记(int 编号, string 名称, string 本地化名称)
        {
            var 类型 = new ControlType(编号, "ControlType." + 名称, 本地化名称);
            编号表[编号] = 类型;
            return 类型;
        }

        /// <summary>按编号取控件类型；替身不认识的编号返回 null</summary>
        public static ControlType LookupById(int id)
        {
            ControlType 类型;
            return 编号表.TryGetValue(id, out 类型) ? 类型 : null;
        }
    }
}
