/*
 * Shows a number as a row of per-character controls in which each digit rolls vertically to its
 * new value. Setting Text on the self-sizing flow panel parses the text as a double and compares
 * it with the previous value to get a direction. It then either reuses the existing digit
 * controls, when the integer part keeps its length, or rebuilds one control per character. Each
 * 数字向上跑马灯 draws two stacked digits offset by Y and, on a 10 ms timer, slides them one digit step
 * at a time until its current digit equals its target.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报
{
    public class 数值向上跑马灯 : FlowLayoutPanel
    {
        /// <summary>
        /// Size of one "8" in the current font, without padding. Every digit control gets this
        /// size, so all digits share one cell.
        /// </summary>
        Size 文本尺寸;
        double 数值 = 0;
        /// <summary>
        /// Integer-part length of the last Text that went through the rebuild path. The reuse path
        /// is taken only when the new integer part has this same length.
        /// </summary>
        int 整数文本长度 = 0;

        public 数值向上跑马灯()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FlowDirection = FlowDirection.LeftToRight;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            // Reading Handle here creates the window handle if it does not exist yet.
            using (Graphics g = Graphics.FromHwnd(Handle))
            {
                //根据字体和指定的字符串计算文本的尺寸
                文本尺寸 = TextRenderer.MeasureText(g, "8", Font,
                    default, TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);

                foreach (Control 控件 in Controls)
                {
                    //根据字体大小改变数字跑马灯的尺寸
                    控件.Size = 文本尺寸;
                    控件.Update();
                }
            }
        }

        public override string Text
        {
            get => base.Text;
            set => 设置Text(value);
        }

        private void 设置Text(string Text)
        {
            base.Text = Text;

            开始(Text);
        }

        private void 开始(string Text)
        {
            double 原数字 = 数值;
            // double.Parse throws on text that is not a number, before any digit control changes.
            数值 = double.Parse(Text);


            // Equal values count as growing. The same flag goes to every digit, so they all roll
            // the same way.
            bool 增大 = 原数字 <= 数值;

            // Text without '.' is treated as all integer part. For example, "123" gives 3 and
            // "12.5" gives 2.
            int 小数点位置 = Text.IndexOf('.');
            if (小数点位置 == -1)
                小数点位置 = Text.Length;

            try
            {
                // Reuse path. From "12.5" to "13.75", both integer parts are 2 long, so the first
                // two digit controls are retargeted and only the fraction controls are added or
                // removed.
                if (小数点位置 == 整数文本长度)//如果整数的长度没有改变
                {
                    for (int i = 0; i < 小数点位置; i++)
                    {
                        //根据用户指定的值跳动数字
                        (Controls[i] as 数字向上跑马灯).设置(Text[i], 增大);
                    }
                    if (Controls.Count < Text.Length)
                    {
                        // When the previous value had no fraction, the control count equals the
                        // integer length. In that case a '.' label goes in first, so "12" to
                        // "13.5" adds '.' and then one digit control.
                        if (Controls.Count == 小数点位置)
                        {
                            //添加小数点
                            Controls.Add(new 无边标签() { Text = "." });
                        }
                        while (Controls.Count < Text.Length)
                        {
                            //增加数字跑马灯
                            var 控件 = new 数字向上跑马灯();
                            控件.Size = 文本尺寸;
                            Controls.Add(控件);
                        }
                    }
                    else
                    {
                        //如果原来的文本长度比现在的长
                        while (Text.Length < Controls.Count)
                            Controls.RemoveAt(Controls.Count - 1);
                    }
                    // Fraction digits start right after the '.' control at index 小数点位置.
                    for (int i = 小数点位置 + 1; i < Controls.Count; i++)
                        (Controls[i] as 数字向上跑马灯).设置(Text[i], 增大);

                    return;
                }
            }
            catch (Exception)
            {
            }
            // Rebuild path, also reached if a step of the reuse path throws. Every control is
            // discarded and one is created per character, so new digits roll up from '0'. A
            // non-digit such as '-' or '.' becomes a plain 无边标签.
            整数文本长度 = 小数点位置;

            Controls.Clear();
            //循环取据Text创建每一个字符对应的跑马灯标签
            foreach (char c in Text)
            {
                //如果不是阿拉伯数字
                if (c < '0' || c > '9')
                {
                    Controls.Add(new 无边标签()
                    {
                        Text = c.ToString(),
                    });
                }
                else
                {
                    // 创建 appends to Controls, so the controls stay in the same order as the
                    // characters.
                    数字向上跑马灯 数字标签 = 创建();
                    //根据用户指定的值跳动数字
                    数字标签.设置(c, 增大);
                }
            }

        }
        private 数字向上跑马灯 创建()
        {
            数字向上跑马灯 d = new 数字向上跑马灯();
            d.Size = 文本尺寸;
            Controls.Add(d);
            return d;
        }
    }
    //跑马灯效果
    public class 数字向上跑马灯 : Panel
    {
        // 声明Timer对象
        Timer timer;

        /// <summary>
        /// +1 while rolling towards a larger digit, -1 towards a smaller one, and 0 before any
        /// target is set. OnSizeChanged does nothing while it is 0.
        /// </summary>
        int 方向;
        int 速度;
        char 当前数字;
        char 目标数字;
        /// <summary>
        /// Vertical offset of Text1. Text2 is drawn one Height below it, so when rolling up Y runs
        /// from 0 to -Height as the lower digit scrolls into view.
        /// </summary>
        int Y;
        string Text1;
        string Text2;

        protected override void OnAutoSizeChanged(EventArgs e)
        {
            base.OnAutoSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            //绘制文本Text1
            TextRenderer.DrawText(e.Graphics, Text1, Font,
                new Point(0, Y),
                ForeColor, TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);

            //绘制文本Text2
            TextRenderer.DrawText(e.Graphics, Text2, Font,
                new Point(0, Y + Height),
                ForeColor, TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
        }

        public 数字向上跑马灯()
        {
            //初始化字符
            Margin = new Padding(0);//不能有边空白
            当前数字 = '0';
            Text1 = "0";

            //初始化Timer对象
            timer = new Timer();
            timer.Tick += Timer_Tick1;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            //非闲置时调整数字坐标
            if (方向 == 0) return;

            // On a resize while active, the current digit is moved one step against the direction
            // and the timer is re-enabled, so the roll continues with the new Height.
            当前数字 -= (char)方向;
            timer.Enabled = true;
        }

        /// <summary>
        /// 设置当前数字跑马灯的目标数字
        /// </summary>
        /// <param name="数字"></param>
        /// <param name="增大">将执行加法运算</param>
        public void 设置(char 数字, bool 增大)
        {
            目标数字 = 数字;

            timer.Enabled = false;

            //如果数字已经匹配
            if (目标数字 == 当前数字)
                return;

            // A digit animates only when its own change agrees with 增大. Otherwise 当前数字 is set
            // straight to the target, and the first tick finds no difference and stops the timer.
            // For example, 3 to 7 while the number shrinks just shows 7.
            if (目标数字 > 当前数字)
            {
                Y = 0;
                if (!增大) 当前数字 = 目标数字;
                Text1 = 当前数字.ToString();
                Text2 = ((char)(当前数字 + 1)).ToString();

                方向 = 1;
            }
            else
            {
                // Rolling down: the pair starts at -Height so the current digit in Text2 is
                // visible, and the smaller digit above it slides in as Y rises to 0.
                Y = -Height;
                if (增大) 当前数字 = 目标数字;

                Text1 = ((char)(当前数字 - 1)).ToString();
                Text2 = 当前数字.ToString();

                方向 = -1;
            }

            速度 = 10 * Height * (目标数字 - 当前数字);

            timer.Interval = 10;
            timer.Enabled = true;
        }
        private void Timer_Tick1(object sender, EventArgs e)
        {
            下一步(sender as Timer);

            Refresh();
        }

        private void 下一步(Timer timer)
        {
            int a = 目标数字 - 当前数字;
            if (a == 0)
            {
                timer.Enabled = false;
            }
            else
            {
                // On the last step (a equals 方向), each tick moves a quarter of the remaining
                // distance, and at least 1 pixel. For example, with Height 40 and Y -20 while
                // rolling up, v = 20/4 = 5 and Y becomes -25. Further away, each tick moves
                // Height*a/4, so a = 3 moves 30 pixels.
                if (a == 方向)
                {
                    int v = Y;
                    if (a > 0)
                        v = Height + Y;
                    //最小运行速度
                    v /= 4;
                    if (v == 0)
                        Y -= 方向;
                    else
                        Y -= v;
                }
                else
                    Y -= Height * a / 4;


                // Once the pair has moved a full Height, the offset resets and the texts advance
                // one digit, so each crossing of ±Height counts as one step.
                if (a > 0)
                {
                    if (Y <= -Height)
                    {
                        Y = 0;
                        当前数字++;
                        Text1 = 当前数字.ToString();
                        Text2 = ((char)(当前数字 + 1)).ToString();
                    }
                }
                else if (Y >= 0)
                {
                    Y = -Height;
                    当前数字--;
                    Text2 = 当前数字.ToString();
                    Text1 = ((char)(当前数字 - 1)).ToString();
                }
            }
        }
    }
}
