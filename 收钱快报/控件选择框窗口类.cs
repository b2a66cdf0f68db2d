/*
 * Lets the user pick an on-screen UI Automation element by pointing at it, with a highlight frame
 * that follows the cursor. A 100 ms timer calls 循环执行, which finds the element under the mouse,
 * lets subclasses adjust it through On更改目标, and moves the highlight with SetRect whenever the
 * element's rectangle differs from the form's bounds. Once the highlight has stayed put for half a
 * second, a small floating window with confirm and cancel buttons opens beside the cursor, and
 * tracking pauses while the mouse stays over it. Confirm and cancel set DialogResult to OK or
 * Abort and then dispose the timer, the button window and the form. 高亮控件选择框窗口类 adds a parent-level
 * button, a description label and optional snapping to keyboard-focusable elements.
 */
using System;
using System.Windows.Automation;
using System.Windows.Forms;
using 数据库;
using static 收钱快报.功能函数;


namespace 收钱快报
{
    public class 控件选择框窗口类:高亮框窗口类
    {
        /// <summary>
        /// Set when the highlight moves and when the button window is hidden; the button window may
        /// only appear 0.5 s after this moment.
        /// </summary>
        DateTime 开始;
        /// <summary>
        /// Current pick; null until the first lookup succeeds, and the button window is not shown
        /// while it is null.
        /// </summary>
        public AutomationElement a目标控件;
        System.Windows.Automation.CacheRequest cacheRequest;
        
        /// <summary>
        /// Replaced by a new instance each time 创建按钮窗口 runs, including after 退出 has disposed it.
        /// </summary>
        public 选择窗口按钮类 选择窗口按钮;  

        /// <summary>
        /// Called from the base constructor, so an override runs there too; C# runs field
        /// initializers before base constructors, so subclass fields such as 父级选择按钮 already exist
        /// at that point.
        /// </summary>
        public virtual 按钮列表 创建按钮窗口()
        {
            选择窗口按钮 = new 选择窗口按钮类();
            this.确认按钮.Text = "确认选择";
            this.确认按钮.Click += 确认;
            this.确认按钮.BackColor = System.Drawing.Color.White;
          按钮列表 按钮列表 = new 按钮列表();
            var 取消按钮 = new 按钮() { Text = "取消" };
            取消按钮.Click += this.取消按钮_Click;
 

            按钮列表.Controls.Add(this.确认按钮);
            按钮列表.Controls.Add(取消按钮);
            按钮列表.Dock = DockStyle.Fill;

            this.选择窗口按钮.Controls.Add(按钮列表);
            

            return 按钮列表;
        }

        /// <summary>
        /// Abort marks the selection as cancelled, as distinct from the OK set by 确认.
        /// </summary>
        private void 取消按钮_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
            退出();

        }
        
        private 按钮 确认按钮 = new 按钮();
        private Timer 循环执行时钟 = new Timer();
        /// <summary>
        /// The timer starts at once, so tracking begins as soon as the form is constructed.
        /// </summary>
        public 控件选择框窗口类():base( )
        {
            this.循环执行时钟.Interval = 100;
            this.循环执行时钟.Tick += 循环执行时钟_Tick;
            循环执行时钟.Start();
            this.创建按钮窗口();
        }
        /// <summary>
        /// Restarts the half-second delay and copies the element's double-valued rectangle into
        /// integer form by truncation, e.g. X 10.7 becomes 10.
        /// </summary>
        public void SetRect()
        {
            开始 = DateTime.Now;

            var o = a目标控件.Current.BoundingRectangle;
            var b = new System.Drawing.Rectangle((int)o.X, (int)o.Y,(int)o.Width, (int)o.Height);

            SetRect(b);
        }

        private void 确认(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            退出();
        }

        /// <summary>
        /// Disposing the timer first stops any further ticks from touching the disposed windows.
        /// </summary>
        private void 退出()
        {
            this.循环执行时钟.Dispose();
            this.选择窗口按钮.Dispose();
            
            base.Dispose();
        }

        /// <summary>
        /// Requests the Name property for the element and its direct children.
        /// </summary>
        private CacheRequest 创建缓存()
        {
            CacheRequest cache = new CacheRequest();
            cache.Add(AutomationElement.NameProperty);
            cache.TreeScope = TreeScope.Element | TreeScope.Children;
            return cache;
        }

