using System;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 从主窗口打开的子窗口：显示在所有者中间，不占任务栏
    /// </summary>
    public class 子窗口类 : 收钱快报窗口类
    {
        public 子窗口类()
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
        }
    }

    /// <summary>
    /// 询问、填写之类的小弹窗：固定大小，没有最大化最小化按钮
    /// </summary>
    public class 弹窗类 : 收钱快报窗口类
    {
        public 弹窗类()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
        }
    }
}
