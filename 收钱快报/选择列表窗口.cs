/*
 * A topmost pop-up list that hides itself when an item is chosen, when focus leaves it or when
 * another window is activated. 添加 places controls into its list container.
 */
using System;
using System.Windows.Forms;
using 收钱快报.窗口;

namespace 收钱快报
{
    public partial class 选择列表窗口 : 子窗口类
    {
        public 选择列表窗口()
        {
            InitializeComponent();
            // Choosing an item hides the window rather than closing it, so it can be shown again
            // with its items intact.
            列表容器1.已选择 += 已选择;
        }

        private void 已选择(Control control)
        {
            this.Visible = false;
        }

        private void 选择列表窗口_Load(object sender, EventArgs e)
        {

        }

        protected override void OnLeave(EventArgs e)
        {
            this.Visible = false;
            base.OnLeave(e);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            // Hides when another window is activated, like a drop-down list.
            this.Visible = false;
            base.OnDeactivate(e);
        }

        private void flowLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        internal void 添加(Control a图片加信息控件)
        {
            列表容器1.添加(a图片加信息控件);
        }
    }
}