        /// <summary>
        /// Depth-first search over on-screen descendants for the deepest one whose rectangle
        /// contains the point. A containing child is searched first; if it has no deeper match it
        /// is kept, but later siblings are still checked, so among such siblings the last wins.
        /// Returns null when no child contains the point.
        /// </summary>
        static AutomationElement FromPoint(AutomationElement a目标控件, System.Windows.Point 鼠标位置)
        {
            var o = new TreeWalker(new System.Windows.Automation.PropertyCondition(AutomationElement.IsOffscreenProperty, false));
            if  (a目标控件.Current.LocalizedControlType == "列表" && a目标控件.Current.Name == "消息")
            {

            }
            var child = o.GetFirstChild(a目标控件);
            AutomationElement a = null;
            while (child != null)
            {
                if (child.Current.BoundingRectangle.Contains(鼠标位置))
                {
                    a = FromPoint(child, 鼠标位置);
                    if (a != null) return a;
                    a = child;
                }
                child = o.GetNextSibling(child);
            }
            return a;

        }

        private void 循环执行时钟_Tick(object sender, EventArgs e)
        {
            this.循环执行();
        }

        /// <summary>
        /// Runs one tracking step: either keeps or hides the button window, shows it after the
        /// delay, or looks up the element under the cursor.
        /// </summary>
        public void 循环执行()
        {
            var 鼠标位置 = System.Windows.Forms.Cursor.Position;

            if(this.选择窗口按钮.Visible)
            {
                // The window was placed 10 px right and 8 px below the cursor, so shifting its
                // rectangle back by that offset counts the cursor's original spot as inside: shown
                // at (500,300), the window sits at (510,308) and the test rectangle starts at
                // (500,300).
                System.Drawing.Rectangle r =this.选择窗口按钮.DesktopBounds;
                r.X -= 10;
                r.Y -= 8;
                if(r.Contains(鼠标位置))
                {

                    return;
                }
                // Leaving the window hides it and restarts the 0.5 s delay, so tracking resumes
                // before it can reappear.
                this.选择窗口按钮.Visible = false;
                this.开始 = DateTime.Now;
            }
            else
            if (this.a目标控件 != null && DateTime.Now > this.开始.AddSeconds(0.5))
            {
                // 退出 disposes the button window, so it is rebuilt before being shown again.
                if (this.选择窗口按钮.IsDisposed)
                    创建按钮窗口();
                this.选择窗口按钮.Top = 鼠标位置.Y + 8;
                this.选择窗口按钮.Left = 鼠标位置.X + 10;
                
                this.选择窗口按钮.Visible = true;
                return;

            }

            try
            {
                this.FromPoint(鼠标位置);
                this.On更改目标(); 
                var o = a目标控件.Current.BoundingRectangle;
 
                var newRect = new System.Drawing.Rectangle((int)o.X, (int)o.Y, (int)o.Width, (int)o.Height);

                // Comparing with the form's own bounds keeps SetRect, and so the reset of 开始, for
                // actual moves only.
                if (this.Bounds != newRect)
                {
                    SetRect();
                }
                
            }
            catch (Exception e)
            {
                try
                {
                    var 系统异常 = e as System.ComponentModel.Win32Exception;
                    // Native error code 5 is the Windows access-denied code, reported here as
                    // needing administrator rights; other errors are logged, and failures while
                    // reporting are dropped.
                    if (系统异常 != null && 系统异常.NativeErrorCode == 5)
                    {
                        主窗口类.提醒("权限不足,无法定位此软件窗口");
                        主窗口类.提醒("请用管理员身份重新打开收钱快报软件");
                    }
                    else
                    {
                        公共功能.记录异常(e);
                    }
                }
                catch (Exception e1)
                {
                }
            }

           
            
        }

        /// <summary>
        /// AutomationElement.FromPoint can return a top-level native window; when the hit has a
        /// window handle with no parent, the tree search above looks for a deeper on-screen
        /// descendant under the point and uses it if found.
        /// </summary>
        private void FromPoint(System.Drawing.Point Position)
        {
            var 鼠标位置 = new System.Windows.Point(Position.X, Position.Y);
            a目标控件 = AutomationElement.FromPoint(鼠标位置);
                if (a目标控件.Current.NativeWindowHandle!=0)
                {
                    if((IntPtr)Win32API.GetParent((IntPtr)a目标控件.Current.NativeWindowHandle)==IntPtr.Zero)
                    {
                      var 新控件=FromPoint(a目标控件, 鼠标位置);
                        if (新控件 != null)
                        {
                            a目标控件= 新控件;
                        }
                    }
                }
        }

