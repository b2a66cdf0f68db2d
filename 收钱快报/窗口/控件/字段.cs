/*
 * A labeled input field: a label shows the field name with a colon after it, and a text box holds
 * the value. Each edit in the box is copied into the control's base Text and raised again through
 * this control's own TextChanged, which hides the inherited event. On load the box is placed just
 * right of the label and fills the remaining width.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using 收钱快报;

namespace 收钱快报.窗口.控件
{
    public partial class 字段 : UserControl
    {
        string 名;

        public 字段()
        {
            InitializeComponent();
            textBox1.TextChanged += TextBox1_TextChanged;
        }

        public void TextBox1_TextChanged(object sender, EventArgs e)
        {
            base.Text = (sender as TextBox).Text;
            TextChanged?.Invoke(this, e);
        }

        public new event EventHandler TextChanged;
        /// <summary>
        /// 获得字段的编辑焦点
        /// </summary>
        public void 设置焦点() => textBox1.Focus();

        public bool 不可编辑
        {
            get => textBox1.ReadOnly;
            set
            {
                textBox1.ReadOnly = value;
            }
        }


        public string 字段名称
        {
            get => 名;
            // Stores the bare name and shows it with a colon, so "Name" is displayed as "Name:"
            // but read back as "Name".
            set => 名称.Text = (名 = value) + ":";
        }
        public string 字段值
        {
            get => textBox1.Text;
            set
            {
                textBox1.Text = value;
            }
        }
        public override string Text
        {
            get => base.Text;
            set
            {
                // Writes to the box only; base.Text changes when the box's TextChanged handler
                // copies the value back.
                textBox1.Text = value;
            }
        }

        private void 字段_Load(object sender, EventArgs e)
        {
            textBox1.Left = 名称.PreferredSize.Width;
            // With the designed width 149 and a label 35 wide, the box starts at 35 and is 114
            // wide.
            textBox1.Width = Width - 名称.PreferredSize.Width;
        }

        private void textBox1_SizeChanged(object sender, EventArgs e)
        {
        }
    }
}
