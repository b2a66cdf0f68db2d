/*
 * A plain data holder with five settable string properties and no logic of its own.
 */
using System;
using System.Windows.Forms;
using Playpay.ModuleRuntime;

namespace 收钱快报
{
    internal sealed class 致命错误显示内容
    {
        public String 标题 { get; set; }
        public String 错误结论 { get; set; }
        public String 处理提示 { get; set; }
        public String 完整错误 { get; set; }
        public String 复制文本 { get; set; }
    }
}
