// 替身：代替 Windows UI 自动化（UIAutomationClient.dll）的查找条件。这里的桌面上没有可自动化的东西，
// 条件只记下调用方给的内容；没有元素可以拿来比较，所以替身从不求值。
namespace System.Windows.Automation
{
    public abstract class Condition
    {
        internal Condition() { }

        /// <summary>对任何元素都成立的条件</summary>
        public static readonly Condition TrueCondition = new 恒真条件();

        sealed class 恒真条件 : Condition { }
    }

    /// <summary>属性等于某个值</summary>
    public class PropertyCondition : Condition
    {
        internal readonly AutomationProperty 属性;
        internal readonly object 值;

        public PropertyCondition(AutomationProperty property, object value)
        {
            if (property == null)
                throw new ArgumentNullException(nameof(property));
            属性 = property;
            值 = value;
        }
    }

    /// <summary>几个条件同时成立</summary>
    public class AndCondition : Condition
    {
        internal readonly Condition[] 条件们;

        public AndCondition(params Condition[] conditions)
        {
            if (conditions == null)
                throw new ArgumentNullException(nameof(conditions));
            foreach (var 条件 in conditions)
                if (条件 == null)
                    throw new ArgumentException("条件不能为 null", nameof(conditions));
            条件们 = (Condition[])conditions.Clone();
        }
    }
}
