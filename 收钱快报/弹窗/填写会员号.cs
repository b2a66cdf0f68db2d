/*
 * Lets the user edit a customer's member number beside read-only nickname and source fields. Save
 * copies the field into the customer and updates it in the default database. Details opens a
 * property dialog and then reloads the fields.
 */
using System;
using System.Windows.Forms;
using 收钱快报.窗口.控件;
namespace 收钱快报.弹窗
{
    public partial class 填写会员号 : 弹窗类
    {

        private 顾客 顾客;

        public 填写会员号(顾客 顾客,string 来自)
        {
            this.顾客 = 顾客;
            InitializeComponent();
            刷新();
            来自字段.字段值 = 来自;
        }

        private void 填写会员号号_Load(object sender, EventArgs e)
        {
            字段会员号.设置焦点();
        }

        private void 详情_Click(object sender, EventArgs e)
        {
            new 对象属性(顾客).ShowDialog();

            刷新();
        }

        private void 刷新()
        {
            字段会员号.字段值=顾客.会员编号;
            昵称字段.字段值 = 顾客.昵称或备注;         
        }

        private void 按钮1_Click(object sender, EventArgs e)
        {
            // This only fills the field; nothing is stored unless Save is clicked afterwards.
            字段会员号.字段值 = "无";
        }

        private void 按钮保存_Click(object sender, EventArgs e)
        {
            顾客.会员编号 = 字段会员号.字段值;
            数据库.默认.Update(顾客);
        }
    }
}
