/*
 * Holds one grouped result row: a type label, a count and a summed total.
 */
using static 收钱快报.数据显示.类信息类;

namespace 收钱快报
{
    public partial class 数据表格Base0
    {



        public class 分组类
        {
            public string 类型 { get; set; }
            public int 计数 { get; set; }
            public double 合计 { get; set; }
        }
    }
}
