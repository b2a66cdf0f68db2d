/*
 * A WinForms window that shows a database startup failure received from the main program. It lets
 * the user retry, restore a chosen backup, back up the work database, or create an empty one, and
 * then relaunches the program. OnShown starts 数据库恢复交接.监听, which calls 更新故障 for each failure and
 * 确认业务已显示 when the business window appears; the latter closes this window. Every accepted failure
 * bumps 故障轮次, and 执行操作 abandons its remaining steps once a newer failure or a ready report arrives
 * during an await.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Playpay.ModuleRuntime;

namespace 收钱快报
{
    internal sealed class 数据库恢复窗口 : Form
    {
        private readonly String 主库路径;
        private readonly String 交接名称;
        private readonly Label 原因文字;
        private readonly Label 操作状态;
        private readonly Button 重试按钮;
        private readonly Button 备份按钮;
        private readonly Button 备份后修复按钮;
        private readonly Button 新建按钮;
        private readonly Button 退出按钮;
        /// <summary>
        /// Two-minute limit on waiting for the relaunched program to report back; on expiry the
        /// buttons unlock again.
        /// </summary>
        private readonly System.Windows.Forms.Timer 启动确认计时器;
        /// <summary>
        /// Cancelled on closing, which stops the listener.
        /// </summary>
        private readonly CancellationTokenSource 关闭信号 =
            new CancellationTokenSource();
        /// <summary>
        /// The process that sent the current failure; this form owns and disposes it.
        /// </summary>
        private Process 故障进程;
        /// <summary>
        /// Set while 执行操作 waits on a process, so 更新故障 leaves that object for 执行操作 to dispose.
        /// </summary>
        private Process 正在等待的进程;
        private Boolean 有故障;
        private Boolean 可新建;
        private Boolean 正在操作;
        private Boolean 等待启动;
        private Boolean 业务已显示;
        /// <summary>
        /// Operations compare this against their snapshot to notice that a newer failure has
        /// replaced theirs.
        /// </summary>
        private Int32 故障轮次;
        private String 故障备份目录;
        /// <summary>
        /// UTC start times of the newest failure and ready senders; reports from processes not
        /// started later than both are ignored.
        /// </summary>
        private DateTime 最新故障启动时间;
        private DateTime 最新就绪启动时间;

        internal 数据库恢复窗口(String 主库路径, String 交接名称)
        {
            this.主库路径 = 主库路径;
            this.交接名称 = 交接名称;
            Text = "收钱快报 · 数据库恢复";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(650, 290);
            MinimumSize = new Size(520, 300);
            AutoScaleMode = AutoScaleMode.Dpi;
            MaximizeBox = false;
            ShowIcon = false;
            var 容器 = new TableLayoutPanel {
                Dock = DockStyle.Fill, Padding = new Padding(20),
                ColumnCount = 1, RowCount = 5
            };
            容器.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            容器.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            容器.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            容器.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            容器.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            容器.Controls.Add(new Label {
                Text = "收款尚未启动",
                AutoSize = true,
                Font = new Font(this.Font, FontStyle.Bold)
            }, 0, 0);
            var 路径 = new TextBox {
                AccessibleName = "当前工作库路径",
                Text = 主库路径.Length == 0
                    ? "当前工作库路径尚未确定"
                    : 主库路径,
                ReadOnly = true, Dock = DockStyle.Fill,
                Margin = new Padding(0, 8, 0, 8)
            };
            容器.Controls.Add(路径, 0, 1);
            原因文字 = new Label { Dock = DockStyle.Fill,
                Text = "正在接收数据库启动故障信息。" };
            容器.Controls.Add(原因文字, 0, 2);
            操作状态 = new Label { Dock = DockStyle.Fill, AutoSize = true };
            容器.Controls.Add(操作状态, 0, 3);

            var 按钮行 = new FlowLayoutPanel {
                Dock = DockStyle.Fill, AutoSize = true,
                Margin = new Padding(0, 8, 0, 0)
            };
            重试按钮 = new Button { Text = "重试", AutoSize = true };
            // Backup and repair need a known path, so they are hidden when the path is empty.
            备份按钮 = new Button { Text = "从已有备份恢复", AutoSize = true,
                Visible = 主库路径.Length != 0 };
            备份后修复按钮 = new Button { Text = "备份后修复",
                AutoSize = true, Visible = 主库路径.Length != 0 };
            新建按钮 = new Button { Text = "新建空库继续",
                AutoSize = true, Visible = false };
            退出按钮 = new Button { Text = "退出", AutoSize = true };
            // Retry has no handler step: it only waits for the old instance to exit and
            // relaunches.
            重试按钮.Click += async (发送者, 事件) => await 执行操作("", null);
            备份按钮.Click += async (发送者, 事件) =>
                await 执行操作("正在等待选择已有备份。", 选择备份);
            备份后修复按钮.Click += async (发送者, 事件) =>
                await 执行操作("正在等待选择备份目录。", 备份原库后修复);
            新建按钮.Click += async (发送者, 事件) =>
                await 执行操作("请确认是否新建空库。", 新建空库);
            退出按钮.Click += (发送者, 事件) => Close();
            按钮行.Controls.AddRange(new Control[] {
                重试按钮, 备份后修复按钮, 备份按钮, 新建按钮, 退出按钮
            });
            容器.Controls.Add(按钮行, 0, 4);
            Controls.Add(容器);
            CancelButton = 退出按钮;
            启动确认计时器 = new System.Windows.Forms.Timer { Interval = 120000 };
            启动确认计时器.Tick += (发送者, 事件) =>
            {
                启动确认计时器.Stop();
                等待启动 = false;
                操作状态.Text = 备份保存说明() + "尚未收到收钱快报的启动结果。";
                更新按钮();
            };
            更新按钮();
        }

        /// <summary>
        /// Task.Yield lets the window finish showing before the listener starts. Exceptions are
        /// caught here because nothing awaits an async void override.
        /// </summary>
        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            await Task.Yield();
            try
            {
                await 数据库恢复交接.监听(交接名称, 更新故障, 确认业务已显示,
                    关闭信号.Token);
            }
            catch (Exception 异常)
            {
                // The label is only touched while the form still exists.
                if (!this.IsDisposed)
                {
                    操作状态.Text = "恢复窗口无法接收启动结果。\r\n" + 异常.Message;
                }
            }
        }

        /// <summary>
        /// Returns true when it keeps 进程, telling the listener not to dispose it. Say the last
        /// failure came from a process started at 10:00:05: a repeat from that process is rejected,
        /// and one started at 10:00:30 is accepted.
        /// </summary>
        private Boolean 更新故障(
            Process 进程, DateTime 启动时间,
            String 原因, Boolean 能新建)
        {
            if (启动时间 <= 最新故障启动时间 || 启动时间 <= 最新就绪启动时间)
            {
                return false;
            }
            // The previous process is disposed here unless 执行操作 is waiting on it, in which case
            // 执行操作 disposes it itself.
            if (!Object.ReferenceEquals(故障进程, 正在等待的进程))
            {
                故障进程?.Dispose();
            }
            故障进程 = 进程;
            最新故障启动时间 = 启动时间;
            故障轮次++;
            有故障 = true;
            // An empty database is offered only when the sender allows it and the path is known.
            可新建 = 能新建 && 主库路径.Length != 0;
            // A new failure clears any ready state and relaunch wait, which reopens the buttons.
            业务已显示 = false;
            等待启动 = false;
            启动确认计时器.Stop();
            原因文字.Text = 原因;
            操作状态.Text = 备份保存说明();
            更新按钮();
            return true;
        }

        private void 确认业务已显示(DateTime 启动时间)
        {
            // Without a pending failure, or from a sender that is not newer, the report is
            // ignored, so a stale ready message cannot close the window over a newer failure.
            if (!有故障 || 启动时间 <= 最新故障启动时间 ||
                启动时间 <= 最新就绪启动时间)
            {
                return;
            }
            最新就绪启动时间 = 启动时间;
            业务已显示 = true;
            启动确认计时器.Stop();
            if (!正在操作)
            {
                // Closing is posted and rechecked, so it runs after this callback returns and not
                // if an operation started meanwhile; a running operation's finally closes the
                // window instead.
                this.BeginInvoke((MethodInvoker)(() =>
                {
                    if (!this.IsDisposed && 业务已显示 && !正在操作)
                    {
                        Close();
                    }
                }));
            }
        }

        private void 更新按钮()
        {
            var 可处理 = 有故障 && !正在操作 && !等待启动 && !业务已显示;
            重试按钮.Enabled = 备份按钮.Enabled = 新建按钮.Enabled = 可处理;
            备份后修复按钮.Enabled = 可处理 && 主库路径.Length != 0;
            新建按钮.Visible = 可新建;
            退出按钮.Enabled = !正在操作;
        }

        /// <summary>
        /// Waits up to 10 s for the failed instance to exit, runs the optional 故障处理 step, then
        /// relaunches and starts the confirmation timer. After each await it returns silently if
        /// the round changed or a ready report arrived. A handler result of false means the user
        /// declined, and errors appear in the status label.
        /// </summary>
        private async Task 执行操作(String 状态,
            Func<Int32, Task<Boolean>> 故障处理)
        {
            if (!有故障 || 正在操作 || 等待启动 || 业务已显示)
            {
                return;
            }
            正在操作 = true;
            // A backup folder from an earlier operation is no longer shown.
            故障备份目录 = null;
            var 当前轮次 = 故障轮次;
            var 原进程 = 故障进程;
            try
            {
                操作状态.Text = 状态;
                更新按钮();
                正在等待的进程 = 原进程;
                try
                {
                    // WaitForExit runs off the UI thread so the window stays responsive; the
                    // database steps run only after the old instance has exited.
                    if (!await Task.Run(() => 原进程.WaitForExit(10000)))
                    {
                        throw new IOException(
                            "旧的收钱快报实例尚未退出，请稍后重试。");
                    }
                }
                finally
                {
                    正在等待的进程 = null;
                    // If a newer failure replaced 故障进程 meanwhile, 更新故障 skipped disposing this
                    // object, so it is disposed here; if it is still current, the form keeps it.
                    if (!Object.ReferenceEquals(原进程, 故障进程))
                    {
                        原进程.Dispose();
                    }
                }
                if (故障轮次 != 当前轮次 || 业务已显示)
                {
                    return;
                }
                if (故障处理 != null && !await 故障处理(当前轮次))
                {
                    if (故障轮次 == 当前轮次 && !业务已显示)
                    {
                        操作状态.Text = String.Empty;
                    }
                    return;
                }
                if (故障轮次 != 当前轮次 || 业务已显示)
                {
                    return;
                }
                操作状态.Text = 备份保存说明() + "正在重新打开收钱快报。";
                await Task.Run(() => 启动.启动首选程序入口(
                    Application.ExecutablePath, String.Empty));
                if (故障轮次 != 当前轮次 || 业务已显示)
                {
                    return;
                }
                // The buttons stay locked until a new failure, a ready report or the timer.
                等待启动 = true;
                启动确认计时器.Start();
                操作状态.Text = 备份保存说明() + "已发起重试，正在等待收钱快报打开。";
            }
            catch (Exception 异常)
            {
                if (故障轮次 == 当前轮次 && !业务已显示)
                {
                    操作状态.Text = 备份保存说明() + 异常.Message;
                }
            }
            finally
            {
                正在操作 = false;
                // A ready report that arrived during the operation only set the flag, so the
                // window closes now.
                if (业务已显示) Close(); else 更新按钮();
            }
        }

        private String 备份保存说明()
        {
            return 故障备份目录 == null
                ? String.Empty
                : "原工作库已备份到\r\n" + 故障备份目录 + "\r\n";
        }

        /// <summary>
        /// Lets the user pick a backup and shows the preview from 启动.查看数据库备份. After a confirmation
        /// that defaults to No, it restores the backup under 独占数据库操作. Returns false if the user
        /// cancels or the round changed; exceptions propagate to 执行操作.
        /// </summary>
        private async Task<Boolean> 选择备份(Int32 当前轮次)
        {
            String 来源;
            using (var 文件窗口 = new OpenFileDialog {
                Title = "选择要用于恢复的数据库备份文件",
                Filter = "SQLite 数据库或备份|*.sqlite;*.sqlite3;*.db;*.bak|" +
                    "所有文件|*.*",
                CheckFileExists = true, RestoreDirectory = true
            })
            {
                if (文件窗口.ShowDialog(this) != DialogResult.OK)
                {
                    return false;
                }
                来源 = 文件窗口.FileName;
            }
            if (故障轮次 != 当前轮次 || 业务已显示)
            {
                return false;
            }
            操作状态.Text = "正在校验备份。";
            String 摘要 = null;
            // 摘要 is filled through the out parameter inside the lambda and passed on to the
            // restore call.
            var 预览 = await Task.Run(() =>
                启动.查看数据库备份(主库路径, 来源, out 摘要));
            if (故障轮次 != 当前轮次 || 业务已显示)
            {
                return false;
            }
            var 选项 = MessageBox.Show(this,
                "恢复来源文件\r\n" + 来源 + "\r\n\r\n" + 预览 +
                "\r\n\r\n备份中缺少的收款流水将无法从这份备份恢复。" +
                "是否使用这份备份？",
                "确认恢复备份", MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (选项 != DialogResult.Yes || 故障轮次 != 当前轮次 ||
                业务已显示)
            {
                return false;
            }
            操作状态.Text = "正在准备备份并保全工作库。";
            await Task.Run(() => 数据库恢复交接.独占数据库操作(
                () => 启动.按选择恢复数据库(主库路径, 来源, 摘要)));
            return true;
        }

        /// <summary>
        /// Copies the work database into a chosen folder under 独占数据库操作 and remembers the resulting
        /// directory, so later status texts name it.
        /// </summary>
        private async Task<Boolean> 备份原库后修复(Int32 当前轮次)
        {
            String 目录;
            using (var 目录窗口 = new FolderBrowserDialog {
                Description = "请选择保存当前工作库及配套文件的目录",
                ShowNewFolderButton = true
            })
            {
                if (目录窗口.ShowDialog(this) != DialogResult.OK)
                {
                    return false;
                }
                目录 = 目录窗口.SelectedPath;
            }
            if (故障轮次 != 当前轮次 || 业务已显示)
            {
                return false;
            }
            操作状态.Text = "正在保全当前工作库及配套文件。";
            String 备份目录 = null;
            await Task.Run(() => 数据库恢复交接.独占数据库操作(() =>
            {
                备份目录 = 启动.备份启动故障数据库(主库路径, 目录);
            }));
            if (故障轮次 != 当前轮次 || 业务已显示)
            {
                return false;
            }
            故障备份目录 = 备份目录;
            return true;
        }

        /// <summary>
        /// Asks for a confirmation that defaults to No before 启动.新建启动数据库 runs under 独占数据库操作.
        /// </summary>
        private async Task<Boolean> 新建空库(Int32 当前轮次)
        {
            var 选项 = MessageBox.Show(this,
                "新库会从零开始记录，旧流水不会自动带入。\r\n" +
                "现有资料会保存在工作库旁的自动修复目录中。"
                + "是否新建空库？",
                "确认新建空库", MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (选项 != DialogResult.Yes || 故障轮次 != 当前轮次 ||
                业务已显示)
            {
                return false;
            }
            操作状态.Text = "正在保全现有资料并准备新库。";
            await Task.Run(() => 数据库恢复交接.独占数据库操作(
                () => 启动.新建启动数据库(主库路径)));
            return true;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Only the user is stopped from closing during an operation; other close reasons
            // proceed.
            if (正在操作 && e.CloseReason == CloseReason.UserClosing)
            { e.Cancel = true; return; }
            // Cancelling disposes the listener's pipe, which ends 监听.
            关闭信号.Cancel();
            启动确认计时器.Stop();
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                故障进程?.Dispose();
                启动确认计时器.Dispose();
                关闭信号.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
