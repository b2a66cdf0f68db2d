using System;
using System.Windows.Forms;

namespace 收钱快报.控件
{
    /// <summary>
    /// 只能从列表里选的下拉框，用主题字体
    /// </summary>
    public class 组合列表框 : ComboBox
    {
        public 组合列表框()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Font = 主题.字体;
        }
    }
}
