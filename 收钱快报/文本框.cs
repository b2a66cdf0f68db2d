using System;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 编辑或查看一段多行文本的窗口，点保存返回 OK
    /// </summary>
    public class 文本框 : 子窗口类
    {
        public 文本编辑器 文本编辑器1;

        public 文本框()
        {
            SuspendLayout();
            文本编辑器1 = new 文本编辑器() { Dock = DockStyle.Fill };
            var 保存按钮 = new 按钮() { Text = "保存", DialogResult = DialogResult.OK };
            var 取消按钮 = new 按钮() { Text = "取消", DialogResult = DialogResult.Cancel };
            var 按钮栏 = new 控件.自动排列容器() { Dock = DockStyle.Bottom };
            按钮栏.Controls.Add(保存按钮);
            按钮栏.Controls.Add(取消按钮);
            // 先加填满的编辑器，再加底部按钮栏，按钮栏先占位
            Controls.Add(文本编辑器1);
            Controls.Add(按钮栏);
            CancelButton = 取消按钮;
            ClientSize = new Size(640, 480);
            Text = "文本";
            ResumeLayout();
        }

        public 文本框(string 文本) : this()
        {
            文本编辑器1.编辑框.Text = 文本;
        }

        /// <summary>
        /// 在文本末尾追加
        /// </summary>
        public void 添加(string 文本)
        {
            文本编辑器1.编辑框.AppendText(文本);
        }
    }
}
