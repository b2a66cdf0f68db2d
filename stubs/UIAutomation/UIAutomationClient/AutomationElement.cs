// 替身：代替 Windows UI 自动化（UIAutomationClient.dll）的 AutomationElement。这里的桌面上没有可自动化的东西：
// 根元素（桌面）没有子元素；FromHandle 给出代表那个窗口句柄的元素，它也没有子元素；FindFirst 找不到（null），
// FindAll 是空集合；焦点元素就是根元素；元素不支持任何控件模式（GetCurrentPattern 像真的一样抛
// InvalidOperationException，TryGetCurrentPattern 返回 false）。Current 的属性都是空值或缺省值。
namespace System.Windows.Automation
{
    public sealed class AutomationElement
    {
        // 属性标识：编号是 Windows 公开的 UIA 属性常量
        public static readonly AutomationProperty ProcessIdProperty = 属性(30002, "ProcessId");
        public static readonly AutomationProperty ControlTypeProperty = 属性(30003, "ControlType");
        public static readonly AutomationProperty NameProperty = 属性(30005, "Name");
        public static readonly AutomationProperty IsKeyboardFocusableProperty = 属性(30009, "IsKeyboardFocusable");
        public static readonly AutomationProperty IsEnabledProperty = 属性(30010, "IsEnabled");
        public static readonly AutomationProperty AutomationIdProperty = 属性(30011, "AutomationId");
        public static readonly AutomationProperty ClassNameProperty = 属性(30012, "ClassName");
        public static readonly AutomationProperty IsControlElementProperty = 属性(30017, "IsControlElement");
        public static readonly AutomationProperty IsOffscreenProperty = 属性(30022, "IsOffscreen");

        static AutomationProperty 属性(int 编号, string 名称)
        {
            return new AutomationProperty(编号, "AutomationElementIdentifiers." + 名称 + "Property");
        }

        /// <summary>桌面（根元素），只有一个</summary>
        static readonly AutomationElement 桌面 = new AutomationElement(true, IntPtr.Zero);

        /// <summary>是不是桌面根元素</summary>
        readonly bool 是根;
        /// <summary>元素代表的窗口句柄（根元素是 0）</summary>
        readonly IntPtr 句柄;

        AutomationElement(bool 是根, IntPtr 句柄)
        {
            this.是根 = 是根;
            this.句柄 = 句柄;
        }

        /// <summary>是桌面根元素时为 null，否则是它的父元素（窗口句柄元素的父元素是桌面）</summary>
        internal AutomationElement 父元素 => 是根 ? null : 桌面;

        /// <summary>桌面根元素：没有子元素</summary>
        public static AutomationElement RootElement => 桌面;

        /// <summary>有键盘焦点的元素：桌面上没有别的东西，就是根元素</summary>
        public static AutomationElement FocusedElement => 桌面;

        /// <summary>代表窗口句柄 hwnd 的元素（没有子元素）。句柄为 0 时不代表任何窗口，抛 ArgumentException</summary>
        public static AutomationElement FromHandle(IntPtr hwnd)
        {
            if (hwnd == IntPtr.Zero)
                throw new ArgumentException("窗口句柄不能为 0", nameof(hwnd));
            return new AutomationElement(false, hwnd);
        }

        /// <summary>屏幕上某一点的元素：桌面上什么都没有，哪一点都是根元素</summary>
        public static AutomationElement FromPoint(Point pt) => 桌面;

        /// <summary>元素的当前属性（空值或缺省值）</summary>
        public AutomationElementInformation Current => new AutomationElementInformation(this);

        /// <summary>按条件在范围里找第一个元素：没有可找的东西，返回 null</summary>
        public AutomationElement FindFirst(TreeScope scope, Condition condition)
        {
            if (condition == null)
                throw new ArgumentNullException(nameof(condition));
            return null;
        }

        /// <summary>按条件在范围里找所有元素：没有可找的东西，返回空集合</summary>
        public AutomationElementCollection FindAll(TreeScope scope, Condition condition)
        {
            if (condition == null)
                throw new ArgumentNullException(nameof(condition));
            return new AutomationElementCollection(new AutomationElement[0]);
        }

        /// <summary>取控件模式：元素不支持任何模式，像真的遇到不支持的模式一样抛 InvalidOperationException</summary>
        public object GetCurrentPattern(AutomationPattern pattern)
        {
            if (pattern == null)
                throw new ArgumentNullException(nameof(pattern));
            throw new InvalidOperationException("元素不支持该模式：" + pattern);
        }

        /// <summary>试取控件模式：元素不支持任何模式，返回 false</summary>
        public bool TryGetCurrentPattern(AutomationPattern pattern, out object patternObject)
        {
            patternObject = null;
            return false;
        }

        /// <summary>设置键盘焦点：元素不能获得焦点（IsKeyboardFocusable 为 false），抛 InvalidOperationException</summary>
        public void SetFocus()
        {
            throw new InvalidOperationException("元素不能获得键盘焦点");
        }

        // 两个元素代表同一个东西（都是桌面，或同一个窗口句柄）时相等
        public static bool operator ==(AutomationElement left, AutomationElement right)
        {
            if ((object)left == null)
                return (object)right == null;
            return left.Equals(right);
        }

        public static bool operator !=(AutomationElement left, AutomationElement right) => !(left == right);

        public override bool Equals(object obj)
        {
            var 另一个 = obj as AutomationElement;
            return (object)另一个 != null && 另一个.是根 == 是根 && 另一个.句柄 == 句柄;
        }

        public override int GetHashCode() => 是根 ? -1 : 句柄.GetHashCode();

        /// <summary>元素的属性值；替身的元素没有名称、类名、自动化 Id，也不在哪个进程里，矩形是空的</summary>
        public struct AutomationElementInformation
        {
            readonly AutomationElement 元素;

            internal AutomationElementInformation(AutomationElement 元素)
            {
                this.元素 = 元素;
            }

            bool 是根 => 元素 == null || 元素.是根;

            /// <summary>名称：空字符串</summary>
            public string Name => "";
            /// <summary>自动化 Id：空字符串</summary>
            public string AutomationId => "";
            /// <summary>窗口类名：空字符串</summary>
            public string ClassName => "";
            /// <summary>控件类型：根元素是窗格，窗口句柄元素是窗口</summary>
            public ControlType ControlType => 是根 ? ControlType.Pane : ControlType.Window;
            /// <summary>本地化的控件类型名称（“窗格”“窗口”）</summary>
            public string LocalizedControlType => ControlType.本地化名称;
            /// <summary>进程号：0（替身不去查句柄属于哪个进程）</summary>
            public int ProcessId => 0;
            /// <summary>窗口句柄：窗口句柄元素是它的句柄（取低 32 位，窗口句柄只用到这些），根元素是 0</summary>
            public int NativeWindowHandle => 是根 ? 0 : unchecked((int)元素.句柄.ToInt64());
            /// <summary>屏幕上的矩形：原点处的零大小矩形（不用 Rect.Empty，它的无穷大值转成 int 没有意义）</summary>
            public Rect BoundingRectangle => new Rect();
            /// <summary>标签元素：没有</summary>
            public AutomationElement LabeledBy => null;
            public bool IsEnabled => false;
            public bool IsOffscreen => false;
            public bool IsKeyboardFocusable => false;
            public bool IsControlElement => false;
            public bool IsContentElement => false;
        }
    }
}