        void 监视鼠标移动()
        {
            while ( true)
            {
                System.Threading.Thread.Sleep(100);
            }
        }


        /// <summary>
        /// Vertical button stack that grows and shrinks to fit its buttons.
        /// </summary>
        public class 按钮列表: FlowLayoutPanel
        {
            public 按钮列表()
            {
                this.FlowDirection = FlowDirection.TopDown;
                this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                this.AutoSize = true;
            }
        }

        /// <summary>
        /// Its green background doubles as TransparencyKey, so only the buttons show, not the
        /// window behind them.
        /// </summary>
        public class 选择窗口按钮类: 无焦点置顶窗口类
        {
            public 选择窗口按钮类()
            {

                 AutoSize = true;
                base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                this.BackColor = System.Drawing.Color.Green;
                base.TransparencyKey = this.BackColor;
            }
        }
        public virtual void On更改目标()
        {
        }

    }


    /// <summary>
    /// Picker variant that shows a description of the target and can move the pick to a parent or
    /// to a keyboard-focusable element.
    /// </summary>
    public class 高亮控件选择框窗口类 : 控件选择框窗口类
    {
        private 标签 文本说明;
        按钮 父级选择按钮 = new 按钮() { Text="父级"};
        /// <summary>
        /// When true, On更改目标 replaces a non-focusable pick with a focusable neighbour.
        /// </summary>
        public bool 可键盘 = false;
        public 高亮控件选择框窗口类() : base()
        {

        }
        public override 按钮列表 创建按钮窗口()
        {
            // The base list already holds confirm and cancel; the parent button and label are
            // appended below them.
            var re= base.创建按钮窗口();

            this.父级选择按钮.Click += this.父级选择;
            this.父级选择按钮.BackColor = System.Drawing.Color.White;
            re.Controls.Add(this.父级选择按钮);
            this.文本说明 = new 标签()
            {
                BackColor = System.Drawing.Color.AliceBlue
            };
            re.Controls.Add(this.文本说明);
            this.文本说明.Click += this.文本说明_Click;

            return re;
        }

        /// <summary>
        /// Shows the AutomationId instead of the control type that On更改目标 writes, with the
        /// element's text and its LabeledBy text in parentheses.
        /// </summary>
        private void 文本说明_Click(object sender, EventArgs e)
        {
            string 标签="";
            if (this.a目标控件.Current.LabeledBy != null)
                标签 = this.a目标控件.Current.LabeledBy.GetText();
            this.文本说明.Text = this.a目标控件.Current.AutomationId + ":" + this.a目标控件.GetText() + ":(" + 标签 + ")";
        }

        private void 父级选择(object sender, EventArgs e)
        {
            // Uses the content view, so parents outside that view are skipped; at the top, when no
            // parent is returned, the pick is left unchanged.
            AutomationElement o =TreeWalker.ContentViewWalker.GetParent(this.a目标控件);
            if (o != null)
            {
                this.a目标控件 = o;
                SetRect();
            }

        }

        /// <summary>
        /// Called after every lookup, before the highlight rectangle is compared, so a replaced
        /// target is what gets highlighted.
        /// </summary>
        public override void On更改目标()
        {
            if(this.可键盘)
            {
                // A non-focusable pick moves to its control-view parent unless that is the desktop
                // root; if the parent is not focusable either, its first focusable direct child is
                // used, and if none exists the pick stays as it was.
                if (this.a目标控件.Current.IsKeyboardFocusable == false)
                {
                    var v = TreeWalker.ControlViewWalker;
                    var o = v.GetParent(this.a目标控件);
                    if (o != null && o != AutomationElement.RootElement)
                    {
                        if(o.Current.IsKeyboardFocusable == false)
                        {
                            o = o.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                            if (o != null)
                                this.a目标控件 = o;
                        }
                        else
                        this.a目标控件 = o;
                    }
                }
                
            }
            // The label shows control type, element text and, in parentheses, the LabeledBy
            // element's text or nothing.
            string 标签 = "";
            if (this.a目标控件.Current.LabeledBy != null)
                标签 = this.a目标控件.Current.LabeledBy.GetText();
           this.文本说明.Text =this.a目标控件.Current.LocalizedControlType+ ":" + this.a目标控件.GetText() + ":(" + 标签 + ")";
            base.On更改目标();
        }
    }
}
