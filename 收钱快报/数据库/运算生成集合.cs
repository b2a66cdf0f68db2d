using System;
using System.Collections.Generic;
using System.Linq;

namespace 数据库 {
    /// <summary>
    /// 在内存里生成记录集合：从一个表开始，附加筛选与时间段条件，再分组、求和
    /// </summary>
    public class 运算生成集合 {
        protected string 表名;
        protected readonly List<Func<object, bool>> 条件s = new List<Func<object, bool>>();

        public class 分组<T> {
            public T nmae;
            public 数值集合 集合;
        }
        /// <summary>
        /// 附加条件：时间列落在 现在 所在的时间段（往前推 第几 段）里，前闭后开；认不得的时间段不附加
        /// </summary>
        public 运算生成集合 附加StringTo时间段表达式(DateTime 现在, string 时间段名称, string 时间列, int 第几) {
            var 段 = 时间段.FromString(现在, 时间段名称, 第几);
            if (段 != null && !段.IsAll && 时间列 != null)
                条件s.Add(o => { var t = (DateTime)o.GetType().GetProperty(时间列).GetValue(o, null); return t >= 段.Min && t < 段.Max; });
            return this;
        }
        /// <summary>
        /// 按属性值分组
        /// </summary>
        public List<分组<T>> GroupBy<T>(string 属性) {
            return 生成().GroupBy(o => (T)o.GetType().GetProperty(属性).GetValue(o, null))
                .Select(g => new 分组<T> { nmae = g.Key, 集合 = new 数值集合(g) }).ToList();
        }
        /// <summary>
        /// 表里符合全部条件的记录
        /// </summary>
        protected List<object> 生成() {
            var 类型 = typeof(运算生成集合).Assembly.GetTypes().First(t => t.Name == 表名);
            return 默认.Query(类型, "select * from " + 类型.Name).Where(o => 条件s.All(条件 => 条件(o))).ToList();
        }
    }
    /// <summary>
    /// 筛选(字段, 值)：字段为“表名称”时从名为 值 的表开始，其它字段要等于 值
    /// </summary>
    public class 筛选 : 运算生成集合 {
        public 筛选(string 字段, string 值) {
            if (字段 == "表名称") 表名 = 值;
            else 条件s.Add(o => Equals(o.GetType().GetProperty(字段).GetValue(o, null)?.ToString(), 值));
        }
    }
    /// <summary>
    /// 一组记录，可对某个属性求和
    /// </summary>
    public class 数值集合 : List<object> {
        public 数值集合(IEnumerable<object> 记录s) : base(记录s) { }
        /// <summary>
        /// 属性值的和；文字按数字解析，真为 1，不能换成数字的值不计
        /// </summary>
        public float Sum<T>(string 属性) {
            float 和 = 0;
            foreach (var o in this) {
                var v = o.GetType().GetProperty(属性).GetValue(o, null);
                if (v is string s) { if (float.TryParse(s, out var f)) 和 += f; }
                else if (v is IConvertible && !(v is DateTime) && !(v is char)) 和 += Convert.ToSingle(v);
            }
            return 和;
        }
    }
}
