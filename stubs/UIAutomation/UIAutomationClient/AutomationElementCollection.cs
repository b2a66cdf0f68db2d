// 替身：代替 Windows UI 自动化（UIAutomationClient.dll）的 AutomationElementCollection。
// 这里的桌面上没有可自动化的东西，FindAll 给出的集合总是空的。
using System.Collections;

namespace System.Windows.Automation
{
    public class AutomationElementCollection : ICollection
    {
        readonly AutomationElement[] 元素们;

        internal AutomationElementCollection(AutomationElement[] 元素们)
        {
            this.元素们 = 元素们;
        }

        public int Count => 元素们.Length;

        /// <summary>第 index 个元素；超出范围时抛 IndexOutOfRangeException</summary>
        public AutomationElement this[int index] => 元素们[index];

        public IEnumerator GetEnumerator() => 元素们.GetEnumerator();

        void ICollection.CopyTo(Array array, int index) => 元素们.CopyTo(array, index);
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => 元素们;
    }
}
