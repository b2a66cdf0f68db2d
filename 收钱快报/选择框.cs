using System;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 用主题文字颜色的勾选框
    /// </summary>
    public class 选择框 : CheckBox
    {
        public 选择框()
        {
            ForeColor = 主题.文本字体颜色;
        }
    }
}
