using System;

namespace 收钱快报
{
    /// <summary>
    /// sql查询类 的排序：按哪个属性、什么类型、是否从大到小
    /// </summary>
    public class 排序信息类型
    {
        public bool 降序排序 { get; set; }
        public string 属性名称 { get; set; }
        public Type 属性类型 { get; set; }
    }
}
