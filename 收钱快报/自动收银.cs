/*
 * Watches a point-of-sale application and reacts to what its screens show. It uses UI Automation
 * and Win32 window enumeration to read the amount, payment and member-number controls the user
 * picked earlier, then answers with spoken prompts, key presses and typed text. The picking dialog
 * records a control description in 保存控件信息, which is stored through 数据库.默认. 初始化界面 reloads these
 * descriptions into 控件信息表, and every description with a 名称 is also kept in 需要监控的目标. 开启 hands 监控窗口
 * to a background thread; every 100 ms it reads the foreground window and passes each monitored
 * description to 处理监控目标. Payment and customer notices come in through 到账处理 and 会员号处理, which fill
 * the shared static fields 到账金额 and 到账会员编号 that the monitoring code later consumes and clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Automation;
using System.Threading;
using 收钱快报;
using System.Diagnostics;
using 收钱快报.弹窗;
using 收钱快报.微信窗口;

namespace 收钱快报
{
    /// <summary>
    /// 自动收银：监控收银软件界面并自动处理
    /// </summary>
    public static partial class 自动收银
    {
        [DllImport("user32.dll", EntryPoint = "GetDesktopWindow")]
        public static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// This import and the ones below take window handles as int, unlike the IntPtr overload of
        /// EnumChildWindows further down.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindowEx")]
        public static extern int FindWindowEx(int hwndParent, int hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        public static extern int FindWindow(string strclassName, string strWindowName);

        [DllImport("user32.dll", EntryPoint = "GetLastActivePopup")]
        public static extern int GetLastActivePopup(int hWnd);

        [DllImport("user32.dll", EntryPoint = "AnyPopup")]
        public static extern int AnyPopup();

        [DllImport("user32.dll", EntryPoint = "GetWindowText")]
        public static extern int GetWindowText(int hWnd, StringBuilder lpString, int nMaxCount);

        /// <summary>
        /// Each enumeration calls the CallBack once per window and stops as soon as the callback
        /// returns false.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "EnumThreadWindows")]
        public static extern int EnumThreadWindows(int dwThreadId, CallBack lpfn, int lParam);

        [DllImport("user32.dll", EntryPoint = "EnumWindows")]
        public static extern int EnumWindows(CallBack lpfn, int lParam);

        [DllImport("user32.dll", EntryPoint = "EnumChildWindows")]
        public static extern int EnumChildWindows(int hWndParent, CallBack lpfn, int lParam);
        /// <summary>
        /// IntPtr overload used by the recursive searches in this class; Win32 EnumChildWindows
        /// visits every descendant, not only direct children.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "EnumChildWindows")]
        public static extern int EnumChildWindows(IntPtr hWndParent, CallBack lpfn, int lParam);

        /// <summary>
        /// Return true to continue an enumeration and false to stop it; lParam is the value passed
        /// to the enumerating call, and this class always passes 0.
        /// </summary>
        public delegate bool CallBack(IntPtr hwnd, int lParam);

        /// <summary>
        /// 金额正则表达式
        /// </summary>
        const string 金额正则表达式 = "^(¥|￥)?([1-9]\\d{0,9}|0)(\\.\\d{1,2})?元?$";

        /// <summary>
        /// 元素要求描述
        /// 解析元素要求描述;当这个要求满足时.出现的回调函数
        /// </summary>
        class 元素要求描述
        {
            /// <summary>
            /// 可键盘
            /// </summary>
            public bool 可键盘;
        }

        /// <summary>
        /// 控件信息
        /// </summary>
        public class 控件的信息 : 数据库.SQLiteHelper.存储类型
        {
            /// <summary>
            /// 所需控件名称
            /// </summary>
            public static string[] 所需控件名称s = new string[]
            {
        "结算汇总金额框",
        "打开界面输入会员按钮",
        "会员编号输入框",
        "付款应付金额框",
            };
            /// <summary>
            /// 通过金额属性匹配
            /// </summary>
            /// <returns></returns>
            static 控件的信息 金额控件()
            {
                // Builds a description whose 文本 is the amount pattern, so 是否符合 would accept any
                // window whose title reads as an amount.
                控件的信息 信息 = new 控件的信息();
                信息.文本 = 金额正则表达式;
                return 信息;
            }

            /// <summary>
            /// 在wpf设计诛可用的名称
            /// </summary>
            public string 名称 { get; set; }

            /// <summary>
            /// 开始筛选的
            /// </summary>
            public string 进程名 { get; set; }

            /// <summary>
            /// Filled lazily by 父级信息 from 控件信息表 by 父编号, or set directly by 保存控件信息 for records that
            /// have no 编号 yet; 保存 reads it to store parents before children, and the clear button
            /// resets it to force a new lookup.
            /// </summary>
            public 控件的信息 父级信息缓存;
            /// <summary>
            /// 父级信息
            /// </summary>
            public 控件的信息 父级信息 { get { if (父级信息缓存 == null) if (父编号 != 0) 父级信息缓存 = 控件信息表[父编号]; return 父级信息缓存; } }
            /// <summary>
            /// 顶级自动化元素
            /// </summary>
            public AutomationElement 顶级AutomationElement
            {
                // Recurses up the parent chain and returns the element of the topmost record,
                // which is found by window handle; 处理监控目标 compares its NativeWindowHandle with the
                // foreground window.
                get
                {
                    if (父级信息 != null)
                        return 父级信息.顶级AutomationElement;
                    else return automationElement;
                }
            }

            /// <summary>
            /// 控件类型号 LookupById转换的话 因为ID冲突很多 留空即可
            /// </summary>
            public int ControlTypeID { get; set; }

            /// <summary>
            /// 是否可键盘获取焦点
            /// </summary>
            public bool IsKeyboardFocusable { get; set; }

            /// <summary>
            /// 是内容
            /// </summary>
            public bool IsContentElement { get; set; }
            /// <summary>
            /// 是控件元素
            /// </summary>
            public bool IsControlElement { get; set; }
            /// <summary>
            /// AutomationId
            /// </summary>
            public string AutomationId { get; set; }
            /// <summary>
            /// 类名ClassNameProperty
            /// </summary>
            public string ClassName { get; set; }
            /// <summary>
            /// 名称
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// 父编号
            /// </summary>
            public int 父编号 { get; set; }

            /// <summary>
            /// 子窗口
            /// </summary>
            int 子窗口 { get; set; }
            /// <summary>
            /// 存储的索引
            /// </summary>
            public int 索引 { get; set; }

            /// <summary>
            /// 被标签指向
            /// </summary>
            public int LabeledBy { get; set; }
            /// <summary>
            /// 将包含与自动化元素关联的文本,如果找到、符合是按句柄的,否就符合名称
            /// </summary>
            public string 文本 { get; set; }

            /// <summary>
            /// Reused by automationElement only while the element still reports IsEnabled; clearing
            /// it forces a fresh search on the next read.
            /// </summary>
            public System.Windows.Automation.AutomationElement AutomationElement缓存;
            /// <summary>
            /// 通过条件寻找界面元素.如果有父级.缓存一级父级
            /// </summary>
            public System.Windows.Automation.AutomationElement automationElement
            {
                // Every read of this property may re-run the search, so callers that read it
                // several times in a row can get different elements if the UI changes in between.
                get
                {
                    if (AutomationElement缓存 != null)
                    {
                        // A disabled cached element, or one whose properties can no longer be read
                        // (the catch swallows the error), falls through to a new search below.
                        try
                        {
                            if (AutomationElement缓存.Current.IsEnabled)
                                return AutomationElement缓存;

                        }
                        catch (Exception err)
                        {
                            if (err.Message.Contains("已关闭"))
                            {

                            }
                        }
                    }
                    //获取句柄
                    if (父级信息 == null)
                    {
                        // A record without a parent is a top-level window, located by class name,
                        // title text and 索引 through Win32API.获取窗口句柄; a zero handle returns null
                        // and leaves the cache untouched.
                        IntPtr 句柄 = Win32API.获取窗口句柄(ClassName, 文本, 索引);
                        if (句柄 == IntPtr.Zero)
                            return null;
                        return AutomationElement缓存 = System.Windows.Automation.AutomationElement.FromHandle(句柄);
                    }
                    else if (父automationElement == null)
                    {
                        // Without the parent element there is nothing to search under, so null is
                        // returned.
                        return null;
                    }
                    else if (!string.IsNullOrEmpty(AutomationId))
                    {
                        // When an AutomationId was stored it alone identifies the element,
                        // searched among the parent's direct children only; a null result is
                        // cached as null, so the next read searches again.
                        var 条件 = new PropertyCondition(AutomationElement.AutomationIdProperty, AutomationId);
                        return AutomationElement缓存 = 父automationElement.FindFirst(TreeScope.Children, 条件);


                    }
                    else
                    {
                        // Without an AutomationId, the element is chosen from the parent's direct
                        // children that match Condition, which is built from the stored flags,
                        // class name and control type.
                        AutomationElementCollection eles = 父automationElement.FindAll(TreeScope.Children, Condition);
                        if (eles == null)
                        {
                            return AutomationElement缓存 = null;
                        }
                        // A single match is taken regardless of 索引.
                        if (eles.Count == 1) return AutomationElement缓存 = eles[0];
                        // 索引 was recorded by 保存控件信息 as the position among the same filtered
                        // children, so it picks the same sibling again; with 3 matches and 索引 2
                        // the third is returned. Because 索引 defaults to 0, the Name check below
                        // runs only for a negative or out-of-range index.
                        if (索引 >= 0 && 索引 < eles.Count)
                        {
                            return AutomationElement缓存 = eles[索引];
                        }
                        List<AutomationElement> 匹配集合 = new List<AutomationElement>(1);
                        foreach (AutomationElement ele in eles)
                        {
                            if (!string.IsNullOrEmpty(Name))
                                if (ele.Current.Name == Name)
                                    匹配集合.Add(ele);

                        }
                        // No child had the stored Name, so the first filtered child is used
                        // instead.
                        if (匹配集合.Count == 0)
                        {
                            if (父级信息 == null)
                                return null;
                            if (eles.Count >= 1)
                            {
                                AutomationElement缓存 = eles[0];
                                return AutomationElement缓存;
                            }
                        }
                        else if (匹配集合.Count >= 1)
                        {
                            // Several children with the same Name resolve to the first one.
                            AutomationElement缓存 = 匹配集合[0];
                            return AutomationElement缓存;
                        }
                    }
                    // Reached when the filtered child list is empty; the cache is returned as it
                    // stands.
                    return AutomationElement缓存;
                }
            }
            /// <summary>
            /// 父级automationElement
            /// </summary>
            public AutomationElement 父automationElement { get { if (父级信息 != null) return 父级信息.automationElement; else return AutomationElement.RootElement; } }
            /// <summary>
            /// 通过属性描述.生成 寻找条件
            /// </summary>
            public System.Windows.Automation.Condition Condition
            {
                // Built once and memoised in ThisCondition, so later changes to the stored
                // properties have no effect until ThisCondition is set back to null. For example,
                // IsControlElement true plus ClassName "Edit" gives an AndCondition of two
                // PropertyConditions.
                get
                {
                    if (ThisCondition == null)
                    {
                        List<System.Windows.Automation.Condition> conditions = new List<Condition>(3);
                        if (IsControlElement)
                            conditions.Add(new PropertyCondition(AutomationElement.IsControlElementProperty, true));
                        if (IsKeyboardFocusable)
                            conditions.Add(new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true));
                        if (!string.IsNullOrEmpty(ClassName))
                            conditions.Add(new PropertyCondition(AutomationElement.ClassNameProperty, ClassName));
                        try
                        {
                            // A stored ControlTypeID that LookupById cannot map throws here, and
                            // the catch leaves the type out of the condition.
                            if (ControlTypeID != 0)
                                conditions.Add(new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.LookupById(ControlTypeID)));
                        }
                        catch (Exception ero)
                        {
                        }
                        // No conditions means every child matches; AndCondition is only used for
                        // two or more, since a single condition needs no wrapping.
                        if (conditions.Count == 0)
                            ThisCondition = Condition.TrueCondition;
                        else if (conditions.Count == 1)
                            ThisCondition = conditions[0];
                        else
                            ThisCondition = new AndCondition(conditions.ToArray());
                    }
                    return ThisCondition;
                }
            }

            /// <summary>
            /// Public so the memoised condition can be read or reset directly.
            /// </summary>
            public System.Windows.Automation.Condition ThisCondition;

            /// <summary>
            /// 句柄
            /// </summary>
            IntPtr 句柄;

            /// <summary>
            /// 获取窗口句柄
            /// </summary>
            /// <returns></returns>
            public IntPtr 获取控件句柄()
            {
                // Win32 lookup: resolves the parent's handle recursively, then enumerates its
                // descendants for the first window that passes 是否符合. For a record with no parent
                // it returns whatever 句柄 already holds; that field is only assigned inside the
                // enumeration below.
                if (父级信息 != null)
                {
                    控件的信息 p = 父级信息;
                    IntPtr 控件信息hwnd = p.获取控件句柄();
                    if (控件信息hwnd == IntPtr.Zero) return IntPtr.Zero;
                    // EnumChildWindows walks all descendants, so the first matching window at any
                    // depth under the parent wins.
                    自动收银.EnumChildWindows(控件信息hwnd, (IntPtr 窗口句柄, int a) =>
                    {
                        if (!是否符合(窗口句柄)) return true;
                        // A 子窗口 of 0 means this window itself is the target; otherwise the target
                        // is a descendant matching the record numbered 子窗口, looked up through 缓存.
                        if (this.子窗口 == 0)
                        {
                            句柄 = 窗口句柄;
                            return false;
                        }
                        else
                        {
                            EnumChildWindows(窗口句柄, (IntPtr 子窗口句柄, int 子b) =>
                              {
                                  // 缓存 loads records by 编号, so the nested description is read from
                                  // storage on first use.
                                  控件的信息 子信息 = 缓存[this.子窗口];
                                  if (子信息.是否符合(子窗口句柄))
                                  {
                                      句柄 = 子窗口句柄;
                                      return false;
                                  }
                                  return true;
                              }, 0);

                            // Once the nested search has set 句柄, returning false stops the outer
                            // enumeration as well.
                            if (句柄 != IntPtr.Zero) return false;
                            return true;
                        }
                    }, 0);

                }
                return 句柄;
            }

            /// <summary>
            /// 缓存
            /// </summary>
            static 自动收银.缓存类<控件的信息> 缓存;

            /// <summary>
            /// 句柄是否符合条件
            /// </summary>
            /// <param name="窗口句柄"></param>
            /// <returns></returns>
            bool 是否符合(IntPtr 窗口句柄)
            {
                // ClassName and 文本 are used as regular expressions, not literal text, and
                // Regex.IsMatch is unanchored, so ClassName "Edit" also accepts "RichEdit20W". An
                // empty or whitespace pattern skips that test, so a record with neither accepts
                // any window.
                if (!string.IsNullOrWhiteSpace(this.ClassName))
                {
                    string 类名 = Win32API.获取窗口类名(窗口句柄);
                    if (类名 == null) return false;
                    if (!Regex.IsMatch(类名, this.ClassName))
                        return false;
                }
                if (!string.IsNullOrWhiteSpace(this.文本))
                {
                    // The title is read with Win32API.获取窗口文本100; a null title fails the match.
                    string 标题 = Win32API.获取窗口文本100(窗口句柄);
                    if (标题 == null) return false;
                    if (!Regex.IsMatch(标题, 文本))
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 控件信息表类
        /// </summary>
        class 控件信息表类
        {
            /// <summary>
            /// 赋值给它们
            /// </summary>
            /// <param name="a"></param>
            public void set(List<收钱快报.自动收银.控件的信息> a)
            {
                // Replaces the monitored list with only the named records, while items keeps every
                // record, including the unnamed parents that named records point to through 父编号.
                收钱快报.自动收银.需要监控的目标 = a.FindAll(ax => !string.IsNullOrEmpty(ax.名称));
                items.Clear();
                items.AddRange(a);
            }
            /// <summary>
            /// 如果有名称.就添加至监控集合
            /// </summary>
            /// <param name="ax"></param>
            public void Add(控件的信息 ax)
            {
                // Requires 需要监控的目标 to exist already, which set provides when 初始化界面 loads the
                // table.
                if (!string.IsNullOrEmpty(ax.名称))
                    自动收银.需要监控的目标.Add(ax);
                items.Add(ax);
            }
            /// <summary>
            /// First record with that 编号, or null; unsaved records all have 编号 0, which is why 父级信息
            /// never looks up 父编号 0.
            /// </summary>
            public 控件的信息 this[int a] { get => items.Find(xx => xx.编号 == a); }
            /// <summary>
            /// First record with that 名称; 保存控件信息 clears the name on an older record before adding a
            /// new one, so one name maps to one record.
            /// </summary>
            public 控件的信息 this[string 名称]
            {
                get
                {
                    return items.Find(xx => xx.名称 == 名称);
                }
            }

            /// <summary>
            /// Creates and registers a record; a null or empty name (as used for parents) keeps it
            /// out of the monitored list.
            /// </summary>
            internal 控件的信息 添加(string name)
            {
                var a = new 控件的信息 { 名称 = name };
                Add(a);
                return a;
            }

            public List<控件的信息> items = new List<控件的信息>();
        }

        /// <summary>
        /// 控件信息表
        /// </summary>
        static 控件信息表类 控件信息表;

        /// <summary>
        /// Named records polled by 监控窗口 on its background thread, while UI-thread code adds to the
        /// same list.
        /// </summary>
        static List<控件的信息> 需要监控的目标;
        /// <summary>
        /// 绘制高亮提示的 区域
        /// </summary>
        static System.Drawing.Rectangle 高亮框Rect;
        /// <summary>
        /// 高亮选择框
        /// </summary>
        static 高亮控件选择框窗口类 高亮选择框;
        /// <summary>
        /// 导航树
        /// </summary>
        static TreeWalker 导航树;
        /// <summary>
        /// 切换到监控窗口界面
        /// </summary>
        /// <param name="b"></param>
        public static void 开启(bool b)
        {
            // Removing before adding keeps the exit hook subscribed exactly once, even if 开启(true)
            // is called repeatedly.
            if (b)
            {
                主窗口类.Def.退出软件要执行的 -= 保存;
                主窗口类.Def.退出软件要执行的 += 保存;
                // The monitoring loop runs on a thread managed by 功能函数.唯一后台线程, and 关闭 stops it
                // through the matching call.
                功能函数.唯一后台线程(监控窗口);
                公共功能.提示("自动收银已开启,如果出现问题请关闭");
            }
            else
                关闭();
        }
        /// <summary>
        /// 选择列表窗口
        /// </summary>
        static 选择列表窗口 a选择列表窗口;

        /// <summary>
        /// 关闭监控线程.保存数据
        /// </summary>
        public static void 关闭()
        {
            // After closing, program exit no longer runs 保存, so picked controls are not written
            // back.
            主窗口类.Def.退出软件要执行的 -= 保存;
            功能函数.关闭唯一后台线程(监控窗口);
        }

        /// <summary>
        /// 保存一个
        /// </summary>
        /// <param name="item"></param>
        public static void 保存(控件的信息 item)
        {
            // A record that already has both its own 编号 and a parent link is considered stored and
            // is skipped.
            if (item.父编号 != 0 && item.编号 != 0)
                return;
            // A new record first saves its cached parent, so the parent's 编号 exists when it is
            // copied into 父编号. For a new chain Window ← Pane ← Edit, 保存(Edit) saves Window, sets
            // Pane.父编号, saves Pane, then sets Edit.父编号 and saves Edit; this relies on 数据库.默认.保存
            // assigning 编号.
            if (item.编号 == 0)
            {
                if (item.父级信息缓存 != null)
                {
                    保存(item.父级信息缓存);
                    item.父编号 = item.父级信息缓存.编号;
                }
            }
            数据库.默认.保存(item);
        }
        /// <summary>
        /// 退出时保存
        /// </summary>
        public static void 保存()
        {
            // Saves every monitored record and removes it and all its ancestors from items;
            // whatever is left in items belongs to no monitored chain and is deleted. This empties
            // the in-memory table, so it is wired to program exit by 开启.
            var items = 控件信息表.items;
            foreach (控件的信息 item in 需要监控的目标)
            {
                保存(item);
                for (控件的信息 bb = item; bb != null; bb = bb.父级信息)
                {
                    items.Remove(bb);
                }
            }
            数据库.默认.DeleteRange(items);
        }
        /// <summary>
        /// 初始化界面
        /// </summary>
        public static void 初始化界面()
        {
            // The table, the hover handlers and the rows are set up only once, guarded by 控件信息表
            // being null, so later calls neither reload data nor add handlers a second time.
            窗口.控件.列表容器 a = 主窗口类.Def.列表容器1;
            try
            {
                if (控件信息表 == null)
                {
                    控件信息表 = new 控件信息表类();
                    var 集合 = 数据库.默认.恢复ListAll<控件的信息>();
                    控件信息表.set(集合);
                    // An empty rectangle makes the highlight thread shrink its frame away when the
                    // pointer leaves the list or a row.
                    a.MouseLeave += (A, B) =>
                    {
                        高亮框Rect = new System.Drawing.Rectangle();
                    };
                    a.已鼠标离开子项 += (System.Windows.Forms.Control B) =>
                      {
                          高亮框Rect = new System.Drawing.Rectangle();
                      };
                    a.已鼠标进入子项 += (System.Windows.Forms.Control 选择项) =>
                      {
                          // Hovering a row ends any open highlight-selection dialog by setting its
                          // DialogResult to Abort.
                          if (高亮选择框 != null) 高亮选择框.DialogResult = DialogResult.Abort;
                          if (选择项.Tag == null)
                              return;
                          控件的信息 控件信息 = 选择项.Tag as 控件的信息;

                          try
                          {
                              if (控件信息.automationElement != null)
                              {
                                  // The element's screen rectangle (doubles) is truncated to ints
                                  // for the highlight frame; reading it may throw if the window is
                                  // gone, which the catch below swallows.
                                  System.Windows.Rect yy = 控件信息.automationElement.Current.BoundingRectangle;
                                  高亮框Rect = new System.Drawing.Rectangle((int)yy.X, (int)yy.Y, (int)yy.Width, (int)yy.Height);
                                  // The highlight thread polls 高亮框Rect, so setting the field
                                  // before starting the thread is enough to position the frame.
                                  功能函数.唯一后台线程(高亮提示线程);

                                  填写显示(选择项 as 窗口.控件.对接控件项, 控件信息);
                              }
                          }
                          catch (Exception err)
                          {
                          }
                      };
                    // Rows are created only for an empty list, one per required name, in the order
                    // of 所需控件名称s.
                    if (a.项数量 == 0)
                    {
                        foreach (var 名称 in 控件的信息.所需控件名称s)
                        {
                            var 单项 = new 窗口.控件.对接控件项();
                            a.添加(单项);
                            单项.名称标签.Text = 名称 + ":";
                            // The label's Tag carries the plain name, and the button's Tag carries
                            // the row, so 选择目标控件 can recover both from the clicked button.
                            单项.名称标签.Tag = 名称;
                            单项.按钮.Click += 选择目标控件;
                            单项.按钮.Tag = 单项;
                            // Clearing resets the locating fields and sets 编号 to 0, so the next
                            // lookup finds nothing until a control is picked again; the record
                            // keeps its 名称 and stays monitored.
                            单项.按钮清除.Click += (sender, b) =>
                            {
                                Control 清除按钮 = sender as Control;
                                清除按钮.Visible = false;
                                控件的信息 清除信息 = 清除按钮.Tag as 控件的信息;
                                if (清除信息 == null)
                                    return;
                                清除信息.AutomationId = null;
                                清除信息.父级信息缓存 = null;
                                清除信息.ClassName = null;
                                清除信息.父编号 = 0;
                                清除信息.索引 = 0;
                                清除信息.编号 = 0;
                                清除信息.AutomationElement缓存 = null;
                                var 所需控件项 = 清除按钮.Parent as 窗口.控件.对接控件项;
                                所需控件项.控件内容.Text = null;

                            };
                            // Records loaded from storage are matched to rows by name and shown
                            // immediately, with the clear button enabled.
                            var 元素信息 = 控件信息表[名称];
                            if (元素信息 != null)
                            {
                                单项.按钮清除.Tag = 元素信息;
                                单项.按钮清除.Visible = true;
                                填写显示(单项, 元素信息);
                            }
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception err)
            {
                公共功能.记录异常(err);
            }
        }
        /// <summary>
        /// 选择目标控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void 选择目标控件(object sender, EventArgs e)
        {
            // The picking dialog runs on its own STA thread, since Windows Forms dialogs need a
            // single-threaded apartment, and the clicked button is passed as the thread parameter.
            Thread th = new Thread(选择目标控件);
            th.ApartmentState = ApartmentState.STA;
            th.Start(sender);

        }
        /// <summary>
        /// 在自己的线程里用高亮框选出屏幕上的控件，记下它的信息并显示在 对接控件项 里
        /// </summary>
        static void 选择目标控件(object 按钮)
        {
            // The button's Tag holds its row; any other sender yields null and the result is
            // ignored.
            var 单项 = (按钮 as Control)?.Tag as 窗口.控件.对接控件项;
            var a = new 控件选择框窗口类();
            // Only an OK result with a chosen element is recorded; cancelling leaves the row and
            // the table unchanged.
            if (a.ShowDialog() == DialogResult.OK && 单项 != null && a.a目标控件 != null)
            {
                var 控件信息 = 保存控件信息(a.a目标控件, 单项.名称标签.Tag as string);
                // The row is updated through 主窗口类.Def.开始执行 because this code runs on the picking
                // thread, not the one that owns the controls.
                主窗口类.Def.开始执行(() => 填写显示(单项, 控件信息));
            }
        }
        /// <summary>
        /// 截图，然后返回图片
        /// </summary>
        /// <param name="f"></param>
        public static System.Drawing.Image 截图(global::基础窗口类 f)
        {
            // Shows the picking dialog through f.切换窗口 and returns a bitmap of the chosen element,
            // or null if the dialog did not end with OK.
            控件选择框窗口类 a = new 控件选择框窗口类();
            f.切换窗口(a);
            if (a.DialogResult == DialogResult.OK)
            {
                return 收钱快报.win.窗口.ToBitmap(a.a目标控件);
            }
            return null;
        }

        /// <summary>
        /// 做一个高亮提示线程
        /// </summary>
        static void 高亮提示线程()
        {
            // Runs its own window loop: every 10 ms it copies 高亮框Rect onto the frame and calls
            // Application.DoEvents to process the frame's messages, because this thread has no
            // Application.Run; the loop never ends on its own.
            高亮框窗口类 a = new 高亮框窗口类();
            a.颜色 = System.Drawing.Color.Blue;
            a.Show();
            while (true)
            {
                // Bounds are only set when the rectangle changed, so an idle frame is not moved on
                // each 10 ms pass.
                if (高亮框Rect != a.Bounds)
                {
                    a.SetRect(高亮框Rect);
                }
                Thread.Sleep(10);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Tags the row with the record so hovering can find it, shows the element's current text
        /// or a closed-window notice, and shows process details of the element's window in the main
        /// window's info control.
        /// </summary>
        static void 填写显示(窗口.控件.对接控件项 a, 控件的信息 控件信息)
        {
            a.Tag = 控件信息;
            if (控件信息.automationElement != null)
            {
                a.控件内容.Text = 桌面自动化.GetText(控件信息.automationElement);
            }
            else
                a.控件内容.Text = "窗口已关闭或未显示!";

            AutomationElement automationElement = 控件信息.automationElement;
            if (automationElement != null)
                设置(主窗口类.Def.窗口进程信息图片加信息控件1, (IntPtr)控件信息.automationElement.Current.NativeWindowHandle);
        }

        /// <summary>
        /// 保存控件信息
        /// </summary>
        /// <param name="control"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        static 控件的信息 保存控件信息(AutomationElement control, string name)
        {
            // Turns a picked element into a chain of records. It stores the element's properties;
            // a top-level native window records its title and index and ends the chain. Any other
            // element records its text, recursively records its control-view parent as an unnamed
            // record, and stores its position among siblings matching its own Condition.
            控件的信息 e = null;
            if (name != null)
            {
                // An earlier record with the same name gives up the name and is updated in storage
                // if saved; it stays in 需要监控的目标, but 处理监控目标 skips it because its name is null.
                e = 控件信息表[name];
                if (e != null)
                {
                    e.名称 = null;
                    if (e.编号 != 0)
                        数据库.默认.Update(e);
                }
            }
            // Parents are created with a null name, so only the picked control itself joins the
            // monitored list.
            e = 控件信息表.添加(name);
            System.Windows.Automation.AutomationElement.AutomationElementInformation info = control.Current;
            e.ClassName = info.ClassName;
            try
            {
                // A Name that looks like an amount changes with every sale, so it is not kept for
                // matching; the try guards a null Name, which Regex.IsMatch rejects with an
                // exception.
                if (!Regex.IsMatch(info.Name, 金额正则表达式)) e.Name = info.Name;
            }
            catch (Exception)
            {

            }
            // An AutomationId that is just the window handle in text form differs every time the
            // window is created, so it is not stored.
            if (info.AutomationId != info.NativeWindowHandle.ToString()) e.AutomationId = info.AutomationId;
            e.ControlTypeID = info.ControlType.Id;
            e.IsKeyboardFocusable = info.IsKeyboardFocusable;
            e.IsControlElement = info.IsControlElement;
            e.IsContentElement = info.IsContentElement;
            IntPtr hwnd = (IntPtr)control.Current.NativeWindowHandle;
            // A native window whose Win32 parent is zero is a top-level window, located later by
            // class, title and index instead of through a parent record.
            if ((IntPtr)hwnd != IntPtr.Zero)
            {
                IntPtr hParent = Win32API.GetParent((IntPtr)control.Current.NativeWindowHandle);
                if (hParent == IntPtr.Zero)
                {
                    e.文本 = Win32API.获取窗口标题(hwnd);
                    e.索引 = Win32API.获取窗口索引(hwnd, e.ClassName, e.文本);
                    return e;
                }
            }

            // As with Name, a text that looks like an amount is not stored.
            string value = 桌面自动化.GetText(control);
            if (value != null)
                if (!Regex.IsMatch(value, 金额正则表达式))
                    e.文本 = value;

            TreeWalker ControlViewWalker = TreeWalker.ControlViewWalker;
            AutomationElement parent = ControlViewWalker.GetParent(control);
            // The recursion stops below the desktop root; a parent that is the root leaves this
            // record without a parent.
            if (parent != null && parent != AutomationElement.RootElement)
            {
                e.父级信息缓存 = 保存控件信息(parent, null);
                // The index is taken among the parent's children that match this record's
                // Condition, the same filter automationElement applies later, so both sides count
                // the same siblings. If the element is not found, 索引 stays 0.
                AutomationElementCollection ele = (AutomationElementCollection)parent.FindAll(TreeScope.Children, e.Condition);
                for (int m = 0; m < ele.Count; m++)
                {
                    if (ele[m] == control)
                    {
                        e.索引 = m;
                        break;
                    }
                }
            }
            return e;
        }
        /// <summary>
        /// Walks up the control view until the next parent is the desktop root and returns that
        /// child of the root, or the root itself when given the root.
        /// </summary>
        private static AutomationElement GetTopLevelWindow(AutomationElement element)
        {
            TreeWalker walker = TreeWalker.ControlViewWalker;
            AutomationElement elementParent;
            AutomationElement node = element;
            if (node == AutomationElement.RootElement) return node;
            // Walk up the tree to the child of the root.
            while (true)
            {
                elementParent = walker.GetParent(node);
                if (elementParent == AutomationElement.RootElement)
                    break;
                node = elementParent;
            }
            return node;
        }
        /// <summary>
        /// Always continues, so an enumeration using it visits every window.
        /// </summary>
        private static bool 遍历窗口CallBack(IntPtr hwnd, int lParam)
        {
            return true;
        }

        #region 更改窗口标题
        static void 工作模式()
        {

        }

        static void 找到控件(int 描述)
        {
        }
        /// <summary>
        /// 训练修正角色，使用BOX研究控件的元素
        /// </summary>
        static void 训练修正模式()
        {
        }


        #endregion


        /// <summary>
        /// 第一个
        /// </summary>
        internal static void 打开选择()
        {
            // The list window is created and filled with the visible top-level windows only the
            // first time; later calls just show it again with the same entries.
            if (a选择列表窗口 == null)
            {
                a选择列表窗口 = new 选择列表窗口();
                遍历窗口();
                var 选择项容器 = a选择列表窗口.列表容器1;
                选择项容器.已鼠标进入子项 += (Control a) =>
                {
                    try
                    {

                    }
                    catch (Exception err)
                    {

                    }
                };
            }
            a选择列表窗口.Visible = true;

        }

        /// <summary>
        /// Passing 0 as the parent makes EnumChildWindows enumerate top-level windows, as
        /// EnumWindows does.
        /// </summary>
        private static void 遍历窗口()
        {

            List<AutomationElement> hs = new List<AutomationElement>();
            EnumChildWindows(0, (IntPtr hwnd, int lParam) =>
            {
                // GWL_STYLE
                uint dw = (uint)Win32API.GetWindowLongA(hwnd, -16);
                // WS_VISIBLE
                if ((dw & 0x10000000u) == 0)
                    return true;
                // One picture-and-info control is added per visible window, filled by 设置 and
                // tagged with its handle.
                图片加信息控件 a = new 图片加信息控件();
                var a1 = a选择列表窗口;
                设置(a, hwnd);
                a1.添加(a);
                return true;
            }, 0);
        }

        /// <summary>
        /// 设置 
        /// </summary>
        /// <param name="a">要设置的选择按钮</param>
        /// <param name="hwnd">窗口句柄</param>
        internal static void 设置(图片加信息控件 a, IntPtr hwnd)
        {
            // Fills a picture-and-info control for a window: its icon, its title in 详情 and the
            // executable's file description in 标题. Any failure reading the process or version info
            // is swallowed, leaving the description null.
            string 公司 = null;
            string 路径 = null;
            string 标题 = "";
            try
            {
                int pid = Win32API.获取窗口进程Id(hwnd);

                路径 = Win32API.获取进程文件路径(pid);
                if (路径 != "")
                {
                    var j = FileVersionInfo.GetVersionInfo(路径);
                    公司 = j.FileDescription;
                }
            }
            catch (Exception)
            {

            }
            标题 += (Win32API.获取窗口标题(hwnd));
            if (标题 == null)
                标题 = "";
            a.pictureBox图片.Image = 收钱快报.win.窗口.获取窗口图标(hwnd,路径);
            a.详情.Text = 标题;
            a.标题.Text = 公司;
            // The handle is kept in Tag so a later selection can identify the window.
            a.Tag = hwnd;
        }

        /// <summary>
        /// The monitoring loop. It asks the main window to run 初始化界面 first, then every 100 ms skips
        /// work while a highlight-selection dialog is open or nothing is in the foreground.
        /// Otherwise it records the foreground window in 当前窗口 and processes every monitored record;
        /// other exceptions are logged and the loop goes on.
        /// </summary>
        static void 监控窗口()
        {
            主窗口类.Def.执行(初始化界面);
            IntPtr hwnd_DESKTOP = GetDesktopWindow();
            while (true)
            {
                try
                {
                    Thread.Sleep(100);

                    if (高亮选择框 != null)
                    {
                        continue;
                    }

                    IntPtr hwnd = Win32API.GetForegroundWindow();
                    if (hwnd == IntPtr.Zero)
                    {
                        continue;
                    }
                    if (hwnd.ToInt32() == 728414)
                    {
                        continue;
                    }
                    // 当前窗口 is shared with 处理监控目标, which acts on a record only when its top-level
                    // window is this foreground window.
                    if (当前窗口 != hwnd)
                    {
                        当前窗口 = hwnd;

                    }

                    //处理监控目标
                    for (int i = 0; i < 需要监控的目标.Count; i++)
                    {
                        处理监控目标(需要监控的目标[i]);
                    }
                }
                catch (ThreadAbortException)
                {

                }
                catch (Exception e)
                {
                    公共功能.记录异常(e);
                }

            }

        }

        /// <summary>
        /// 处理监控目标
        /// </summary>
        /// <param name="item"></param>
        static void 处理监控目标(控件的信息 item)
        {
            // Acts on one named record whose top-level window is in the foreground. The
            // total-amount box feeds 记录金额变动; the payment box announces the amount due and waits
            // for the payment screen to go away; the member button and input box type a pending
            // member number.
            if (item.名称 != null)
            {
                if (item.顶级AutomationElement == null) return;
                // The handle is compared as int, after casting 当前窗口 from IntPtr.
                if (item.顶级AutomationElement.Current.NativeWindowHandle != (int)当前窗口)
                    return;

                if (微信支付宝收款语音播报.Properties.Settings.Default.语音播报增加的金额)
                {
                    if (item.名称 == "结算汇总金额框")
                    {
                        // With amount announcements enabled, the total-amount box is handled only
                        // here and any payment-started flag is reset.
                        记录金额变动(桌面自动化.GetText(item.automationElement));
                        发起付款过 = false;
                        return;
                    }
                }



                if (item.名称 == "付款应付金额框")
                {
                    // The extension overload reads the element's text through 桌面自动化 and strips ¥,
                    // ￥ and 元; "¥25.00" becomes "25.00", which parses to 25.00.
                    string text = 获取金额句柄文本(item.automationElement);
                    if (text == null) return;
                    decimal jine;
                    if (!decimal.TryParse(text, out jine))
                        return;

                    if (jine > 0)
                    {
                        // A pending arrival amount is consumed by this payment screen; with none
                        // pending the amount due is spoken, for example "请付款:25.00元".
                        if (到账金额 > 0)
                        {
                            if (微信支付宝收款语音播报.Properties.Settings.Default.自动确认收款)
                                if (jine == 到账金额)
                                {
                                }
                            到账金额 = 0;
                        }
                        else
                            主窗口类.提醒(string.Format("请付款:{0:0.00}元", jine));

                        try
                        {
                            // Blocks this pass for up to 20000 ms in 50 ms steps (400 checks)
                            // until the payment box goes offscreen, so one payment screen is not
                            // announced again on every 100 ms pass; an exception, such as the
                            // element disappearing, also ends the wait.
                            int 睡 = 0;
                            while (true)
                            {
                                睡 += 50;
                                Thread.Sleep(50);

                                if (item.automationElement.Current.IsOffscreen)
                                {
                                    break;
                                }
                                if (睡 >= 20000)
                                {
                                    break;
                                }

                            }

                        }
                        catch (Exception)
                        {


                        }
                    }
                    发起付款过 = true;
                }
                else if (微信支付宝收款语音播报.Properties.Settings.Default.自动填写会员编号 && !string.IsNullOrWhiteSpace(到账会员编号))
                {
                    if (item.名称 == "打开界面输入会员按钮")
                    {
                        object sd = null;
                        // The button is pressed through its InvokePattern when it has one; in that
                        // case the pending number is kept for the input-box branch to type.
                        if (item.automationElement.TryGetCurrentPattern(InvokePattern.Pattern, out sd))
                            ((InvokePattern)sd).Invoke();
                        else
                        {
                            // Without InvokePattern the button is clicked 5 pixels inside its
                            // top-left corner, and the code polls every 50 ms until focus moves
                            // off the element that had it before the click, then types the number.
                            System.Windows.Point kj = item.automationElement.Current.BoundingRectangle.Location;
                            kj.Offset(5, 5);
                            Win32API.点击鼠标并还原位置((int)kj.X, (int)kj.Y);
                            AutomationElement eee = AutomationElement.FocusedElement;
                            do
                            {
                                Thread.Sleep(50);
                            } while (eee == AutomationElement.FocusedElement);
                            // In SendKeys "~" stands for Enter, so the number is typed and
                            // confirmed; the pending number is then cleared so it is entered once.
                            发送文本(到账会员编号 + "~");
                            到账会员编号 = null;
                        }
                    }
                    else if (item.名称 == "会员编号输入框")
                    {
                        if (item.automationElement == null)
                        {

                        }
                        else
                        {
                            // The number is typed only when the box is enabled and does not
                            // already show it; the 100 ms pause gives the focus change time to
                            // take effect before keys are sent.
                            if (item.automationElement.Current.IsEnabled)
                            {
                                string text = 桌面自动化.GetText(item.automationElement);
                                if (text != 到账会员编号)
                                {
                                    Object pp;
                                    item.automationElement.SetFocus();
                                    Thread.Sleep(100);
                                    发送文本(到账会员编号 + "~");
                                    到账会员编号 = null;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 发送文本
        /// </summary>
        /// <param name="文本"></param>
        private static void 发送文本(string 文本)
        {
            // Ctrl+Home then Ctrl+Shift+End selects all existing text so the typed text replaces
            // it. The text goes to SendKeys unescaped, so characters such as + ^ % ~ ( ) { } in it
            // act as key codes.
            System.Windows.Forms.SendKeys.SendWait("^{HOME}");
            System.Windows.Forms.SendKeys.SendWait("^+{END}");
            System.Windows.Forms.SendKeys.SendWait(文本);
        }
        /// <summary>
        /// 等待焦点改变
        /// </summary>
        public static void 等待焦点改变()
        {
            // Registers FocusChanged for focus changes across the desktop; each call adds another
            // registration.
            Automation.AddAutomationFocusChangedEventHandler(new AutomationFocusChangedEventHandler(FocusChanged));
            return;
        }


        /// <summary>
        /// 监控线程
        /// </summary>
        static void 监控()
        {
            // A Win32 variant of the monitoring loop that works from the foreground window's
            // title. A title containing "收银系统" is treated as the register screen: it reads the
            // total, finds handles again when needed, and fills the member box. A title containing
            // "收款" is treated as the payment screen: it announces or confirms the amount once per
            // visit.
            while (true)
            {
                Thread.Sleep(100);
                IntPtr a = Win32API.GetForegroundWindow();
                string title = Win32API.获取窗口标题(a);
                if (string.IsNullOrWhiteSpace(title))
                    continue;

                if (title.Contains("收银系统"))
                {
                    // 记录金额变动 returns false for a blank or unparsable text, including the text of a
                    // zero handle before any search, which triggers a fresh search for the labels
                    // and the member box.
                    if (!记录金额变动(Win32API.获取窗口标题(累计金额标签)))
                    {
                        EnumChildWindows(a, 寻找累计金额句柄, 0);
                        EnumChildWindows(a, 寻找会员编号句柄, 0);
                        累计余额标签 = 寻找金额句柄(a, new string[] { "余额" });
                        累计积分标签 = 寻找金额句柄(a, new string[] { "积分" });
                    }
                    填写会员编号(Win32API.获取窗口文本100(会员号edit));
                    // The foreground window is read again after filling the member box; if it
                    // differs from the one seen on the previous pass, the pending member number is
                    // dropped.
                    a = Win32API.GetForegroundWindow();
                    if (当前窗口 != a)
                    {
                        到账会员编号 = null;
                    }

                    收银窗口 = a;
                    // Leaving the flags false lets the next visit to a payment screen announce its
                    // total again.
                    发起付款过 = false;
                    播报总计付款过 = false;

                }
                else if (title.Contains("收款"))
                {
                    // The total is read on the first pass after switching to this window, and
                    // again on each pass until a positive total has been handled.
                    if (当前窗口 != a || !播报总计付款过)
                    {
                        IntPtr label = 寻找金额句柄(a, new string[] { "总额", "应付金额" });
                        decimal total = 获取金额句柄(label);
                        if (total > 0)
                        {
                            if (到账金额 > 0)
                            {
                                //是否匹配
                                if (微信支付宝收款语音播报.Properties.Settings.Default.自动确认收款)
                                    if (total == 到账金额)
                                    {
                                        // With auto-confirm on, Enter is pressed only when the
                                        // total and the tendered field both equal the pending
                                        // arrival; for a total of 25.00, an arrival of 25.00 and a
                                        // tendered 25.00, the payment is confirmed.
                                        label = 寻找金额句柄(a, new string[] { "现金", "微信", "支付宝" });
                                        decimal 已到账 = 获取金额句柄(label);
                                        if (已到账 == 到账金额)
                                            Win32API.模拟按键(Keys.Enter);
                                    }
                                // The pending arrival is consumed by this payment screen whether
                                // or not it matched.
                                到账金额 = 0;
                            }
                            else
                                主窗口类.提醒(string.Format("请付款:{0:0.00}元", total));

                            播报总计付款过 = true;
                        }
                    }
                    发起付款过 = true;
                }
                // Stored for the next pass's comparison of whether the foreground window changed.
                当前窗口 = a;
            }
        }
        static void 属性改变事件(object sender, AutomationPropertyChangedEventArgs e)
        {
        }

        static void FocusChanged(object sender, AutomationFocusChangedEventArgs e)
        {
            AutomationElement element = sender as AutomationElement;
            try
            {
                if (!(element.Current.ProcessId == 11144))
                {
                    return;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 检测金额控件
        /// </summary>
        /// <param name="窗口"></param>
        /// <returns></returns>
        static AutomationElement 寻找金额控件(AutomationElement 窗口, string[] ss)
        {
            return null;
        }

        /// <summary>
        /// 从窗口句柄中寻找金额静态标记
        /// </summary>
        /// <param name="窗口句柄"></param>
        /// <param name="ss"></param>
        /// <returns></returns>
        static IntPtr 寻找金额句柄(IntPtr 窗口句柄, string[] ss)
        {
            // Searches the window's UI tree for an amount control, using a walker limited to
            // enabled control elements and kept in 导航树, and returns that control's native handle,
            // or zero when no control is returned.
            Condition controlCondition = new PropertyCondition(AutomationElement.IsControlElementProperty, true);
            Condition c = new PropertyCondition(AutomationElement.IsEnabledProperty, true);
            导航树 = new TreeWalker(new AndCondition(controlCondition, c));
            var 窗口 = AutomationElement.FromHandle(窗口句柄);
            var e = 寻找金额控件(窗口, ss);
            if (e != null) return (IntPtr)e.Current.NativeWindowHandle;
            return IntPtr.Zero;
        }


        /// <summary>
        /// 从标题包含要寻找名称的窗口中寻找金额句柄
        /// </summary>
        /// <param name="窗口句柄"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        private static bool 寻找金额句柄(IntPtr 窗口句柄, int lParam)
        {
            // Enumeration callback: for a window whose title contains any of 查找工作变量环境.名称s, it
            // looks among its descendants for the first plain-number text and stores that window
            // in 查找工作变量环境.窗口句柄. 名称s must be set before the callback meets a titled window, because
            // 包含 iterates it.
            string 窗口标题 = Win32API.获取窗口标题(窗口句柄);
            if (!string.IsNullOrWhiteSpace(窗口标题))
            {
                // Cleared per titled window, so a non-zero value afterwards means this window held
                // the match.
                查找工作变量环境.窗口句柄 = IntPtr.Zero;
                if (窗口标题.包含(查找工作变量环境.名称s))
                {
                    EnumChildWindows(窗口句柄, (IntPtr a, int b) =>
                    {
                        窗口标题 = Win32API.获取窗口文本100(a);
                        if (string.IsNullOrWhiteSpace(窗口标题))
                            return true;
                        // Unlike 金额正则表达式 this accepts bare numbers only, so "12.50" matches while
                        // "¥12.50" and "12.50元" do not.
                        if (Regex.IsMatch(窗口标题, "^([1-9]\\d{0,9}|0)(\\.\\d{1,2})?$"))
                        {
                            查找工作变量环境.窗口句柄 = a;
                            return false;
                        }
                        return true;
                    }, 0);
                    if (查找工作变量环境.窗口句柄 != IntPtr.Zero)
                        return false;
                }
            }
            // The nested enumeration's result is ignored and true is returned, so the outer
            // enumeration continues.
            int outin = EnumChildWindows(窗口句柄, 寻找累计金额句柄, 0);
            return true;
        }

        /// <summary>
        /// 记录金额变动
        /// </summary>
        /// <param name="文本"></param>
        private static bool 记录金额变动(string 文本)
        {
            // Compares the text with the previous call's; an unchanged text returns true at once,
            // even if that text did not parse the first time.
            if (文本记录 == 文本)
                return true;
            文本记录 = 文本;
            if (string.IsNullOrWhiteSpace(文本))
                return false;
            // Trimmed and stripped of ¥, ￥ and 元 before parsing, so "¥45.50" is read as 45.50.
            文本 = 文本.Trim();
            decimal d;
            if (decimal.TryParse(文本.Replace("￥", "").Replace("¥", "").Replace("元", ""), out d))
            {
                // A changed total announces the difference when enabled: from 30 to 45.5 says
                // "15.50元", from 30 to 20 says "减10.00元", and a drop to 0 says "清空". The new total
                // is then stored and any pending arrival amount is cleared.
                if (d != 累计金额)
                {
                    if (微信支付宝收款语音播报.Properties.Settings.Default.语音播报增加的金额)
                    {
                        decimal 增加 = d - 累计金额;
                        if (增加 > 0)
                        {
                            主窗口类.提醒(string.Format("{0:0.00}元", 增加));
                        }
                        else if (增加 < 0)
                        {
                            if (d == 0)
                                主窗口类.a语音.添加("清空");
                            else
                                主窗口类.提醒(string.Format("减{0:0.00}元", -增加));
                        }
                    }
                    if (微信支付宝收款语音播报.Properties.Settings.Default.无操作一段时间后汇报累计金额)
                        最后操作时间 = DateTime.Now;
                    累计金额 = d;
                    到账金额 = 0;
                }
                else
                {
                    // An unchanged total with a pending arrival and no pending member number: when
                    // they are equal, a key message is sent to the foreground window. 累计金额 is then
                    // set to 0, so the next reading counts as a rise from zero and is announced in
                    // full.
                    if (微信支付宝收款语音播报.Properties.Settings.Default.自动打开收款)
                        if (到账金额 > 0 && 到账会员编号 == null)
                        {
                            if (到账金额 == 累计金额)
                                Win32API.模拟按键消息(当前窗口, 32);

                            累计金额 = 0;
                        }
                    // Idle report: the first unchanged reading more than 3.5 s after the last
                    // change clears the timestamp and speaks the running total, if it is above
                    // zero and under 20 s have passed. For a change at t and a reading at t+4 s
                    // the total is spoken; if the reading first comes after 25 s, the timestamp is
                    // cleared silently.
                    if (最后操作时间 != default(DateTime))
                    {
                        double j = (DateTime.Now - 最后操作时间).TotalSeconds;
                        if (j > 3.5)
                        {
                            最后操作时间 = new DateTime();
                            if (j < 20 & 累计金额 > 0)
                            {
                                主窗口类.提醒(string.Format("当前累计金额{0:0.00}元", 累计金额));
                            }
                        }
                    }
                }
                return true;
            }
            else
            {
                // A text that is not an amount is spoken as it stands and reported as a failed
                // read.
                主窗口类.提醒(文本);
                return false;
            }
        }

        /// <summary>
        /// 当前窗口句柄
        /// </summary>
        static IntPtr 当前窗口;
        /// <summary>
        /// Set by 监控 to the last window recognised as the register screen.
        /// </summary>
        static IntPtr 收银窗口;
        /// <summary>
        /// default(DateTime) means no idle report is pending; set only when the idle-report setting
        /// is on.
        /// </summary>
        static DateTime 最后操作时间;
        /// <summary>
        /// Last text passed to 记录金额变动, used to skip work on unchanged readings.
        /// </summary>
        static string 文本记录;

        /// <summary>
        /// 枚举进程
        /// </summary>
        public static void 枚举进程()
        {
            var ps = Process.GetProcesses();
            List<Process> 进程 = new List<Process>(ps.Length);
            foreach (Process item in ps)
            {
                进程.Add(item);
            }
        }
        /// <summary>
        /// 累计金额
        /// </summary>
        static decimal 累计金额;

        /// <summary>
        /// 播报了总计付款
        /// </summary>
        static bool 播报总计付款过;

        /// <summary>
        /// 发起付款了未到达发送过
        /// </summary>
        public static bool 发起付款过;
        /// <summary>
        /// Forwards the customer to member handling with an empty source; 类型 and 金额 are not used
        /// here.
        /// </summary>
        public static void 扫码处理(顾客 顾客, string 类型, decimal 金额)
        {
            会员号处理(顾客, "");
        }
        /// <summary>
        /// 备注显示弹窗
        /// </summary>
        static 弹窗.填写会员号 填写会员号弹窗;


        /// <summary>
        /// 播报了会员积分
        /// </summary>
        static bool 播报了会员积分 = false;
        /// <summary>
        /// Handles a customer's member number. Without one it shows a notice if clipboard copying
        /// is on. With one it optionally copies the number plus CRLF on the main window's thread,
        /// which the Clipboard needs. It then stores the number in 到账会员编号 for the monitoring code,
        /// unless automatic cashiering is off or an arrival amount is still pending.
        /// </summary>
        public static void 会员号处理(顾客 顾客)
        {
            if (string.IsNullOrWhiteSpace(顾客.会员编号))
            {
                if (微信支付宝收款语音播报.Properties.Settings.Default.自动复制会员编号到粘贴板)
                    主窗口类.提示("未设置会员号");
            }
            else
            {
                if (微信支付宝收款语音播报.Properties.Settings.Default.自动复制会员编号到粘贴板)
                {
                    主窗口类.Def.执行(() => Clipboard.SetText(顾客.会员编号 + "\r\n"));

                    主窗口类.提示("\"" + 顾客.昵称或备注 + "\"会员号:" + 顾客.会员编号);

                    主窗口类.提醒("已复制顾客会员号");
                }
                if (!微信支付宝收款语音播报.Properties.Settings.Default.启用自动收银操作)
                    return;
                // While an arrival amount is pending, the member number is not queued for typing.
                if (到账金额 > 0)//禁用自动操作
                    return;
                到账会员编号 = 顾客.会员编号;
            }
        }


        /// <summary>
        /// 会员号信息
        /// </summary>
        class 会员号信息
        {
            顾客 顾客;
            string 来自;
        }
        /// <summary>
        /// Without a member number, and with the pop-up setting on, the input dialog is shown at
        /// most one at a time on the main window's thread. After it closes, the one-argument
        /// overload runs on the same 顾客 and handles whatever number it now holds. The number "无"
        /// marks a customer with no number, and processing stops.
        /// </summary>
        public static void 会员号处理(顾客 顾客, string 来自)
        {
            if (string.IsNullOrWhiteSpace(顾客.会员编号))
            {
                if (微信支付宝收款语音播报.Properties.Settings.Default.自动跳出会员号输入框)
                {
                    if (填写会员号弹窗 == null)
                    {
                        主窗口类.提醒("请输入会员号");
                        ((Control)主窗口类.Def).BeginInvoke(new Action(() =>
                        {
                            填写会员号弹窗 = new 填写会员号(顾客, 来自);
                            填写会员号弹窗.ShowDialog();
                            填写会员号弹窗 = null;
                            会员号处理(顾客);
                        }));
                    }
                }
            }
            else
            {
                if (顾客.会员编号 == "无") return;
                会员号处理(顾客);
            }
        }

        /// <summary>
        /// Win32 path for the member box: writes the pending number into 会员号edit when the box shows
        /// something else, then sends a key message to it. A failed write reports the problem and
        /// drops the number so it is not retried every pass.
        /// </summary>
        static void 填写会员编号(string 窗口文本)
        {
            if (!微信支付宝收款语音播报.Properties.Settings.Default.自动填写会员编号)
                return;

            if (!string.IsNullOrWhiteSpace(到账会员编号))
            {
                if (窗口文本 != 到账会员编号)
                {
                    if (Win32API.设置窗口文本(会员号edit, 到账会员编号) == 0)
                    {
                        int eerr = Win32API.GetLastError();
                        主窗口类.提示("自动填写会员编号:" + 到账会员编号 + "失败!");
                        主窗口类.提示("请用管理员身份重新打开收钱快报软件");
                        到账会员编号 = null;
                    }
                    else
                    {
                        Win32API.模拟按键消息(会员号edit, 13);
                        播报了会员积分 = false;
                    }
                }
                // After a successful write, the points label is read; a value other than blank or
                // "0" is announced and the pending number is cleared, ending further attempts for
                // this customer.
                if (!播报了会员积分)
                {
                    string text = 获取金额句柄文本(累计积分标签);
                    if (text != null && text != "0")
                    {
                        主窗口类.提示($"会员积分:{text}元");
                        到账会员编号 = null;
                    }

                }
            }
        }
        /// <summary>
        /// 到账信息处理
        /// </summary>
        /// <param name="顾客"></param>
        /// <param name="类型"></param>
        /// <param name="金额"></param>
        public static void 到账处理(顾客 顾客, string 类型, decimal 金额)
        {
            // Entry point for a payment arrival: it optionally fires the configured key trigger
            // and passes the customer to member handling. It then records the amount and its type
            // as the pending arrival, but only when automatic cashiering is on and no earlier
            // arrival is still pending. An arrival of 25 with nothing pending stores 25; a second
            // arrival of 10 before that is consumed is ignored.
            if (微信支付宝收款语音播报.Properties.Settings.Default.到账触发按键)
                到账触发按键功能.到账(类型, (float)金额);

            if (顾客 != null)
                会员号处理(顾客, 类型);

            if (!微信支付宝收款语音播报.Properties.Settings.Default.启用自动收银操作)
                return;
            if (到账金额 > 0)//禁用自动操作
                return;
            if (金额 > 0 && 到账金额 <= 0)
            {
                到账类型 = 类型;
                到账金额 = 金额;
            }

        }
        /// <summary>
        /// 到账类型
        /// </summary>
        static string 到账类型;
        /// <summary>
        /// 到账会员编号
        /// </summary>
        static string 到账会员编号;
        /// <summary>
        /// 到账金额
        /// </summary>
        static decimal 到账金额;

        /// <summary>
        /// 会员号edit
        /// </summary>
        static IntPtr 会员号edit;
        /// <summary>
        /// Recursive enumeration callback that finds the member-number box: a window whose class
        /// name contains "edit" in any case and which has a descendant with text containing "会员号".
        /// It stores the handle and stops that level. Otherwise it searches the window's children
        /// with itself and returns true so the enumeration that called it continues.
        /// </summary>
        public static bool 寻找会员编号句柄(IntPtr 窗口句柄, int lParam)
        {
            string 类名 = Win32API.获取窗口类名(窗口句柄);
            if (类名 == null)
                return true;

            if (类名.ToLower().Contains("edit"))
            {
                bool 找到了 = false;
                EnumChildWindows(窗口句柄, (IntPtr a, int b) =>
                {
                    string e = Win32API.获取窗口文本100(a);
                    if (!string.IsNullOrWhiteSpace(e))
                    {
                        if (e.Contains("会员号"))
                        {
                            找到了 = true;
                            return false;
                        }
                    }
                    return true;
                }, 0);
                if (找到了)
                {
                    会员号edit = 窗口句柄;
                    return false;
                }
            }

            int outin = EnumChildWindows(窗口句柄, 寻找会员编号句柄, 0);
            return true;
        }
        /// <summary>
        /// 实际金额edit
        /// </summary>
        static IntPtr 实际金额edit;
        /// <summary>
        /// 找零金额edit
        /// </summary>
        static IntPtr 找零金额edit;

        /// <summary>
        /// Handles found by the searches and read on later passes of 监控; each stays zero until a
        /// search sets it.
        /// </summary>
        static IntPtr 累计金额标签;
        static IntPtr 累计余额标签;
        static IntPtr 累计积分标签;

        /// <summary>
        /// 寻找累计金额句柄
        /// </summary>
        /// <param name="窗口句柄"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        public static bool 寻找累计金额句柄(IntPtr 窗口句柄, int lParam)
        {
            //在"收款"验证界面之下的句柄有效
            string title = Win32API.获取窗口标题(窗口句柄);
            if (!string.IsNullOrWhiteSpace(title))
            {
                if (title.StartsWith("收款")||title.StartsWith("收 款"))
                {
                    EnumChildWindows(窗口句柄, (IntPtr a, int b) =>
                    {
                        string 类名 = Win32API.获取窗口类名(a);
                        if (类名 == null)
                            return true;
                        title = Win32API.获取窗口文本100(a);
                        if (string.IsNullOrWhiteSpace(title))
                            return true;
                        title = title.Replace("￥", "").Replace("¥", "").Replace("元", "");
                        double d;
                        if (double.TryParse(title, out d))
                        {
                            累计金额标签 = a;
                            return false;
                        }
                        return true;
                    }, 0);

                    记录金额变动(title);
                }
            }
            //存在当前界面
            int outin = EnumChildWindows(窗口句柄, 寻找累计金额句柄, 0);
            return true;
        }

        /// <summary>
        /// 获取金额句柄文本
        /// </summary>
        /// <param name="窗口句柄"></param>
        /// <returns></returns>
        public static string 获取金额句柄文本(IntPtr 窗口句柄)
        {
            // Returns null for a blank text, otherwise the text with ¥, ￥ and 元 removed but not
            // trimmed; "¥12.00元" gives "12.00". decimal.TryParse accepts the surrounding spaces
            // that remain.
            string text = Win32API.获取窗口文本100(窗口句柄);
            if (string.IsNullOrWhiteSpace(text))
                return null;
            return text.Replace("￥", "").Replace("¥", "").Replace("元", "");
        }

        /// <summary>
        /// 获取金额句柄文本
        /// </summary>
        /// <param name="窗口句柄"></param>
        /// <returns></returns>
        public static string 获取金额句柄文本(this AutomationElement 窗口句柄)
        {
            // Same stripping as the handle overload, but reads the text of a UI Automation element
            // through 桌面自动化.GetText.
            string text = 桌面自动化.GetText(窗口句柄);
            if (string.IsNullOrWhiteSpace(text))
                return null;
            return text.Replace("￥", "").Replace("¥", "").Replace("元", "");
        }

        /// <summary>
        /// 获取 金额 句柄  
        /// </summary>
        /// <param name="窗口句柄"></param>
        /// <returns></returns>
        public static decimal 获取金额句柄(IntPtr 窗口句柄)
        {
            // TryParse sets the out value to 0 on failure, so a blank, missing or unparsable text
            // yields 0, and callers test for a value above zero.
            string text = 获取金额句柄文本(窗口句柄);
            decimal jine;
            if (decimal.TryParse(text, out jine))
            {
            }
            return jine;
        }

        /// <summary>
        /// 播报金额句柄
        /// </summary>
        /// <param name="类型"></param>
        /// <param name="窗口句柄"></param>
        /// <param name="排除"></param>
        public static bool 播报金额句柄(string 类型, IntPtr 窗口句柄, string 排除 = null)
        {
            // Returns false without speaking when the text equals 排除; with the default null this
            // also rejects a blank control, whose text comes back as null. Otherwise it parses the
            // text, optionally speaks it as "类型:12.50元", and returns true.
            string text = 获取金额句柄文本(窗口句柄);
            if (text == 排除)
                return false;

            double jine;
            if (double.TryParse(text, out jine))
            {
                if (微信支付宝收款语音播报.Properties.Settings.Default.语音播报付款金额)
                    主窗口类.提醒(string.Format("{0}:{1:0.00}元", 类型, jine));
                return true;
            }
            return false;
        }
        /// <summary>
        /// 包含
        /// </summary>
        /// <param name="s"></param>
        /// <param name="ss"></param>
        /// <returns></returns>
        public static bool 包含(this string s, IList<string> ss)
        {
            // True when s contains any entry of ss; an empty list gives false, and a null s throws
            // when Contains is called on it.
            foreach (string item in ss)
            {
                if (s.Contains(item))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 子窗口处理
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        public static bool ChildWindowProcess(int hwnd, int lParam)
        {
            // Reads up to 200 characters of the window's title and always continues the
            // enumeration.
            StringBuilder sb = new StringBuilder(200);
            int 长度 = GetWindowText(hwnd, sb, 200);
            return true;
        }

        /// <summary>
        /// 取银豹收银系统路径,找不到返回null
        /// </summary>
        /// <returns></returns>
        public static string 取银豹收银系统路径可失败()
        {
            // Tries a desktop shortcut first, then an installed-software path; File.Exists returns
            // false for a null path, so either lookup may fail without an exception.
            string 路径 = 功能函数.取桌面快捷方式路径("银豹收银系统");
            if (File.Exists(路径))
                return 路径;
            路径 = 功能函数.取软件路径("PosPalTouch", "PosTouch.exe");
            if (File.Exists(路径))
                return 路径;
            return null;
        }

        /// <summary>
        /// 打开收银系统,已运行就激活窗口
        /// </summary>
        internal static void 打开()
        {
            // When a process with that name is running, its first instance's main window is
            // activated; otherwise the program is started from the found path, if one was found.
            Process[] 进程 = Process.GetProcessesByName("PosTouch");
            if (进程.Length != 0)
            {
                Win32API.激活窗口(进程[0].MainWindowHandle);
            }
            else
            {
                string 路径 = 取银豹收银系统路径可失败();
                if (string.IsNullOrEmpty(路径))
                    return;
                Process.Start(路径);
            }
        }

        /// <summary>
        /// 分析所选控件所在的窗口
        /// </summary>
        internal static void 分析窗口()
        {
            // Opens a tree view of the top-level window that owns the control in the selected row,
            // provided the table holds at least one record and that window can be found.
            if (控件信息表 != null && 控件信息表.items != null && 控件信息表.items.Count >= 1)
            {
                控件的信息 信息 = 主窗口类.Def.列表容器1.选择项.Tag as 控件的信息;
                if (信息.顶级AutomationElement != null)
                    new tree窗口(new 界面元素(信息.顶级AutomationElement)).ShowDialog();
            }
        }

        /// <summary>
        /// Static fields that let enumeration callbacks share inputs and results, since the
        /// CallBack signature has only an int parameter to pass data in.
        /// </summary>
        private static class 查找工作变量环境
        {

            /// <summary>
            /// 要寻找的名称
            /// </summary>
            public static string[] 名称s;
            /// <summary>
            /// 找到的窗口句柄
            /// </summary>
            public static IntPtr 窗口句柄;
            /// <summary>
            /// 类名
            /// </summary>
            internal static string 类名;
        }


        #region 访问信息
        /// <summary>
        /// 元素状态集，缓存用户的选择
        /// </summary>
        enum 状态
        {
            开始,
            等等付款
        }

        #endregion

        /// <summary>
        /// 缓存类
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public class 缓存类<T> : 功能函数.字典<int, T> where T : 数据库.SQLiteHelper.存储类型, new()
        {
            /// <summary>
            /// Looks up entry i through base.创建, passing a factory that loads the record with 编号 i
            /// from storage.
            /// </summary>
            public new T this[int i] { get => base.创建(i, () => 数据库.默认.查找<T>("编号='" + i + "'")); }
        }

        /// <summary>
        /// 字符串 词典工作环境
        /// </summary>
        public class 字符串词典工作环境
        {

            /// <summary>
            /// One stored row that maps a string to a numeric key.
            /// </summary>
            public class 字符串编号
            {
                /// <summary>
                /// The key is generated by the database on insert.
                /// </summary>
                [SQLite.PrimaryKey]
                [SQLite.AutoIncrement]
                public int 编号 { get; set; }
                public string 字符串 { get; set; }
            }
            /// <summary>
            /// Strings already looked up or inserted during this instance's lifetime.
            /// </summary>
            List<字符串编号> 缓存 = new List<字符串编号>();

            /// <summary>
            /// Returns the number for a string: first from the cache, then from storage, otherwise
            /// by inserting a new row. Single quotes are doubled for the SQL literal, so a'b is
            /// queried as 'a''b', and null is queried as an empty string. The result relies on
            /// Insert writing the generated key back into 编号.
            /// </summary>
            public int 编号(string 字符串)
            {
                var 编号 = 缓存.Find(a => a.字符串 == 字符串);
                if (编号 == null)
                {
                    编号 = 数据库.默认.查找<字符串编号>("字符串=='" + (字符串 ?? "").Replace("'", "''") + "'");
                    if (编号 == null)
                    {
                        编号 = new 字符串编号 { 字符串 = 字符串 };
                        数据库.默认.Insert(编号);
                    }
                    缓存.Add(编号);
                }
                return 编号.编号;
            }

            /// <summary>
            /// Reverse lookup from number to string: the cache first, then storage, and null when
            /// neither has it; rows read from storage here are not added to the cache.
            /// </summary>
            string this[int i]
            {
                get
                {
                    var 编号 = 缓存.Find(a => a.编号 == i);
                    if (编号 == null)
                    {
                        编号 = 数据库.默认.查找<字符串编号>($"编号=='{i}'");
                        if (编号 == null)
                            return null;
                    }
                    return 编号.字符串;
                }
            }
        }


        /// <summary>
        /// 集合信息
        /// </summary>
        public class 集合信息
        {
            /// <summary>
            /// Primary key without auto-increment, so whoever creates a row must supply 编号.
            /// </summary>
            [SQLite.PrimaryKey]
            [SQLite.NotNull]
            public int 编号 { get; set; }
            public int 集合 { get; set; }
            public int 内容 { get; set; }
        }

        private class tree窗口 : 收钱快报窗口类
        {
            /// <summary>
            /// Builds the whole element tree once at construction, then fills and expands a docked
            /// TreeView.
            /// </summary>
            public tree窗口(界面元素 界面元素)
            {
                treeView = new TreeView();
                NewMethod(界面元素, treeView.Nodes);
                treeView.BeforeSelect += TreeView_BeforeExpand;
                treeView.Dock = DockStyle.Fill;
                this.Controls.Add(treeView);
                treeView.ExpandAll();
            }
            private void TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
            {
                var ele = e.Node.Tag as 界面元素;
                TreeNodeCollection nodes = e.Node.Nodes;
            }





            /// <summary>
            /// Recursively adds one node per child element, labelled with its Name or, when that is
            /// empty, its localized control type. It only fills an empty collection, so calling it
            /// again on filled nodes adds nothing; the whole subtree is walked eagerly.
            /// </summary>
            static void NewMethod(界面元素 界面元素, TreeNodeCollection Nodes)
            {

                if (Nodes.Count == 0)
                {
                    foreach (界面元素 item in 界面元素.子s)
                    {
                        string s = item.Current.Name;
                        if (s == "")
                            s = item.Current.LocalizedControlType;

                        TreeNode tn = Nodes.Add(s);
                        NewMethod(item, tn.Nodes);
                    }
                }
            }

            private TreeView treeView;
        }
    }
}
