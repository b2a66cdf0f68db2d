/*
 * Builds a prompt dialog whose Yes button is created in code. The message becomes both the title
 * and the label. Whatever 取中间字段容或右空 takes from between 是否 and ? becomes the Yes caption; if it
 * returns empty, only a confirm button remains.
 */
using System;
using System.Windows.Forms;
using 收钱快报.窗口.控件;

namespace 收钱快报.弹窗
{
    public partial class 询问是否 : 弹窗类
    {
        public 询问是否(string 询问的提示消息)
        {
            InitializeComponent();
            this.SuspendLayout();//挂起布局
            #region 创建按钮
            默认按钮 = new 按钮();

            // The button is added last, so the flow panel places it after the copy and No buttons,
            // and it sets the Location itself.
            this.flowLayoutPanel2.Controls.Add(默认按钮);

            默认按钮.DialogResult = DialogResult.Yes;
            默认按钮.Name = "默认按钮";
            默认按钮.Location = new System.Drawing.Point(90, 3);
            默认按钮.Size = new System.Drawing.Size(69, 30);
            默认按钮.TabIndex = 0;
            默认按钮.UseVisualStyleBackColor = true;
            #endregion
            Text = 询问的提示消息;
            标签1.Text = 询问的提示消息;

            var b= 文本.取中间字段容或右空(Text, "是否", "?");
            if (b != "")
            {
                 默认按钮.Text = b + "(&Y)";
            }
            else
            {
                否按钮.Visible = false;
                默认按钮.Text = "确认(&O)";
            }
            this.ResumeLayout();
        }
        private void 按钮3_Click(object sender, EventArgs e)
        {
            // Copies the title, which holds the message, with the software version number
            // appended.
            var B = Text;
            B += "版本号:" + 在线服务.软件版本号;
            Clipboard.SetText(B);//设置剪贴板内容
        }

        private void 询问是否_Load(object sender, EventArgs e)
        {

        }
    }
}
