// 替身：代替 Windows UI 自动化（UIAutomationClient.dll）的 TreeWalker。这里的桌面上没有可自动化的东西：
// 根元素（桌面）没有父元素也没有子元素；窗口句柄元素的父元素是桌面，它没有子元素，也没有兄弟元素。
// 三种视图（原始、控件、内容）和自定义条件的结果都一样。
namespace System.Windows.Automation
{
    public sealed class TreeWalker
    {
        public static readonly TreeWalker RawViewWalker = new TreeWalker(Condition.TrueCondition);
        public static readonly TreeWalker ControlViewWalker = new TreeWalker(Condition.TrueCondition);
        public static readonly TreeWalker ContentViewWalker = new TreeWalker(Condition.TrueCondition);

        readonly Condition 条件;

        public TreeWalker(Condition condition)
        {
            if (condition == null)
                throw new ArgumentNullException(nameof(condition));
            条件 = condition;
        }

        /// <summary>父元素：根元素的是 null，窗口句柄元素的是根元素</summary>
        public AutomationElement GetParent(AutomationElement element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));
            return element.父元素;
        }

        /// <summary>第一个子元素：没有</summary>
        public AutomationElement GetFirstChild(AutomationElement element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));
            return null;
        }

        /// <summary>下一个兄弟元素：没有</summary>
        public AutomationElement GetNextSibling(AutomationElement element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));
            return null;
        }
    }
}
