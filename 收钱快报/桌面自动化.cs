/*
 * Extension helpers for UI Automation elements, plus a wrapper class for walking an element's
 * children. 区域是否包含 tests whether one element's screen rectangle encloses another's, and GetText
 * reads an element's visible text by trying the value pattern, then the text pattern, then the
 * name. 界面元素 keeps an element with its Current property information and gives access to its
 * raw-view children by position or, through FindAll, as a new array on each read.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Forms;
using Rect = System.Windows.Rect;

namespace 收钱快报
{
    static class 桌面自动化
    {
        /// <summary>
        /// True only when b's rectangle lies wholly inside a's; any exception, such as an element
        /// that no longer exists, gives false.
        /// </summary>
        public static bool 区域是否包含(this AutomationElement a, AutomationElement b)
        {
            try
            {
              var c=  a.Current;
                Rect rect = c.BoundingRectangle;
                return rect.Contains(b.Current.BoundingRectangle);
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Returns null for a null element or when reading fails; the TextPattern branch reads the
        /// whole document with no length limit and strips trailing carriage returns.
        /// </summary>
        public static string GetText(this AutomationElement element)
        {
            object patternObj;

            if (element == null)
            {
                return null;
            }
            try
            {
                if (element.TryGetCurrentPattern(ValuePattern.Pattern, out patternObj))
                {
                    var valuePattern = (ValuePattern)patternObj;
                    return valuePattern.Current.Value;
                }
                else if (element.TryGetCurrentPattern(TextPattern.Pattern, out patternObj))
                {
                    var textPattern = (TextPattern)patternObj;
                    return textPattern.DocumentRange.GetText(-1).TrimEnd('\r');
                }
                return element.Current.Name;
            }
            catch (Exception)
            {
                return null;
            }
        }

    }
    public class 界面元素
    {
        public AutomationElement.AutomationElementInformation Current;
        public AutomationElement AutomationElement;
        private 界面元素[] T子s;
        public 界面元素(AutomationElement E)
        {
            AutomationElement = E;
            Current = E.Current;    
        }
        /// <summary>
        /// Each read walks the children again and wraps the result in a new object.
        /// </summary>
        public 界面元素 this[int i]
        {

            get
            {
                return new 界面元素(GetAutomationElementAtIndex(AutomationElement, i));
            }
        }

        /// <summary>
        /// Counts siblings in the raw view from the first child found by FindFirst; passing the end
        /// throws IndexOutOfRangeException.
        /// </summary>
        private AutomationElement 索引(int i)
        {
            AutomationElement automationElement = AutomationElement.FindFirst(TreeScope.Children, Condition.TrueCondition);
            while (true)
            {
                if (automationElement == null) throw new IndexOutOfRangeException();
                if (i == 0) return automationElement;
                i--;
                automationElement = TreeWalker.RawViewWalker.GetNextSibling(automationElement);
            }
        }
        /// <summary>
        /// Walks raw-view siblings from the first child, e.g. index 2 takes the first child and
        /// then two next siblings. A negative or too-large index runs past the last child and
        /// throws IndexOutOfRangeException.
        /// </summary>
        static AutomationElement GetAutomationElementAtIndex(AutomationElement automationElement, int index)
        {
            CacheRequest cacheRequest=new CacheRequest();
            cacheRequest.Add(AutomationElement.NameProperty);
            cacheRequest.TreeScope = TreeScope.Children;
            AutomationElement child = TreeWalker.RawViewWalker.GetFirstChild(automationElement);
            while (true)
            {
                if (child== null)
                {
                   throw new IndexOutOfRangeException();
                }
                if (index==0)
                {
                    return child;
                }
                index--;
                child = TreeWalker.RawViewWalker.GetNextSibling(child);
            }
        }


        public 界面元素[] 子s
        {
            get
            {
                var 子们 = this.AutomationElement.FindAll(TreeScope.Children, Condition.TrueCondition);
                return 子们.Cast<AutomationElement>().Select(item => new 界面元素(item)).ToArray();
            }
        }
    }
}
