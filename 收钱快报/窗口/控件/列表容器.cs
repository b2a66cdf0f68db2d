/*
 * Keeps a vertical list of item controls in a flow panel and tracks which item is hovered, focused
 * and clicked. Items added through 添加 or 插入 get mouse-move, focus and click handlers on themselves
 * and on every nested child, and each event is mapped back to its top-level item by walking up the
 * parents. Hovering tints an item AliceBlue and focus tints it white, each saving the old color so
 * it can be restored later. A mouse move on the bare panel ends the hover, and selection,
 * hover-enter and hover-leave are reported through events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using 收钱快报.控件;

namespace 收钱快报.窗口.控件
{
    public partial class 列表容器 : UserControl
    {
        /// <summary>
        /// Item currently shown with the white focus color; 焦点项原底色 holds its color from before it
        /// was tinted.
        /// </summary>
        Control 焦点项;
        public Control 选择项;
        Color 焦点项原底色;
        /// <summary>
        /// Static, so every list container instance shares one hovered item, and any instance's
        /// panel mouse-move can clear it.
        /// </summary>
        public static Control 鼠标项;
        Color 鼠标项原底色;

        public 列表容器()
        {
            InitializeComponent();
            // Fires only where the pointer is over the panel itself and not over an item, which is
            // how leaving every item is noticed.
            flowLayoutPanel1.MouseMove += 容器_鼠标移动;
            this.AutoScroll = true;
        }

        private void 列表容器_Load(object sender, EventArgs e)
        {
        }

        public void 清空()
        {
            flowLayoutPanel1.Controls.Clear();
        }

        public void 添加(Control a)
        {
            添加鼠标监控(a);
            flowLayoutPanel1.Controls.Add(a);
        }

        public void 插入(Control a)
        {
            添加鼠标监控(a);
            flowLayoutPanel1.Controls.Add(a);
            // Moves the new item to index 0 of the panel's controls, so the flow layout places it
            // first, at the top.
            a.BringToFront();
        }

        public Control.ControlCollection ItemControls => flowLayoutPanel1.Controls;

        /// <summary>
        /// Recurses through the whole child tree because a nested label or button receives the
        /// mouse events instead of the item.
        /// </summary>
        private void 添加鼠标监控(Control a)
        {
            a.MouseMove += 鼠标移动;
            a.GotFocus += 获得焦点;
            a.MouseClick += 鼠标点击;
            foreach (Control c in a.Controls)
            {
                添加鼠标监控(c);
            }
        }

        /// <summary>
        /// Climbs from the control that raised the event to the ancestor whose parent is the flow
        /// panel, and returns null if the chain ends first.
        /// </summary>
        Control 取项控件(object sender)
        {
            var c = sender as Control;
            while (c.Parent != flowLayoutPanel1)
            {
                if (c.Parent == null) return null;
                c = c.Parent;
            }
            return c;
        }

        public delegate void 项事件(Control 选择项);
        public event 项事件 已选择;
        public event 项事件 已焦点;
        public event 项事件 已鼠标进入子项;
        public event 项事件 已鼠标离开子项;

        private void 鼠标点击(object sender, MouseEventArgs e)
        {
            选择项 = 取项控件(sender);
            if (选择项 != null)
            {
                (sender as Control).Select();
                已选择?.Invoke(选择项);
            }
        }

        private void 去除鼠标监控(Control a)
        {
            a.MouseMove -= 鼠标移动;
            foreach (Control c in a.Controls)
            {
                去除鼠标监控(c);
            }
        }

        private void 获得焦点(object sender, EventArgs e)
        {
            var cc = 取项控件(sender);
            if (焦点项 != cc)
            {
                if (焦点项 != null) 焦点项.BackColor = 焦点项原底色;
                焦点项 = cc;
                焦点项原底色 = cc.BackColor;
                cc.BackColor = Color.White;
            }
        }

        private void 容器_鼠标移动(object sender, MouseEventArgs e)
        {
            //当鼠标移出列表时回调
            if (鼠标项 != null)
            {
                // A hovered item that also has focus keeps its white focus color instead of going
                // back to its saved color.
                if (焦点项 != 鼠标项) 鼠标项.BackColor = 鼠标项原底色;
                已鼠标离开子项?.Invoke(鼠标项);
                鼠标项 = null;
            }
        }

        private void 鼠标移动(object sender, MouseEventArgs e)
        {
            var cc = 取项控件(sender);
            // Acts only when the pointer reaches a different item, so moving inside one item does
            // not raise the events again.
            if (鼠标项 != cc)
            {
                if (鼠标项 != null)
                {
                    鼠标项.BackColor = 鼠标项原底色;
                    已鼠标离开子项?.Invoke(鼠标项);
                }
                鼠标项 = cc;
                鼠标项原底色 = cc.BackColor;
                cc.BackColor = Color.AliceBlue;
                已鼠标进入子项?.Invoke(cc);
            }
        }

        public void 移除(Control a)
        {
            去除鼠标监控(a);
            flowLayoutPanel1.Controls.Remove(a);
        }

        /// <summary>
        /// The panel width plus its left and right margins; with the 4-pixel margins set in the
        /// designer, 100 becomes 108.
        /// </summary>
        internal int 宽度 => flowLayoutPanel1.Width + flowLayoutPanel1.Margin.Horizontal;
        internal int 项数量 => flowLayoutPanel1.Controls.Count;
    }
}
