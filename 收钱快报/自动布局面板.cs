/*
 * A panel whose children are placed by its own DemoFlowLayout engine rather than the
 * FlowLayoutPanel one. The engine places visible children in rows when FlowDirection is
 * LeftToRight and in columns otherwise, wraps under conditions that depend on Dock and
 * AutoSizeMode, and then resizes the panel according to its Dock. The engine's 高度 field keeps the
 * height from the last pass, which SetMax高度 copies. GetSize supplies each child's size, and
 * Layout1 is a simpler vertical stacking routine.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

public class 自动布局面板 : 控件容器框
{
    /// <summary>
    /// Width is the sum of all visible children's preferred widths plus horizontal margins; height
    /// is the largest preferred height plus vertical margin. For example, widths 50 and 30, each
    /// with 6 px of margin, plus 2 and 4 extra and no padding, give 98.
    /// </summary>
    void 调整Size()
    {
        Size s = new Size();
        foreach (Control c in Controls)
        {
            if (c.Visible)
            {
                Size s2 = c.PreferredSize;
                s2.Width += c.Margin.Horizontal;
                s2.Height += c.Margin.Vertical;
                s.Width += s2.Width;
                if (s2.Height > s.Height)
                    s.Height = s2.Height;
            }
        }
        s.Width += Padding.Horizontal + 2;
        s.Width += 4;
        s.Height += Padding.Vertical;
        Size = s;
    }
    /// <summary>
    /// One engine per panel; the LayoutEngine override below returns it, so WinForms calls its
    /// Layout.
    /// </summary>
    DemoFlowLayout layoutEngine = new DemoFlowLayout();
    public 自动布局面板()
    {
        // GrowAndShrink turns off column wrapping in vertical mode and allows height changes when
        // docked Top or Bottom.
        AutoSizeMode = AutoSizeMode.GrowAndShrink;
    }
    /// <summary>
    /// Reads the height from the most recent Layout pass, so it means something only after layout
    /// has run.
    /// </summary>
    public void SetMax高度()
    {
        Height = ((DemoFlowLayout)LayoutEngine).高度;
    }
    public override LayoutEngine LayoutEngine
    {
        get { return layoutEngine; }
    }
    public class DemoFlowLayout : LayoutEngine
    {
        /// <summary>
        /// Serves as the running vertical cursor during Layout and keeps the final height
        /// afterwards.
        /// </summary>
        public int 高度;
        /// <summary>
        /// Every return path gives false, so the parent is never asked to lay out again.
        /// </summary>
        public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
        {
            var pan = container as ScrollableControl;
            if (!pan.Visible)
                return false;
            var displayRectangle = pan.DisplayRectangle;
            // FlowDirection, AutoSizeMode and AutoSize are read through pan2, so the container is
            // expected to be a FlowLayoutPanel.
            var pan2 = pan as FlowLayoutPanel;
            bool horizontal = pan2.FlowDirection == FlowDirection.LeftToRight;
            // Cursors start at the negative scroll offsets, so scrolled content shifts up or left.
            高度 = -pan.VerticalScroll.Value;
            int w = -pan.HorizontalScroll.Value;
            // These act as minimums: maxBottom ends up as the widest row's width and maxRight as
            // the tallest column's height.
            var maxRight = 20;
            var maxBottom = 25;
            // Each pass of the outer loop builds one row or column; the inner while keeps placing
            // children until one does not fit.
            for (int i = 0; i < pan.Controls.Count; i++)
            {
                // The tallest child in a row, or the widest in a column, used to advance to the
                // next row or column.
                int last = 0;
                while (i < pan.Controls.Count)
                {
                    var c = pan.Controls[i];
                    if (c.Visible)
                    {
                        #region 获取大小
                        var size = GetSize(c);
                        size.Height += c.Margin.Vertical;
                        #endregion
                        // 横排时 Fill 子控件和别的子控件一样排（原来在这里 continue 而不前进 i，界面线程一直转）
                        if (c.Dock == DockStyle.Fill && !horizontal)
                        {
                                // A Fill child in vertical mode stretches from the current cursor
                                // to the panel's bottom; i++ and continue skip the advance step at
                                // the end.
                                c.SetBounds(displayRectangle.X + c.Margin.Left, 高度 + c.Margin.Top, pan.Width - c.Margin.Vertical, pan.Height - 高度 - c.Margin.Vertical);
                                i++;
                            continue;
                        }
                        if (horizontal)
                        {
                            if (pan.Dock == DockStyle.Top || pan.Dock == DockStyle.Bottom || pan.Dock == DockStyle.Fill)
                            {
                                // Wrapping applies only when the panel is docked Top, Bottom or
                                // Fill. A child wider than the panel ends the row without i--, so
                                // the outer loop's increment moves past it.
                                if (size.Width + c.Margin.Left >= pan.Width)
                                {
                                    break;
                                }
                                else if (w + size.Width + c.Margin.Left > pan.Width)
                                {
                                    // i-- cancels the outer loop's i++, so this child starts the
                                    // next row. With width 200, w = 180 and a 40 px child, 220 >
                                    // 200 causes the wrap.
                                    i--;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Columns wrap only when AutoSizeMode is not GrowAndShrink, which
                            // 自动布局面板's constructor sets.
                            if (pan2.AutoSizeMode != AutoSizeMode.GrowAndShrink)
                            {
                                if (size.Height >= pan.Height)
                                {
                                    break;
                                }
                                else if (高度 + size.Height > pan.Height)
                                {
                                    i--;
                                    break;
                                }
                            }
                        }

                        #region 设置
                        if (c.Dock == DockStyle.Right)
                        {
                            // Right-docked children are aligned to the right edge of the display
                            // rectangle instead of the cursor.
                            c.SetBounds(displayRectangle.Width - (size.Width + c.Margin.Left), 高度 + c.Margin.Top, size.Width, size.Height - c.Margin.Vertical);

                        }
                        else
                            c.SetBounds(w + c.Margin.Left, 高度 + c.Margin.Top, size.Width, size.Height - c.Margin.Vertical);

                        #endregion

                        if (horizontal)
                        {
                            if (size.Height > last)
                                last = size.Height;
                            var wmax = size.Width + c.Margin.Horizontal;
                            //1 有重叠
                            if (i + 1 < pan.Controls.Count)
                            {
                                var c2 = pan.Controls[i + 1];
                                // If the next child fits under this one within the row's tallest
                                // height, it is placed below this one at the same x. With last 60,
                                // this 30 and next 25, 55 ≤ 60 stacks them. The stacked child gets
                                // no visibility or wrap check.
                                if (c2.Height + size.Height <= last)
                                {
                                    //计算旁边这个
                                    i++;
                                    var b = c.Bottom + c.Margin.Bottom;
                                    c = pan.Controls[i];
                                    #region 获取大小
                                    size = GetSize(c);
                                    size.Height += c.Margin.Vertical;
                                    #endregion
                                    c.SetBounds(w + c.Margin.Left, b, size.Width, size.Height - c.Margin.Vertical);
                                    if (size.Height > last)
                                        last = size.Height;
                                    if (size.Width > wmax)
                                        wmax = size.Width;
                                }
                            }
                            // The cursor advances by the wider of the two stacked children,
                            // margins included for the first.
                            w += wmax;
                        }
                        else
                        {
                            高度 += size.Height;
                            if (size.Width + c.Margin.Horizontal > last)
                                last = size.Width;
                        }
                    }
                    i++;
                }
                if (horizontal)
                {
                    // After a row, the cursor moves down by the row height, the widest row is
                    // recorded, and x returns to Padding.Left.
                    高度 += last;
                    if (maxBottom < w)
                        maxBottom = w;
                    w = pan.Padding.Left;
                }
                else
                {
                    // After a column, x moves right by the column width and the tallest column is
                    // recorded.
                    w += last;
                    if (高度 > maxRight)
                        maxRight = 高度;
                    高度 += pan.Padding.Top;
                }
            }
            // A Fill-docked panel without AutoSize has its children placed but is not resized.
            if (pan.Dock == DockStyle.Fill && !pan2.AutoSize)
            {
                return false;
            }
            if (horizontal)
                w = maxBottom;
            else
                高度 = maxRight;
            // BorderStyle's enum value is 0 for None, 1 for FixedSingle and 2 for Fixed3D, so
            // FixedSingle adds 2 px to each dimension.
            高度 += 2 * (int)pan2.BorderStyle + pan2.Padding.Vertical;
            w += 2 * (int)pan2.BorderStyle + pan2.Padding.Horizontal;
            if(pan.Dock==DockStyle.None)
            {
                // BoundsSpecified.Size limits the change to width and height; the location
                // arguments are ignored.
                pan.SetBounds(pan.Left, pan.Left, w, 高度, BoundsSpecified.Size);
            }
            else if (pan.Dock ==DockStyle.Left || pan.Dock ==DockStyle.Right)
            {
                // Side-docked panels take only the new width; Top and Bottom ones take only the
                // height, and only under GrowAndShrink.
                if (w != 0)
                    pan.Width = w;
            }
            else if (pan.Dock == DockStyle.Top || pan.Dock == DockStyle.Bottom )
            {
                if (pan2.AutoSizeMode == AutoSizeMode.GrowAndShrink)
                {
                    if (高度 != 0 && pan2.Height != 高度)
                        pan2.Height = 高度;
                }
            }
            return false;
        }
        /// <summary>
        /// AutoSize children report their preferred size; others keep their current Size.
        /// </summary>
        public static Size GetSize(Control item)
        {
            Size size;
            if (item.AutoSize)
            {
                size = item.PreferredSize;
            }
            else
            {
                size = item.Size;
            }
            return size;
        }

        /// <summary>
        /// Stacks visible children top to bottom at the display rectangle's left edge, sizing
        /// AutoSize children to their preferred size for that rectangle; it is separate from
        /// Layout.
        /// </summary>
        public bool Layout1(object container, LayoutEventArgs layoutEventArgs)
        {
            Control parent = container as Control;
            Rectangle displayRectangle = parent.DisplayRectangle;
            Point nextControlLocation = displayRectangle.Location;
            foreach (Control c in parent.Controls)
            {
                if (!c.Visible)
                {
                    continue;
                }
                nextControlLocation.Offset(c.Margin.Left, c.Margin.Top);
                c.Location = nextControlLocation;
                if (c.AutoSize)
                {
                    c.Size = c.GetPreferredSize(displayRectangle.Size);
                }
                // Resetting X on each child keeps left margins from adding up down the column.
                nextControlLocation.X = displayRectangle.X;
                nextControlLocation.Y += (c.Height + c.Margin.Bottom);
            }

            return false;
        }


    }
}
