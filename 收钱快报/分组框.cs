using System;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 带标题的分组框
    /// </summary>
    public class 分组框 : GroupBox
    {
    }

    /// <summary>
    /// 随里面的控件自动变大变小的分组框，底色用主题背景色
    /// </summary>
    public class 自动大小分组框 : GroupBox
    {
        public 自动大小分组框()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = 主题.BackColor;
        }
    }
}
