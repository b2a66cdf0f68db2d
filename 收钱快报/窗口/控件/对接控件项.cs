/*
 * An item card with a name label, a content label, a select button and a hidden clear button.
 */
using System;
using System.Windows.Forms;

namespace 收钱快报.窗口.控件
{
    public partial class 对接控件项 : UserControl
    {
        public 标签 名称标签;
        public 按钮 按钮;
        public 标签 控件内容;
        public 按钮 按钮清除;

        public 对接控件项()
        {
            InitializeComponent();
        }

        private void 对接控件项_Load(object sender, EventArgs e)
        {
        }
    }
}
