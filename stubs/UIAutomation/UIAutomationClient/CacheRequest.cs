// 替身：代替 Windows UI 自动化（UIAutomationClient.dll）的 CacheRequest。这里的桌面上没有可自动化的东西，
// 缓存请求只记下要缓存的属性和范围，没有元素可缓存。
using System.Collections.Generic;

namespace System.Windows.Automation
{
    public sealed class CacheRequest
    {
        readonly List<AutomationProperty> 属性们 = new List<AutomationProperty>();

        public CacheRequest()
        {
            TreeScope = TreeScope.Element;
        }

        /// <summary>要缓存的范围（缺省只有元素自己）</summary>
        public TreeScope TreeScope { get; set; }

        /// <summary>加一个要缓存的属性</summary>
        public void Add(AutomationProperty property)
        {
            if (property == null)
                throw new ArgumentNullException(nameof(property));
            lock (属性们)
                属性们.Add(property);
        }
    }
}
