using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// 所有窗口的基类：在窗口自己的线程上执行、模态切换子窗口、标题与提示、窗口位置
/// </summary>
public class 基础窗口类 : Form
{
    #region Win32
    [DllImport("user32.dll")]
    public static extern IntPtr GetWindowDC(IntPtr hWnd);
    [DllImport("user32.dll")]
    public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

    [StructLayout(LayoutKind.Sequential)]
    struct RECT { public int Left, Top, Right, Bottom; }
    [DllImport("user32.dll")]
    static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);
    [DllImport("user32.dll")]
    static extern bool IsWindowVisible(IntPtr hWnd);
    [DllImport("user32.dll")]
    static extern bool IsIconic(IntPtr hWnd);
    [DllImport("user32.dll")]
    static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);
    const uint GW_HWNDPREV = 3;
    const uint GW_OWNER = 4;
    #endregion

    /// <summary>
    /// 窗口的提示框，子类的设计器可以换成自己的
    /// </summary>
    public ToolTip toolTip = new ToolTip();

    /// <summary>
    /// 正在用 切换窗口 模态显示子窗口
    /// </summary>
    protected bool isDialog;
    /// <summary>
    /// 切换窗口 正在显示的子窗口
    /// </summary>
    protected Form 当前窗口;

    #region 标题与提示
    // 真正的标题
    string _标题;
    // Text 最近一次改动前的标题
    string 改前标题;
    // Text 最近一次改动后读过 标题
    bool 标题读过;
    // Text 正显示提示
    bool 提示中;

    /// <summary>
    /// 窗口真正的标题。Text 临时显示提示时它不变，提示结束后用它恢复 Text
    /// </summary>
    public string 标题
    {
        get
        {
            标题读过 = true;
            return _标题 ?? Text;
        }
        set
        {
            提示中 = false;
            _标题 = value;
            Text = value;
        }
    }

    protected override void OnTextChanged(EventArgs e)
    {
        // 没在显示提示：Text 的改动就是新标题
        if (!提示中)
        {
            改前标题 = _标题 ?? "";
            _标题 = Text;
            标题读过 = false;
        }
        // 显示提示中又改回了标题：提示结束
        else if (Text == _标题)
            提示中 = false;
        base.OnTextChanged(e);
    }

    /// <summary>
    /// 标题栏正在显示提示（调用前已把 Text 设成提示）。
    /// 提示和标题不同时记住真正的标题，之后 Text = 标题 即可恢复
    /// </summary>
    public virtual void 设置提示(string 提示)
    {
        // Text 刚被改成提示、之后没读过标题：这次改动不是新标题，把标题改回去
        if (!提示中 && !标题读过 && 提示 == Text && 提示 == _标题 && 提示 != 改前标题)
        {
            _标题 = 改前标题;
            提示中 = true;
        }
    }
    #endregion

    #region 在窗口线程执行
    /// <summary>
    /// 在窗口自己的线程上执行并等它完成；已在该线程或窗口句柄还没创建时直接执行
    /// </summary>
    public void 执行(Action a)
    {
        if (IsDisposed) return;
        if (IsHandleCreated && InvokeRequired)
            Invoke(a);
        else
            a();
    }

    /// <summary>
    /// 投递到窗口自己的线程上稍后执行，不等待；窗口句柄还没创建时直接执行
    /// </summary>
    public void 开始执行(Action a)
    {
        if (IsDisposed) return;
        if (IsHandleCreated)
            BeginInvoke(a);
        else
            a();
    }
    #endregion

    #region 切换窗口
    /// <summary>
    /// 在本窗口上模态显示另一个窗口，返回它的对话结果。显示期间 isDialog 为真，当前窗口 为它
    /// </summary>
    public DialogResult 切换窗口(Form f)
    {
        if (f == null || f.IsDisposed) return DialogResult.None;
        if (IsHandleCreated && InvokeRequired)
            return (DialogResult)Invoke(new Func<DialogResult>(() => 切换窗口(f)));
        // 已经显示着的窗口不能再模态显示，激活它就行
        if (f.Visible)
        {
            f.Activate();
            return DialogResult.None;
        }
        bool 原isDialog = isDialog;
        Form 原窗口 = 当前窗口;
        isDialog = true;
        当前窗口 = f;
        try
        {
            // 本窗口看不见时不能做所有者
            if (Visible && !IsDisposed)
                return f.ShowDialog(this);
            return f.ShowDialog();
        }
        finally
        {
            isDialog = 原isDialog;
            当前窗口 = 原窗口;
        }
    }

    /// <summary>
    /// 新建一个 T 窗口模态显示，关闭后释放它
    /// </summary>
    public DialogResult 切换窗口<T>() where T : Form, new()
    {
        if (IsHandleCreated && InvokeRequired)
            return (DialogResult)Invoke(new Func<DialogResult>(切换窗口<T>));
        using (var f = new T())
            return 切换窗口(f);
    }
    #endregion

    #region 窗口状态与位置
    /// <summary>
    /// 窗口是否被别的顶层窗口挡住（不算它自己拥有的窗口）
    /// </summary>
    public static bool IsOverlapped(Form f)
    {
        if (f == null || f.IsDisposed || !f.IsHandleCreated) return false;
        Rectangle 范围 = f.Bounds;
        try
        {
            // 沿 Z 序往上找盖在它上面的可见窗口
            for (IntPtr h = GetWindow(f.Handle, GW_HWNDPREV); h != IntPtr.Zero; h = GetWindow(h, GW_HWNDPREV))
            {
                if (!IsWindowVisible(h) || IsIconic(h)) continue;
                if (GetWindow(h, GW_OWNER) == f.Handle) continue;
                if (!GetWindowRect(h, out RECT r)) continue;
                var 窗口范围 = Rectangle.FromLTRB(r.Left, r.Top, r.Right, r.Bottom);
                if (窗口范围.Width > 0 && 窗口范围.Height > 0 && 窗口范围.IntersectsWith(范围))
                    return true;
            }
            return false;
        }
        catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
        {
            // 没有 user32（Mono）：只看本程序的窗口，置顶的窗口总在不置顶的上面
            try
            {
                foreach (Form 窗口 in Application.OpenForms)
                {
                    if (窗口 == f || 窗口.Owner == f || !窗口.Visible) continue;
                    if (窗口.WindowState == FormWindowState.Minimized) continue;
                    if (窗口.TopMost && !f.TopMost && 窗口.Bounds.IntersectsWith(范围))
                        return true;
                }
            }
            catch (InvalidOperationException)
            {
            }
            return false;
        }
    }

    /// <summary>
    /// 等待指定毫秒，期间处理窗口消息
    /// </summary>
    public static void 延时(int 毫秒) => 收钱快报.功能函数.延时(毫秒);

    /// <summary>
    /// 显示、还原并激活窗口，放到最前面
    /// </summary>
    public void 激活窗口()
    {
        if (IsDisposed) return;
        if (!Visible) Show();
        if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
        Activate();
        BringToFront();
    }

    /// <summary>
    /// 把窗口放到 p，超出屏幕工作区的部分移回来
    /// </summary>
    public void 设置窗口位置(Point p)
    {
        StartPosition = FormStartPosition.Manual;
        Rectangle 工作区 = Screen.GetWorkingArea(p);
        int x = Math.Max(工作区.Left, Math.Min(p.X, 工作区.Right - Width));
        int y = Math.Max(工作区.Top, Math.Min(p.Y, 工作区.Bottom - Height));
        Location = new Point(x, y);
    }
    #endregion

    /// <summary>
    /// 圆角矩形路径，radius 为圆角半径（太大时缩到矩形能容下）
    /// </summary>
    public static GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
    {
        GraphicsPath path = new GraphicsPath();
        int 直径 = Math.Min(radius * 2, Math.Min(rect.Width, rect.Height));
        if (直径 <= 0)
        {
            path.AddRectangle(rect);
            return path;
        }
        Rectangle 角 = new Rectangle(rect.Location, new Size(直径, 直径));
        //左上
        path.AddArc(角, 180, 90);
        //右上
        角.X = rect.Right - 直径;
        path.AddArc(角, 270, 90);
        //右下
        角.Y = rect.Bottom - 直径;
        path.AddArc(角, 0, 90);
        //左下
        角.X = rect.Left;
        path.AddArc(角, 90, 90);
        path.CloseFigure();
        return path;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing) toolTip?.Dispose();
        base.Dispose(disposing);
    }
}
