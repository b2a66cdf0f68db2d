/*
 * Stacks a caption label above a 金额编辑框 and keeps the control sized to fit both. Each size change
 * of either child recomputes this control's bounds. Focus and typed characters are redirected into
 * the editor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace 控件
{
    public class 可编辑金额字段 : 控件
    {
        public 金额编辑框 编辑框;
        readonly Label label;

        public double 金额 => 编辑框.金额;

        public Action GotFocus { set { 编辑框.GotFocus = value; } }

        public 可编辑金额字段(string 名称, string v, Action<double> 确认金额)
        {
            // A value of "0" starts the editor empty instead of showing 0.
            if (v == "0") v = null;

            label = new Label() { Text = 名称, AutoSize = true, Location = new Point(0, 0) };
            label.SizeChanged += Label_SizeChanged;
            编辑框 = new 金额编辑框(确认金额) { TabIndex = 0, Text = v, Font = new Font("微软雅黑", 34, FontStyle.Bold) };
            编辑框.SizeChanged += 编辑框_SizeChanged;

            Controls.Add(label);
            Controls.Add(编辑框);

        }

        public void 处理字符(char c)
        {
            编辑框.SetFocus();
            var e = new KeyPressEventArgs(c);
            编辑框.处理字符(e);
            // A character the editor's key handling leaves unhandled is inserted at the selection
            // as plain text.
            if (!e.Handled) 编辑框.SetSelectedText(c.ToString());
        }

        void 编辑框_SizeChanged(object sender, EventArgs e)
        {
            Width = 编辑框.Width + 编辑框.Margin.Horizontal;
            Height = label.Height + label.Margin.Vertical + 编辑框.Height + 编辑框.Margin.Vertical;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            编辑框.SetFocus();

            // Puts the caret after the last character.
            编辑框.SetSelectionStart(编辑框.Text.Length);
            base.OnGotFocus(e);
        }

        void Label_SizeChanged(object sender, EventArgs e)
        {
            编辑框.SetBounds(Margin.Left, label.Height, 0, 0, BoundsSpecified.Location);
            // Moves the editor just below the label, then fixes the width at 300.
            SetBounds(0, 0, 300, label.Height + label.Margin.Vertical + 编辑框.Height + 编辑框.Margin.Vertical);
        }

    }
}
