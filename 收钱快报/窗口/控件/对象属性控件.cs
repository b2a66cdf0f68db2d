using System;
using System.Windows.Forms;

namespace 收钱快报.窗口.控件
{
    /// <summary>
    /// 属性表加底部的确定、取消按钮；按钮设置所在窗口的对话结果
    /// </summary>
    public class 对象属性控件 : UserControl
    {
        public PropertyGridCn propertyGrid1;
        public 收钱快报.控件.自动排列容器 自动排列容器1;

        public 对象属性控件()
        {
            SuspendLayout();
            propertyGrid1 = new PropertyGridCn() { Dock = DockStyle.Fill };
            自动排列容器1 = new 收钱快报.控件.自动排列容器() { Dock = DockStyle.Bottom };
            自动排列容器1.Controls.Add(new 按钮() { Text = "确定", DialogResult = DialogResult.OK });
            自动排列容器1.Controls.Add(new 按钮() { Text = "取消", DialogResult = DialogResult.Cancel });
            // 先加填满的属性表，再加底部按钮栏
            Controls.Add(propertyGrid1);
            Controls.Add(自动排列容器1);
            ResumeLayout();
        }
    }
}
