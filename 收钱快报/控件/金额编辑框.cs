/*
 * Provides the amount entry box, a TextBox that filters keystrokes into a simple arithmetic
 * expression. On Enter it evaluates the expression, announces the total by speech and hands it to
 * a callback. A panel wraps the box together with a clear button. Keys arrive either from the
 * TextBox's own KeyPress or from outside through 处理字符, so an on-screen keypad follows the same
 * rules. Evaluation splits on + (after turning - into +-), then on ÷, then on ×, and rounds to two
 * decimals.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace 控件
{
    using 收钱快报;
    [ToolboxItem(false)]
    class 金额TextBox : TextBox
    {
        /// <summary>
        /// Last confirmed amount; it is nonzero only between an Enter and the next key that reaches
        /// the reset below, which lets that key cancel speech.
        /// </summary>
        double this_金额;
        public Action<double> 确认金额;

        protected override void OnTextChanged(EventArgs e)
        {
            // Width grows with the text but never drops below 170: text measuring 200 gives w=205
            // and, with the 1-pixel left padding, Width=206.
            var w = TextRenderer.MeasureText(Text, Font).Width + 5;

            if (w < 170)
                Width = 170;
            else
                Width = w + Padding.Horizontal;

            base.OnTextChanged(e);
        }


        /// <summary>
        /// Lowest precedence level, where empty text counts as 0. A term that is not a number makes
        /// double.Parse throw FormatException, which the Enter handler catches.
        /// </summary>
        private static double 计算加(string Text)
        {
            if (文本.is空(Text)) return 0;

            // Turning each minus into plus-minus makes subtraction a sum of negative terms:
            // "10-2×3" splits into "10" and "-2×3", giving 10 + (-6) = 4.
            Text = Text.Replace("-", "+-");
            var arr = Text.Split(new[] { '+' }, StringSplitOptions.RemoveEmptyEntries);

            var value = 计算乘除(arr[0]);

            for (int i = 1; i < arr.Length; i++)
            {
                var t = 计算乘除(arr[i]);
                value += t;
            }
            return value;
        }
        /// <summary>
        /// Innermost level: multiplies the pieces split on ×.
        /// </summary>
        private static double 计算乘(string Text)
        {
            var arr = Text.Split(new[] { '×' }, StringSplitOptions.RemoveEmptyEntries);

            var value = double.Parse(arr[0]);

            for (int i = 1; i < arr.Length; i++)
            {
                var t = double.Parse(arr[i]);
                value *= t;
            }
            return value;
        }
        /// <summary>
        /// × is evaluated inside each divisor, so it binds tighter than ÷: "6÷2×3" is 6 ÷ (2×3) =
        /// 1.
        /// </summary>
        private static double 计算乘除(string Text)
        {
            var arr = Text.Split(new[] { '÷' }, StringSplitOptions.RemoveEmptyEntries);

            var value = 计算乘(arr[0]);

            for (int i = 1; i < arr.Length; i++)
            {
                value /= 计算乘(arr[i]);
            }

            return value;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            处理字符(e);
            base.OnKeyPress(e);
        }

        public double 金额
        {
            get
            {
                // Reading the amount also restores the 10-character limit that typing an operator
                // raises to 100.
                MaxLength = 10;
                this_金额 = TextTo金额(Text);
                return this_金额;
            }
        }

        public 金额TextBox(Action<double> 确认金额)
        {
            Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.确认金额 = 确认金额;


            // Closing the IME keeps typed keys as plain characters.
            ImeMode = ImeMode.Close;
            MaxLength = 10;
        }


        /// <summary>
        /// Decides for each key whether to let the TextBox insert it, by leaving e.Handled false,
        /// or to act on it itself; it is public so an external keypad can feed characters through
        /// the same rules.
        /// </summary>
        public void 处理字符(KeyPressEventArgs e)
        {
            char key = e.KeyChar;

            // While the previous total is still being spoken, any key stops the speech. Enter is
            // then consumed instead of confirming again, and other keys fall through to normal
            // handling.
            if (this_金额 != 0 && 收钱快报.主窗口类.a语音.正在播放)
            {
                收钱快报.主窗口类.a语音.清空();
                收钱快报.主窗口类.提示("按任意键取消了播报");
                if (key == '\r') return;
            }
            else if (key == '\r')
            {
                try
                {
                    // A malformed expression such as a lone dot throws here; the text is kept so
                    // it can be corrected.
                    this_金额 = TextTo金额(Text);
                }
                catch (FormatException)
                {
                    收钱快报.主窗口类.提示("输入的金额有误!");
                    e.Handled = true;
                    return;
                }
                收钱快报.主窗口类.提示($"一共:{this_金额}元");

                收钱快报.主窗口类.a语音.添加短语("一共");
                // Speech takes whole cents: 12.5 is spoken from 1250.
                收钱快报.语音.播放金额((long)Math.Round(this_金额 * 100));

                // The expression is replaced by its result, so a later Enter confirms the same
                // amount again.
                Text = this_金额.ToString();

                确认金额(this_金额);

                SelectionStart = Text.Length;
                e.Handled = true;
                return;
            }

            // Any other key forgets the confirmed amount, so only the first key after Enter can
            // cancel speech.
            this_金额 = 0;

            // Backspace on empty text hides and disposes the whole top-level window; otherwise the
            // TextBox deletes a character as usual.
            if (key == 0x08)
            {
                if (文本.is空(Text))
                {
                    TopLevelControl.Visible = false;
                    TopLevelControl.Dispose();
                }
                return;
            }

            // Space clears the box and then falls through to the non-digit check, which also
            // swallows it.
            if (key == ' ')
            {
                Text = null;
                e.Handled = true;
            }

            if (key == '.')
            {
                // Only the number after the last operator is checked, so each operand may carry
                // one dot.
                var arr = Text.Split('+', '-', '÷', '×');


                if (arr[arr.Length - 1].Contains('.')) e.Handled = true;
                return;
            }



            // The '*' to '/' range covers * + , - . and /, but '.' never gets here. An operator is
            // refused on empty text, at the very start, or right after another operator.
            if ((key >= '*' && key <= '/') || key == '÷' || key == '×')
            {
                // Lets an expression exceed the 10-character limit that applies to a single
                // amount.
                MaxLength = 100;
                if (Text.Length == 0)
                {
                    e.Handled = true;
                    return;
                }


                var L = SelectionStart - 1;

                if (L < 0)
                {
                    e.Handled = true;
                    return;
                }

                var c = Text[L];


                if ((c >= '*' && c <= '/') || c == '÷' || c == '×')
                {
                    e.Handled = true;
                    return;
                }


                // Keyboard / and * are replaced with the ÷ and × that the evaluator splits on.
                if (key == '/')
                {
                    e.Handled = true;
                    SelectedText = "÷";
                }
                else if (key == '*')
                {
                    e.Handled = true;
                    SelectedText = "×";
                }
                return;
            }

            if (key > '9' || key < '0')
            {
                e.Handled = true;
                return;
            }

            // Limits the last operand to two decimals: in "12.34" the dot is at index 2 = 5 - 3,
            // so a further digit is refused. A selection is allowed because typing replaces it.
            if (SelectionLength == 0)
            {
                var arr = Text.Split(new char[] { '+', '-', '÷', '×' });
                var t = arr[arr.Length - 1];
                var i = t.LastIndexOf('.');
                if (i != -1 && i == t.Length - 3) e.Handled = true;
            }
        }

        public static double TextTo金额(string Text)
        {
            return Math.Round(计算加(Text),2);
        }

        /// <summary>
        /// Checks plain numeric text, with no operators, against an upper bound of 10000, and
        /// selects all text and shows a message when the check fails.
        /// </summary>
        void 确认()
        {
            if (!double.TryParse(Text, out var d) || d > 10000)
            {
                SelectAll();
                MessageBox.Show(this, "输入的金额有误!");
            }                
        }
    }




    /// <summary>
    /// Panel that docks the amount TextBox on the left and a "元" button on the right; hovering
    /// shows "删" on the button, and clicking it clears and refocuses the box. The parameterless
    /// constructor leaves TextBox null, so only the callback constructor gives a working editor.
    /// </summary>
    public class 金额编辑框: Panel
    {
        金额TextBox TextBox;
        public Action GotFocus;

        public double 金额 => TextBox.金额;

        public 金额编辑框() { }
        
        public 金额编辑框(Action<double> 确认金额)
        {
            Controls.Add(TextBox = new 金额TextBox(确认金额) { Dock = DockStyle.Left });

            var 金额单位 = new 收钱快报.按钮
            {
                Text = "元",
                Dock = DockStyle.Right,  Height=TextBox.Height
            };

            金额单位.Click += (a, b) =>
              {
                  TextBox.Clear();
                  TextBox.Focus();//清钱
              };

            金额单位.MouseEnter += (a, b) => (a as Control).Text = "删";
            金额单位.MouseLeave += (a, b) => (a as Control).Text = "元";

            Controls.Add(金额单位);


            AutoSize = true;

            // Keeps the panel height equal to the TextBox height whenever the TextBox resizes.
            TextBox.SizeChanged += TextBox_SizeChanged;

            // The GotFocus action is called without a null check, so it has to be set before the
            // box gains focus.
            TextBox.GotFocus += (a, b) => { GotFocus(); };
        }


        private void TextBox_SizeChanged(object sender, EventArgs e)
        {
            Height = TextBox.Height;
        }

        internal void 处理字符(KeyPressEventArgs e)
        {
            TextBox.处理字符(e);
        }

        internal void SetSelectedText(string v)
        {
            TextBox.SelectedText = v;
        }

        public string Text { get => TextBox.Text; set => TextBox.Text = value; }

        internal void SetSelectionStart(int length)
        {
            TextBox.SelectionStart = length;
        }

        internal void SetFocus()
        {
            TextBox.Focus();
        }
    }
}
