using System;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 显示一句提示、输入一行文字的小窗口，确定返回 OK
    /// </summary>
    public class 输入框 : 子窗口类
    {
        public TextBox 文本框;

        public 输入框(string 提示)
        {
            SuspendLayout();
            Text = 提示;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var 提示标签 = new 标签(提示) { AutoSize = true, Margin = new Padding(8, 8, 8, 4) };
            文本框 = new TextBox() { Width = 360, Margin = new Padding(8, 4, 8, 4) };
            var 确定按钮 = new 按钮() { Text = "确定", DialogResult = DialogResult.OK };
            var 取消按钮 = new 按钮() { Text = "取消", DialogResult = DialogResult.Cancel };
            var 按钮栏 = new FlowLayoutPanel() { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Margin = new Padding(4) };
            按钮栏.Controls.Add(确定按钮);
            按钮栏.Controls.Add(取消按钮);

            var 排列 = new FlowLayoutPanel()
            {
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
            };
            排列.Controls.Add(提示标签);
            排列.Controls.Add(文本框);
            排列.Controls.Add(按钮栏);
            Controls.Add(排列);
            AcceptButton = 确定按钮;
            CancelButton = 取消按钮;
            ResumeLayout();
        }
    }
}
