/*
 * Builds a fixed on-screen calculator keypad and passes each press to the 按键事件 callback as a
 * character. The constructor lays out a 5×4 grid of 50-pixel cells. Digits fill the three left
 * columns, operators fill the fourth and fifth columns of the top two rows, and a double-size
 * confirm key fills the lower right. Digit and operator keys send their first character, with
 * full-width plus and minus converted to ASCII, and the confirm key sends '\r'. Both key kinds
 * reach the callback by casting their Parent, so they only work while placed directly inside a
 * 数字键盘.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace 控件
{
    public class 数字键盘: 控件
    {
        /// <summary>
        /// Receives each pressed character; keys skip the call when it is null.
        /// </summary>
        public Action<char> 按键事件;
        public 数字键盘()
        {
            TabStop = false;
            BackColor = Color.AliceBlue;
            var 宽 = 50;
            var 高 = 宽;

            // Keys are 3 pixels smaller than their 50-pixel cell, which leaves a gap: the key in
            // the third column starts at x=100 and ends at x=147.
            int 数字键标准宽 = 宽 - 3;
            int 数字键标准高 = 高 - 3;


            Controls.Add(new 数字按键 { Text = "7", Bounds = new Rectangle(Left = 0, Top = 0, 数字键标准宽, 数字键标准高) });
            Controls.Add(new 数字按键 { Text = "8", Bounds = new Rectangle(Left = 宽 * 1, Top = 0, 数字键标准宽, 数字键标准高) });
            Controls.Add(new 数字按键 { Text = "9", Bounds = new Rectangle(Left = 宽 * 2, Top = 0, 数字键标准宽, 数字键标准高) });

            Controls.Add(new 数字按键 { Text = "4", Bounds = new Rectangle(Left = 0, Top = 高 * 1, 数字键标准宽, 数字键标准高) });
            Controls.Add(new 数字按键 { Text = "5", Bounds = new Rectangle(Left = 宽 * 1, Top = 高 * 1, 数字键标准宽, 数字键标准高) });
            Controls.Add(new 数字按键 { Text = "6", Bounds = new Rectangle(Left = 宽 * 2, Top = 高 * 1, 数字键标准宽, 数字键标准高) });

            Controls.Add(new 数字按键 { Text = "1", Bounds = new Rectangle(Left = 0, Top = 高 * 2, 数字键标准宽, 数字键标准高) });
            Controls.Add(new 数字按键 { Text = "2", Bounds = new Rectangle(Left = 宽 * 1, Top = 高 * 2, 数字键标准宽, 数字键标准高) });
            Controls.Add(new 数字按键 { Text = "3", Bounds = new Rectangle(Left = 宽 * 2, Top = 高 * 2, 数字键标准宽, 数字键标准高) });

            Controls.Add(new 数字按键 { Text = "0", Bounds = new Rectangle(Left = 0, Top = 高 * 3, 数字键标准宽, 数字键标准高) });
            // The middle cell of the bottom row stays empty, so the dot key sits in the third
            // column with a gap beside 0.
            Controls.Add(new 数字按键 { Text = ".", AccessibleName = "点", Bounds = new Rectangle(Left = 宽 * 2, Top = 高 * 3, 数字键标准宽, 数字键标准高) });


            Controls.Add(new 数字按键 { Text = "＋", Bounds = new Rectangle(Left = 宽 * 3, Top = 0, 数字键标准宽, 数字键标准高) });
            Controls.Add(new 数字按键 { Text = "－", Bounds = new Rectangle(Left = 宽 * 4, Top = 0, 数字键标准宽, 数字键标准高) });

            Controls.Add(new 数字按键 { Text = "×", Bounds = new Rectangle(Left = 宽 * 3, Top = 高 * 1, 数字键标准宽, 数字键标准高) });
            Controls.Add(new 数字按键 { Text = "÷", Bounds = new Rectangle(Left = 宽 * 4, Top = 高 * 1, 数字键标准宽, 数字键标准高) });

            // Spans two cells minus the gap: x=150, y=100, size 97×97, filling the lower-right 2×2
            // block.
            Controls.Add(new 确认按键 { Bounds = new Rectangle(Left = 宽 * 3, Top = 高 * 2, 宽+ 数字键标准宽, 高+ 数字键标准高) });

            // Fixes the keypad at 250×200, and MinimumSize stops layout from shrinking it.
            Width = 5 * 宽;
            Height = 4 * 高;
            MinimumSize = new Size(Width, Height);
        }


        class 数字按键 : 按键
        {
            protected override void OnClick(EventArgs e)
            {
                // Only the first character of Text is sent; × and ÷ pass through unchanged, while
                // ＋ and － become '+' and '-'.
                var t = Text[0];
                if (t == '＋') t = '+';
                else if (t == '－') t = '-';
                (Parent as 数字键盘).按键事件?.Invoke(t);
                base.OnClick(e);
            }
        }

        /// <summary>
        /// Shared base for the small keys: white, fixed size, and left out of the tab order.
        /// </summary>
        class 按键 : 收钱快报.按钮
        {
            public 按键()
            {
                AutoSize = false;
                BackColor = Color.White;
                TabStop = false;
            }

        }

        class 确认按键 : Button
        {
            /// <summary>
            /// Smaller font for the "[Enter]" line; it is created in OnSizeChanged, which has to
            /// run before the first paint.
            /// </summary>
            Font EFont;
            public 确认按键()
            {
                AutoSize = false;
                ForeColor = Color.White;
                BackColor = Color.FromArgb(111, 200, 156);

                Name = "确认";
                AccessibleName = "确认";
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);

                // Draws Name and "[Enter]" as two stacked lines over the base button, with y
                // centring their combined height: a height of 97 with line heights 37 and 25 gives
                // y = 17.5.
                var 文字大小 = e.Graphics.MeasureString(Name, Font);
                var ENameSize = e.Graphics.MeasureString("[Enter]", EFont);

                var y = (Height - (文字大小.Height + ENameSize.Height)) / 2;

                var x = (Width - 文字大小.Width) / 2;

                e.Graphics.DrawString(Name, Font, new SolidBrush(ForeColor), x, y);
                e.Graphics.DrawString("[Enter]", EFont, new SolidBrush(ForeColor), (Width - ENameSize.Width) / 2, y + 文字大小.Height);
            }

            protected override void OnSizeChanged(EventArgs e)
            {
                // Font scales with width: a 97-pixel key gets 24.25-point Name text and about
                // 16.2-point "[Enter]" text.
                float size = Width / 4f;
                Font = new Font(Font.FontFamily, size);
                EFont = new Font(Font.FontFamily, size/1.5f);
                base.OnSizeChanged(e);
            }

            /// <summary>
            /// Sends a carriage return, the same character the Enter key produces.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
                (Parent as 数字键盘).按键事件?.Invoke('\r');
                base.OnClick(e);
            }
        }
    }

    
}
