using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace 收钱快报
{
    public partial class 文本编辑器
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.编辑框 = new 文本编辑器.富文本编辑框();
            this.自动排列容器1 = new 控件.自动排列容器();
            this.按钮撤回 = new 按钮();
            this.按钮重做 = new 按钮();
            this.自动排列容器1.SuspendLayout();
            this.SuspendLayout();
            // 
            // 编辑框
            // 
            this.编辑框.BackColor = System.Drawing.Color.White;
            this.编辑框.Dock = System.Windows.Forms.DockStyle.Fill;
            this.编辑框.Location = new System.Drawing.Point(0, 0);
            this.编辑框.Margin = new System.Windows.Forms.Padding(5);
            this.编辑框.Name = "编辑框";
            this.编辑框.Size = new System.Drawing.Size(641, 561);
            this.编辑框.TabIndex = 0;
            // 
            // 自动排列容器1
            // 
            this.自动排列容器1.AutoSize = true;
            this.自动排列容器1.Controls.Add(this.按钮撤回);
            this.自动排列容器1.Controls.Add(this.按钮重做);
            this.自动排列容器1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.自动排列容器1.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.自动排列容器1.Location = new System.Drawing.Point(0, 561);
            this.自动排列容器1.Margin = new System.Windows.Forms.Padding(5);
            this.自动排列容器1.Name = "自动排列容器1";
            this.自动排列容器1.Size = new System.Drawing.Size(641, 43);
            this.自动排列容器1.TabIndex = 1;
            // 
            // 按钮撤回
            // 
            this.按钮撤回.AutoSize = true;
            this.按钮撤回.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.按钮撤回.ForeColor = System.Drawing.Color.Black;
            this.按钮撤回.Location = new System.Drawing.Point(5, 5);
            this.按钮撤回.Margin = new System.Windows.Forms.Padding(5);
            this.按钮撤回.MinimumSize = new System.Drawing.Size(50, 33);
            this.按钮撤回.Name = "按钮撤回";
            this.按钮撤回.Size = new System.Drawing.Size(59, 33);
            this.按钮撤回.TabIndex = 0;
            this.按钮撤回.Text = "撤回";
            this.按钮撤回.UseVisualStyleBackColor = true;
            this.按钮撤回.字体大小缩放度 = 0F;
            this.按钮撤回.字体样式 = System.Drawing.FontStyle.Regular;
            this.按钮撤回.Click += new System.EventHandler(this.按钮撤回_Click);
            // 
            // 按钮重做
            // 
            this.按钮重做.AutoSize = true;
            this.按钮重做.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.按钮重做.ForeColor = System.Drawing.Color.Black;
            this.按钮重做.Location = new System.Drawing.Point(74, 5);
            this.按钮重做.Margin = new System.Windows.Forms.Padding(5);
            this.按钮重做.MinimumSize = new System.Drawing.Size(50, 33);
            this.按钮重做.Name = "按钮重做";
            this.按钮重做.Size = new System.Drawing.Size(59, 33);
            this.按钮重做.TabIndex = 0;
            this.按钮重做.Text = "重做";
            this.按钮重做.UseVisualStyleBackColor = true;
            this.按钮重做.字体大小缩放度 = 0F;
            this.按钮重做.字体样式 = System.Drawing.FontStyle.Regular;
            this.按钮重做.Click += new System.EventHandler(this.按钮重做_Click);
            // 
            // 文本编辑器
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.Controls.Add(this.编辑框);
            this.Controls.Add(this.自动排列容器1);
            this.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "文本编辑器";
            this.Size = new System.Drawing.Size(641, 604);
            this.Load += new System.EventHandler(this.文本编辑器_Load);
            this.自动排列容器1.ResumeLayout(false);
            this.自动排列容器1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public 富文本编辑框 编辑框;
        private 收钱快报.控件.自动排列容器 自动排列容器1;
        private 收钱快报.按钮 按钮撤回;
        private 收钱快报.按钮 按钮重做;
        public class 富文本编辑框 : RichTextBox
        {
            [DllImport("user32.dll")]
            public static extern int GetScrollPos(IntPtr hWnd, int nBar);
            [DllImport("user32.dll")]
            public static extern int SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);
            [DllImport("user32.dll")]
            public static extern int SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
            const int SB_VERT = 0x1;
            const uint WM_VSCROLL = 0x115;
            const uint SB_THUMBPOSITION = 4;

            public 富文本编辑框()
            {
                DetectUrls = true;
            }

            protected override void OnLinkClicked(LinkClickedEventArgs e)
            {
                try
                {
                    System.Diagnostics.Process.Start(e.LinkText);
                }
                catch (Exception)
                {
                }
                base.OnLinkClicked(e);
            }

            public void 根据文本内容调整控件的尺寸()
            {
                using (Graphics g = this.CreateGraphics())
                {
                    //获得文本的高度和宽度
                    SizeF size = g.MeasureString(Text, Font);
                    //使控件的高度和宽度改变为文本的高度和宽度
                    Width = (int)Math.Ceiling(size.Width) + Margin.Horizontal + Padding.Horizontal;
                    Height = (int)Math.Ceiling(size.Height) + Margin.Vertical + Padding.Vertical;
                }
            }

            public void 输入(string 文本)
            {
                if (文本 == null)
                    Clear();
                else
                    追加文本并保持状态(文本);
            }

            public void 撤销() => Undo();
            public void 重做() => Redo();

            public void 追加文本并保持状态(string 文本)
            {
                bool 保持位置 = GetPositionFromCharIndex(TextLength).Y <= ClientSize.Height;
                int 选择位置 = SelectionStart;
                int 选择长度 = SelectionLength;
                int 原始滚动条位置 = GetScrollPos(Handle, SB_VERT);
                AppendText(文本);
                if (TextLength > 102400)
                    Text = Text.Substring(10 * 1024);

                if (保持位置)
                {
                    SelectionStart = TextLength;
                    ScrollToCaret();
                }
                else
                {
                    SelectionStart = 选择位置;
                    SelectionLength = 选择长度;
                    SetScrollPos(Handle, SB_VERT, 原始滚动条位置, true);
                    SendMessage(Handle, WM_VSCROLL, (IntPtr)(SB_THUMBPOSITION + 65536 * 原始滚动条位置), IntPtr.Zero);
                }
            }
        }
        public class My编辑框 : Control
        {
            [DllImport("User32.dll")]
            private static extern bool CreateCaret(IntPtr hWnd, int hBitmap, int nWidth, int nHeight);
            [DllImport("User32.dll")]
            private static extern bool SetCaretPos(int x, int y);
            [DllImport("User32.dll")]
            private static extern bool DestroyCaret();
            [DllImport("User32.dll")]
            private static extern bool ShowCaret(IntPtr hWnd);
            [DllImport("User32.dll")]
            private static extern bool HideCaret(IntPtr hWnd);

            public override string Text
            {
                get => base.Text;
                set
                {
                    选择(0, base.Text.Length);
                    输入(value ?? "");
                    SLen = 0;
                }
            }

            private Point 字符坐标;
            private int 目标字符坐标x;
            private int SStart;
            private int SLen;
            List<记录> 记录s;
            List<记录> 被撤销 = new List<记录>();
            string[] 文本行s = { "" };

            public My编辑框()
            {
                记录s = new List<记录>();
                BackColor = Color.White;
            }
            protected override void OnClick(EventArgs e)
            {
                Select();
                base.OnClick(e);
            }
            protected override void OnGotFocus(EventArgs e)
            {
                CreateCaret(this.Handle, 0, 1, FontHeight + 1);
                ShowCaret(Handle);
                base.OnGotFocus(e);
            }

            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);
            }

            private void 刷新光标()
            {
                Point 字符坐标 = Get字符坐标();

                SetCaretPos(字符坐标.X, 字符坐标.Y);
            }
            protected override void OnKeyPress(KeyPressEventArgs e)
            {

                base.OnKeyPress(e);
            }
            protected override void OnKeyDown(KeyEventArgs e)
            {
                base.OnKeyDown(e);
            }
            protected override void WndProc(ref Message m)
            {
                if (m.Msg == 0x102)//WM_CHAR
                    输入((char)(int)m.WParam);
                else if (m.Msg == 0x101)//WM_KEYUP
                    控制((char)(int)m.WParam);
                base.WndProc(ref m);
            }
            int Start
            {
                get => SStart;
                set
                {
                    SStart = value;
                    字符坐标 = Get字符坐标(SStart);

                    目标字符坐标x = 100000;

                    string 行 = 文本行s[字符坐标.Y];

                    string 行截断 = 行.Substring(0, 字符坐标.X);

                    目标字符坐标x = Get目标字符坐标x(行截断,返回字符位置: false) + 1;

                    刷新光标();
                }
            }
            private void 控制(char 字符)
            {
                if (字符 == '\t')
                    输入(字符);
                else
                if (字符 == 0x08/*退格键*/ )
                {
                    if (SLen != 0)
                    {
                        Add();
                        return;
                    }
                    if (Start == 0)
                        return;
                    记录 记录 = Add();
                    记录.start--;
                    记录.len++;

                    从头刷新();
                    Start = 记录.start;

                }
                else if (字符 == '#')
                    Start = Text.Length;
                else if (字符 == '$')
                    Start = 0;

                else if (字符 == '%')
                {
                    if (SLen != 0)
                        SLen = 0;
                    else if (Start != 0)
                        Start -= 1;
                }
                else if (字符 == '&')
                {
                    if (字符坐标.Y == 0) return;

                    int 目标行号 = 字符坐标.Y - 1;
                    int 行长度 = -(文本行s[目标行号].Length + 1);

                    跳目标行号(目标行号, 行长度);

                }
                else if (字符 == '(')
                {
                    if (字符坐标.Y >= 文本行s.Length - 1) return;

                    int 目标行号 = 字符坐标.Y + 1;
                    int 行长度 = 文本行s[字符坐标.Y].Length + 1;

                    跳目标行号(目标行号, 行长度);
                }
                else if (字符 == '\'')
                {
                    if (SLen != 0)
                        SLen = 0;
                    else if (Start < Text.Length)
                        Start += 1;
                }
            }

            private void 跳目标行号(int 目标行号, int 行长度)
            {
                SStart = SStart + 行长度 - 字符坐标.X;
                字符坐标.X = Get目标字符坐标x(文本行s[目标行号], true);
                SStart += 字符坐标.X;
                字符坐标.Y = 目标行号;
                刷新光标();
            }
            private int Get目标字符坐标x(string 行, bool 返回字符位置 = true)
            {
                int c = 0;
                int i = 0;
                for (; i < 行.Length; i++)
                {
                    char c1 = 行[i];
                    if (c1 == '\t')
                    {
                        c += 8;
                        c -= c % 8;
                    }
                    else if ((c1 & 0x7FFF) > 0xff)
                        c += 2;
                    else
                        c++;

                    if (c >= 目标字符坐标x)
                        break;
                }
                return 返回字符位置 ? i : c;
            }
            private Point Get字符坐标(int i)
            {
                int a = 0;
                字符坐标.Y = 0;
                for (; 字符坐标.Y < 文本行s.Length; 字符坐标.Y++)
                {
                    string s = 文本行s[字符坐标.Y];
                    a += s.Length + 1;
                    if (i < a)
                    {
                        a -= s.Length + 1;
                        break;
                    }
                }
                字符坐标.X = i - a;
                return 字符坐标;
            }

            private Point Get字符坐标()
            {
                Point 坐标 = new Point
                {
                    X = 1,
                    Y = -2,
                };
                if (字符坐标.X != 0)
                {
                    string 行 = 文本行s[字符坐标.Y].Substring(0, 字符坐标.X);

                    Size size = TextRenderer.MeasureText(行, Font,
                        default, TextFormatFlags.ExpandTabs |
                        TextFormatFlags.NoPadding);

                    坐标.X = (int)Math.Round(size.Width - Font.Size * 0.5);
                }
                坐标.Y += 字符坐标.Y * FontHeight;

                return 坐标;
            }
            private void 输入(char 字符)
            {
                if (字符 == 0x08/*退格键*/ ) return;

                输入(字符.ToString());
            }

            protected override void OnClientSizeChanged(EventArgs e)
            {
                Refresh();
                base.OnClientSizeChanged(e);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                for (int i = 0; i < 文本行s.Length; i++)
                {
                    string 行 = 文本行s[i];

                    e.Graphics.DrawString(行, Font, Brushes.Black,
                        0, i * FontHeight);

                }
                base.OnPaint(e);
            }
            private 记录 Add()
            {
                记录 a = new 记录
                {
                    start = Start,
                    len = SLen,
                };
                记录s.Add(a);
                被撤销.Clear();
                return a;
            }

            public void 输入(string 文本)
            {
                var a = Add();

                a.文本 = 文本.Replace("\r\n", "\r");

                从头刷新();
                Start = a.start + a.文本.Length;
            }
            private void 选择(int start, int len)
            {
                Start = start;
                SLen = len;
            }
            public void 撤销()
            {
                int index = 记录s.Count - 1;
                if (index < 0) return;

                被撤销.Insert(0, 记录s[index]);
                记录s.RemoveAt(index);
                从头刷新();
                Start = 被撤销[0].start;
            }
            public void 重做()
            {
                if (被撤销.Count == 0) return;

                记录s.Add(被撤销[0]);
                从头刷新();
                Start = 被撤销[0].start;

                被撤销.RemoveAt(0);
            }

            private void 从头刷新()
            {
                string s = "";
                foreach (var item in 记录s)
                {
                    string a = s.Substring(0, item.start);
                    int b = item.start + item.len;
                    string c = s.Substring(b, s.Length - b);
                    s = a + item.文本 + c;
                }
                base.Text = s;
                文本行s = s.Split('\r');

                Refresh();
            }
            public class 记录
            {
                public int end => start + len;
                public int start;
                public int len;
                public string 文本;
            }
        }
    }

}
