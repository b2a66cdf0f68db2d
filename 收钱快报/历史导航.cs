/*
 * Shows back and forward buttons that pass history navigation to 数据表格主.def. The most recently
 * built instance is kept in Def.
 */
using System;
using System.Windows.Forms;

namespace 收钱快报
{
    public class 历史导航 : 自动布局面板
    {
        public static 历史导航 Def;
        public 控制按钮 返回 = new 控制按钮("返回");
        public 控制按钮 前进 = new 控制按钮("前进");
        public 历史导航()
        {
            Def = this;
            返回.Click += 后退_Click;
            前进.Click += 前进_Click;
            Controls.Add(前进);
            Controls.Add(返回);
            Margin = new Padding();
        }

        private void 前进_Click(object sender, EventArgs e)
        {
            数据表格主.def.历史前进();
        }

        private void 后退_Click(object sender, EventArgs e)
        {
            数据表格主.def.历史后退();
        }

        public class 控制按钮 : Button
        {
            public 控制按钮(string name)
            {
                // The label also serves as the control's Name.
                Text = Name = name;
                AutoSize = true;
                Margin = new Padding();
                // The buttons start hidden, and nothing in this class shows them.
                Visible = false;
            }
        }
    }
}
