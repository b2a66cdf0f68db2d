/*
 * Builds the text for a startup fatal-error dialog and shows it in a window that can copy a
 * diagnostic report. 生成 normalizes its inputs and walks the inner-exception chain for a SQLite
 * corruption result, which picks the conclusion and the advice. It also assembles the full
 * exception text and a longer copy text that adds version, environment and log path. 致命错误窗口
 * displays these and passes 复制文本 to an async clipboard writer, by default 剪贴板复制.设置文本Async.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace 收钱快报;

internal static class 致命错误内容生成器
{
    public static 致命错误显示内容 生成(string 错误类型, Exception 异常, string 日志路径, string 程序版本)
    {
        // A null exception is replaced here, so later GetType and Message calls never see null.
        异常 = 异常 ?? new Exception("异常对象为空");
        错误类型 = 取值或默认(错误类型, "");
        程序版本 = 取值或默认(程序版本, "");
        日志路径 = 取值或默认(日志路径, "");

        var sqlite异常 = 查找SQLite损坏异常(异常);
        var 是数据库损坏 = sqlite异常 != null;
        var 错误结论 = 是数据库损坏
            ? "收钱快报数据库文件可能已经损坏，软件无法读取数据。"
            : 生成普通错误结论(异常);
        var 处理提示 = 是数据库损坏
            ? "请先保留数据库文件，不要直接删除，并点击“复制错误”将信息发给技术人员。"
            : "请点击“复制错误”将信息发给技术人员。";
        var 完整错误 = 生成完整异常(异常);

        return new 致命错误显示内容
        {
            标题 = "收钱快报启动错误",
            错误结论 = 错误结论,
            处理提示 = 处理提示,
            完整错误 = 完整错误,
            复制文本 = 生成复制文本(
                错误类型,
                错误结论,
                程序版本,
                日志路径,
                异常,
                完整错误)
        };
    }

    private static Exception 查找SQLite损坏异常(Exception 异常)
    {
        for (var 当前 = 异常; 当前 != null; 当前 = 当前.InnerException)
        {
            // The type is matched by its full name, so no SQLite type is referenced at compile
            // time; the first match in the chain with the corrupt result wins.
            if (当前.GetType().FullName != "SQLite.SQLiteException") continue;

            var 结果属性 = 当前.GetType().GetProperty("Result", BindingFlags.Instance | BindingFlags.Public);
            var 结果 = 结果属性?.GetValue(当前, null);
            // SQLITE_CORRUPT = 11；这里通过反射读取 SQLite 类型，避免在启动前提前加载 SQLite 程序集。
            if (结果 != null &&
                Convert.ToInt32(结果, System.Globalization.CultureInfo.InvariantCulture) == 11)
            {
                return 当前;
            }
        }

        return null;
    }

    private static string 生成普通错误结论(Exception 异常)
    {
        var 异常消息 = 取值或默认(异常.Message, "未提供错误消息");
        // For example, an InvalidOperationException with the message " x " gives
        // "InvalidOperationException：x".
        return 异常.GetType().Name + "：" + 异常消息;
    }

    internal static string 生成运行环境信息()
    {
        var 文本 = new StringBuilder();
        文本.AppendLine("时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
        文本.AppendLine("程序路径：" + AppDomain.CurrentDomain.BaseDirectory);
        文本.AppendLine("当前目录：" + Environment.CurrentDirectory);
        文本.AppendLine(".NET 版本：" + Environment.Version);
        文本.AppendLine("操作系统：" + Environment.OSVersion);
        文本.AppendLine("进程位数：" + (Environment.Is64BitProcess ? "64位" : "32位"));
        文本.AppendLine("系统位数：" + (Environment.Is64BitOperatingSystem ? "64位" : "32位"));
        文本.AppendLine("命令行：" + Environment.CommandLine);
        return 文本.ToString();
    }

    /// <summary>
    /// Starts from ToString of the outer exception. For every ReflectionTypeLoadException in the
    /// chain, it then appends a heading and each non-null entry of LoaderExceptions.
    /// </summary>
    internal static string 生成完整异常(Exception 异常)
    {
        var 文本 = new StringBuilder(异常?.ToString() ?? "异常对象为空");

        for (var 当前 = 异常; 当前 != null; 当前 = 当前.InnerException)
        {
            if (!(当前 is ReflectionTypeLoadException 类型加载异常) || 类型加载异常.LoaderExceptions == null)
            {
                continue;
            }

            文本.AppendLine();
            文本.AppendLine("LoaderExceptions：");
            foreach (var 原始异常 in 类型加载异常.LoaderExceptions)
            {
                if (原始异常 != null) 文本.AppendLine(原始异常.ToString());
            }
        }

        return 文本.ToString();
    }

    /// <summary>
    /// The sections come in a fixed order: the header fields, then environment, log path, the outer
    /// type and message, a one-line-per-exception chain from outermost inward, and finally the full
    /// text.
    /// </summary>
    private static string 生成复制文本(
        string 错误类型,
        string 结论,
        string 版本,
        string 日志路径,
        Exception 异常,
        string 完整错误)
    {
        var 文本 = new StringBuilder();
        文本.AppendLine("错误类型：" + 错误类型);
        文本.AppendLine("错误结论：" + 结论);
        文本.AppendLine("程序版本：" + 版本);
        文本.Append(生成运行环境信息());
        文本.AppendLine("日志路径：" + 日志路径);
        文本.AppendLine("异常类型：" + 异常.GetType().FullName);
        文本.AppendLine("异常消息：" + 取值或默认(异常.Message, "未提供错误消息"));
        文本.AppendLine("异常链：");

        for (var 当前 = 异常; 当前 != null; 当前 = 当前.InnerException)
        {
            文本.AppendLine(当前.GetType().Name + "：" + 取值或默认(当前.Message, "未提供错误消息"));
        }

        文本.AppendLine();
        文本.AppendLine("完整异常：");
        文本.Append(完整错误);
        return 文本.ToString();
    }

    private static string 取值或默认(string 值, string 默认值)
    {
        // Whitespace-only input counts as missing; other input is trimmed.
        return string.IsNullOrWhiteSpace(值) ? 默认值 : 值.Trim();
    }
}

/// <summary>
/// 在没有主界面和 SQLite 配置读取能力的阶段显示启动错误。
/// </summary>
internal sealed class 致命错误窗口 : Form
{
    private readonly 致命错误显示内容 内容;
    private readonly Func<string, System.Threading.Tasks.Task> 写入剪贴板;
    private readonly Button 复制按钮;
    private readonly Label 状态标签;
    private readonly Timer 复制状态计时器;

    /// <summary>
    /// The public constructor uses the real clipboard; the internal one accepts any writer.
    /// </summary>
    public 致命错误窗口(致命错误显示内容 内容) : this(内容, 剪贴板复制.设置文本Async)
    {
    }

    internal 致命错误窗口(致命错误显示内容 内容, Func<string, System.Threading.Tasks.Task> 写入剪贴板)
    {
        if (内容 == null) throw new ArgumentNullException(nameof(内容));
        if (写入剪贴板 == null) throw new ArgumentNullException(nameof(写入剪贴板));

        this.内容 = 内容;
        this.写入剪贴板 = 写入剪贴板;

        Text = 内容.标题;
        Name = "致命错误窗口";
        StartPosition = FormStartPosition.CenterScreen;
        AutoScaleMode = AutoScaleMode.Dpi;
        var 系统字体 = SystemFonts.MessageBoxFont;
        Font = new Font("Microsoft YaHei UI", 系统字体.Size, 系统字体.Style, 系统字体.Unit, 系统字体.GdiCharSet);
        BackColor = Color.White;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowIcon = false;
        ShowInTaskbar = true;

        // Without a primary screen, sizing assumes a 1024×768 area.
        var 工作区 = Screen.PrimaryScreen == null
            ? new Rectangle(0, 0, 1024, 768)
            : Screen.PrimaryScreen.WorkingArea;
        // For a 1920×1040 working area this gives 820×600; for 800×600 it gives 752×552. The
        // minimum sizes of 460×360 hold even on tiny screens.
        ClientSize = new Size(
            Math.Max(460, Math.Min(820, 工作区.Width - 48)),
            Math.Max(360, Math.Min(600, 工作区.Height - 48)));
        // Each minimum is capped by the initial size, so it never exceeds the window as first
        // shown.
        MinimumSize = new Size(Math.Min(640, Width), Math.Min(440, Height));

        var 布局 = new TableLayoutPanel
        {
            Dock = DockStyle.Fill,
            Padding = new Padding(20),
            ColumnCount = 1,
            RowCount = 5,
            BackColor = Color.White
        };
        布局.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
        布局.RowStyles.Add(new RowStyle(SizeType.AutoSize));
        布局.RowStyles.Add(new RowStyle(SizeType.AutoSize));
        布局.RowStyles.Add(new RowStyle(SizeType.AutoSize));
        // Only the text-box row takes a percentage, so it receives all space left by the
        // auto-sized rows.
        布局.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
        布局.RowStyles.Add(new RowStyle(SizeType.AutoSize));

        var 错误结论 = new Label
        {
            Dock = DockStyle.Fill,
            AutoSize = true,
            Font = new Font(Font, FontStyle.Bold),
            ForeColor = Color.FromArgb(166, 35, 35),
            Text = 内容.错误结论
        };

        var 提示标签 = new Label
        {
            Dock = DockStyle.Fill,
            AutoSize = true,
            Margin = new Padding(0, 10, 0, 14),
            Text = 内容.处理提示
        };

        var 完整错误标签 = new Label
        {
            Dock = DockStyle.Fill,
            AutoSize = true,
            Margin = new Padding(0, 0, 0, 6),
            Text = "完整错误信息"
        };

        var 完整错误文本框 = new TextBox
        {
            Name = "完整错误文本框",
            Dock = DockStyle.Fill,
            Multiline = true,
            ReadOnly = true,
            WordWrap = false,
            ScrollBars = ScrollBars.Both,
            Text = 内容.完整错误,
            BackColor = Color.White,
            Font = new Font("Microsoft YaHei UI", 9F)
        };

        var 按钮行 = new FlowLayoutPanel
        {
            Dock = DockStyle.Fill,
            AutoSize = true,
            Margin = new Padding(0, 14, 0, 0),
            FlowDirection = FlowDirection.RightToLeft,
            WrapContents = false
        };

        var 关闭按钮 = new Button
        {
            Name = "关闭软件按钮",
            Text = "关闭软件",
            AutoSize = true,
            DialogResult = DialogResult.OK
        };

        复制按钮 = new Button
        {
            Name = "复制错误按钮",
            Text = "复制错误",
            AutoSize = true
        };

        状态标签 = new Label
        {
            AutoSize = true,
            Padding = new Padding(0, 7, 8, 0)
        };

        复制状态计时器 = new Timer { Interval = 2000 };
        复制状态计时器.Tick += 重置复制状态;
        复制按钮.Click += 复制错误;

        // With right-to-left flow, the first control added sits rightmost: close, then copy, then
        // the status text to their left.
        按钮行.Controls.Add(关闭按钮);
        按钮行.Controls.Add(复制按钮);
        按钮行.Controls.Add(状态标签);

        布局.Controls.Add(错误结论, 0, 0);
        布局.Controls.Add(提示标签, 0, 1);
        布局.Controls.Add(完整错误标签, 0, 2);
        布局.Controls.Add(完整错误文本框, 0, 3);
        布局.Controls.Add(按钮行, 0, 4);

        Controls.Add(布局);
        // Enter copies and Esc closes. Under ShowDialog, the close button's DialogResult also
        // closes the form.
        AcceptButton = 复制按钮;
        CancelButton = 关闭按钮;
    }

    /// <summary>
    /// The disabled button prevents overlapping copies from repeated clicks or Enter. After the
    /// await, IsDisposed is checked because the window may close while the write is still running.
    /// </summary>
    private async void 复制错误(object sender, EventArgs e)
    {
        if (!复制按钮.Enabled) return;
        复制按钮.Enabled = false;
        复制状态计时器.Stop();

        try
        {
            await 写入剪贴板(内容.复制文本);
            if (IsDisposed) return;
            复制按钮.Text = "已复制";
            状态标签.Text = string.Empty;
            // Stop then Start restarts the full 2-second interval after each success.
            复制状态计时器.Stop();
            复制状态计时器.Start();
        }
        catch (Exception 异常)
        {
            if (IsDisposed) return;
            复制按钮.Text = "复制错误";
            状态标签.ForeColor = Color.FromArgb(166, 35, 35);
            // A failure restores the button text and shows the exception message in red next to
            // the buttons.
            状态标签.Text = "复制失败：" + 异常.Message;
        }
        finally
        {
            if (!IsDisposed) 复制按钮.Enabled = true;
        }
    }

    private void 重置复制状态(object sender, EventArgs e)
    {
        // The timer stops itself, so it fires once per successful copy.
        复制状态计时器.Stop();
        复制按钮.Text = "复制错误";
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing) 复制状态计时器.Dispose();
        base.Dispose(disposing);
    }
}
