using System;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报.窗口
{
    /// <summary>
    /// 用属性表查看和修改一个对象的窗口，点确定返回 OK
    /// </summary>
    public class 属性 : 收钱快报窗口类
    {
        public 控件.对象属性控件 对象属性1;

        public 属性(object 对象)
        {
            SuspendLayout();
            对象属性1 = new 控件.对象属性控件() { Dock = DockStyle.Fill };
            对象属性1.propertyGrid1.SelectedObject = 对象;
            Controls.Add(对象属性1);
            Text = 对象 == null ? "属性" : "属性:" + 对象.GetType().Name;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(520, 640);
            ResumeLayout();
        }
    }
}
