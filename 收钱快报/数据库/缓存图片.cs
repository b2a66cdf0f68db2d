using System.Collections.Generic;
using System.Drawing;

namespace 数据库 {
    /// <summary>
    /// 按名称缓存的图片（如头像）；记下 null 表示已经请求过
    /// </summary>
    public static class 缓存图片 {
        static readonly Dictionary<string, Image> 图片s = new Dictionary<string, Image>();
        /// <summary>
        /// 没有时返回 null
        /// </summary>
        public static Image Get(string 名称) { lock (图片s) return 图片s.TryGetValue(名称, out var i) ? i : null; }
        public static bool Contains(string 名称) { lock (图片s) return 图片s.ContainsKey(名称); }
        public static void Set(string 名称, Image 图片) { lock (图片s) 图片s[名称] = 图片; }
    }
}
