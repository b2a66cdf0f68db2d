/*
 * Runs a borderless "starting" window on its own background STA thread and closes it on request;
 * it also opens a hardware-guide variant owned by a given form. 显示 starts the thread once and
 * creates the TaskCompletionSource. 运行窗口 builds the form, publishes it in 加载窗体 and completes that
 * source with whether it became visible. 显示并等待就绪 waits on that result, and 关闭 sets 已请求关闭 and posts
 * Close to the window thread. The shared statics are accessed under 同步锁, and the window thread
 * clears them when it ends.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace 收钱快报
{
	public static class 启动加载窗口服务
	{
		public static void 显示硬件指导(Form 所属窗口)
		{
			// A null or disposed owner makes the call do nothing.
			if (所属窗口 != null && !所属窗口.IsDisposed)
			{
				// An existing guide window owned by this form is restored and focused, so repeated
				// calls never open a second one.
				foreach (Form form in 所属窗口.OwnedForms)
				{
					var 启动加载窗口 = form as 启动加载窗口;
					if (启动加载窗口 != null && 启动加载窗口.硬件指导模式)
					{
						if (启动加载窗口.WindowState == FormWindowState.Minimized)
						{
							启动加载窗口.WindowState = FormWindowState.Normal;
						}
						启动加载窗口.Activate();
						return;
					}
				}
				var 窗口 = new 启动加载窗口(true);
				try
				{
					窗口.Show(所属窗口);
				}
				catch
				{
					// If Show throws, the new form is disposed so that its fonts and images are
					// released, and then the exception is rethrown.
					窗口.Dispose();
					throw;
				}
			}
		}

		public static void 显示()
		{
			lock (启动加载窗口服务.同步锁)
			{
				// Only one window thread exists at a time; while one is running, the call changes
				// nothing.
				if (启动加载窗口服务.窗口线程 == null)
				{
					// The flag starts as true and stays true after 关闭. Without this reset, the new
					// thread would stop at its first check.
					启动加载窗口服务.已请求关闭 = false;
					TaskCompletionSource<bool> taskCompletionSource = new TaskCompletionSource<bool>();
					启动加载窗口服务.窗口显示结果 = taskCompletionSource;
					Thread thread = new Thread(new ThreadStart(启动加载窗口服务.运行窗口))
					{
						IsBackground = true,
						Name = "启动加载窗口"
					};
					try
					{
						thread.SetApartmentState(ApartmentState.STA);
						启动加载窗口服务.窗口线程 = thread;
						thread.Start();
					}
					catch
					{
						// If the apartment state or Start fails, the state is restored so a later
						// 显示 can try again, and the task completes as false so waiters do not
						// block.
						启动加载窗口服务.窗口线程 = null;
						启动加载窗口服务.已请求关闭 = true;
						taskCompletionSource.TrySetResult(false);
					}
				}
			}
		}

		/// <summary>
		/// Returns true only if the window thread reports the form as visible within the timeout.
		/// On timeout it also requests close, so a window that appears late is taken down.
		/// </summary>
		public static bool 显示并等待就绪(int 超时毫秒)
		{
			启动加载窗口服务.显示();
			Task<bool> task;
			lock (启动加载窗口服务.同步锁)
			{
				task = 启动加载窗口服务.窗口显示结果?.Task;
			}
			bool result;
			if (task == null)
			{
				result = false;
			}
			else if (!task.Wait(超时毫秒))
			{
				启动加载窗口服务.关闭();
				result = false;
			}
			else
			{
				result = task.Result;
			}
			return result;
		}

		/// <summary>
		/// The form is read under the lock but closed outside it. BeginInvoke runs Close on the
		/// thread that owns the handle. If the form is not yet published, the flag alone makes 运行窗口
		/// stop at its next check.
		/// </summary>
		public static void 关闭()
		{
			启动加载窗口 启动加载窗口;
			lock (启动加载窗口服务.同步锁)
			{
				启动加载窗口服务.已请求关闭 = true;
				启动加载窗口 = 启动加载窗口服务.加载窗体;
			}
			if (启动加载窗口 != null)
			{
				try
				{
					if (!启动加载窗口.IsDisposed && 启动加载窗口.IsHandleCreated)
					{
						启动加载窗口.BeginInvoke(new Action(delegate()
						{
							// The form can be disposed between posting this delegate and running
							// it.
							if (!启动加载窗口.IsDisposed)
							{
								启动加载窗口.Close();
							}
						}));
					}
				}
				catch (ObjectDisposedException)
				{
				}
				catch (InvalidOperationException)
				{
				}
			}
		}

		private static void 运行窗口()
		{
			启动加载窗口 启动加载窗口 = null;
			try
			{
				启动加载窗口 = new 启动加载窗口(false);
				using (ApplicationContext 消息上下文 = new ApplicationContext())
				{
					启动加载窗口.FormClosed += delegate(object sender, FormClosedEventArgs e)
					{
						消息上下文.ExitThread();
					};
					// Reading Handle creates the window handle on this thread before the form is
					// published. After that, 关闭's IsHandleCreated check passes and BeginInvoke
					// targets this thread.
					IntPtr handle = 启动加载窗口.Handle;
					lock (启动加载窗口服务.同步锁)
					{
						启动加载窗口服务.加载窗体 = 启动加载窗口;
						// A close requested before Show completes the task as false and returns;
						// finally then disposes the form.
						if (启动加载窗口服务.已请求关闭)
						{
							启动加载窗口服务.窗口显示结果.TrySetResult(false);
							return;
						}
					}
					启动加载窗口.Show();
					bool flag;
					lock (启动加载窗口服务.同步锁)
					{
						// This second check catches a 关闭 that arrived during Show. The posted
						// Close would not run until messages are pumped, so the form is closed
						// directly here.
						if (启动加载窗口服务.已请求关闭)
						{
							flag = true;
							启动加载窗口服务.窗口显示结果.TrySetResult(false);
						}
						else
						{
							flag = false;
							TaskCompletionSource<bool> taskCompletionSource = 启动加载窗口服务.窗口显示结果;
							taskCompletionSource.TrySetResult(启动加载窗口.Visible);
						}
					}
					if (flag)
					{
						启动加载窗口.Close();
					}
					else
					{
						// Mono 的 ExitThread 把 WM_QUIT 投给别的线程的窗口，这个线程的 Application.Run 收不到、一直不结束：
						// 在这里处理消息，窗口关掉（Dispose）后线程就结束
						while (!启动加载窗口.IsDisposed)
						{
							Application.DoEvents();
							// The 20 ms sleep keeps the polling loop from spinning. A Close posted
							// by 关闭 is processed inside DoEvents, and closing a modeless form
							// disposes it, which ends the loop.
							Thread.Sleep(20);
						}
					}
				}
			}
			catch
			{
				// Any failure completes the task as false, so 显示并等待就绪 returns at once instead of
				// waiting out its timeout.
				启动加载窗口服务.窗口显示结果?.TrySetResult(false);
			}
			finally
			{
				// TrySetResult has no effect on a source that is already completed, so this only
				// matters on paths that never completed it.
				启动加载窗口服务.窗口显示结果?.TrySetResult(false);
				try
				{
					启动加载窗口?.Dispose();
				}
				catch
				{
				}
				lock (启动加载窗口服务.同步锁)
				{
					// The slot is cleared only if it still holds this form. Clearing 窗口线程 lets the
					// next 显示 start a fresh thread.
					if (启动加载窗口服务.加载窗体 == 启动加载窗口)
					{
						启动加载窗口服务.加载窗体 = null;
					}
					启动加载窗口服务.窗口线程 = null;
				}
			}
		}

		private static Thread 窗口线程;

		private static 启动加载窗口 加载窗体;

		private static TaskCompletionSource<bool> 窗口显示结果;

		private static readonly object 同步锁 = new object();

		/// <summary>
		/// Starts as true, meaning no window has been requested; 显示 sets it to false before
		/// starting the thread.
		/// </summary>
		private static bool 已请求关闭 = true;

		/// <summary>
		/// Shown in two modes. Startup mode shows an animated dotted caption, does not take focus
		/// and has no taskbar entry. Guide mode has a static title, a taskbar entry and a close
		/// button. Both modes add the panel image below the caption and a side window when those
		/// resources load.
		/// </summary>
		private sealed class 启动加载窗口 : Form
		{
			private const int WsExNoActivate = 134217728;

			private const int WsExToolWindow = 128;

			private const string 提示文字 = "收钱快报启动中";

			private readonly Label 提示标签;

			private readonly Font 提示字体;

			private readonly Font 接口位置字体;

			private readonly Image 接口示意图;

			private readonly Image 右侧接口示意图;

			internal readonly bool 硬件指导模式;

			private 右侧接口窗口 右侧窗口;

			private readonly System.Windows.Forms.Timer 动画计时器;

			private int 当前动画帧;

			private static readonly string[] 动画帧 = new string[] { "", ".", "..", "..." };

			public 启动加载窗口(bool 硬件指导 = false)
			{
				this.硬件指导模式 = 硬件指导;
				this.提示字体 = new Font("Microsoft YaHei UI", 24F, FontStyle.Bold);
				// The width is measured with the longest frame, "...", so the caption never
				// outgrows the window while it animates.
				Size size = TextRenderer.MeasureText("收钱快报启动中" + 启动加载窗口.动画帧[动画帧.Length - 1], this.提示字体, Size.Empty, TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);
				this.AutoScaleMode = AutoScaleMode.None;
				this.BackColor = Color.FromArgb(1, 60, 76);
				// The caption area is max(460, text width + text height) wide and max(108, 1.5 ×
				// text height) tall.
				ClientSize = new Size(System.Math.Max(460, size.Width + size.Height), System.Math.Max(108, size.Height + size.Height / 2));
				int height = ClientSize.Height;
				int num = 0;
				int num2 = 0;
				int width = ClientSize.Width;
				Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
				接口示意图 = 加载接口示意图("收钱快报.Resources.io-panel-labeled-zh.png");
				右侧接口示意图 = 加载接口示意图("收钱快报.Resources.side-io-panel.png");
				if (接口示意图 != null)
				{
					this.接口位置字体 = new Font("Microsoft YaHei UI", 16F, FontStyle.Bold);
					num2 = TextRenderer.MeasureText("↓  接口在屏幕底部  ↓", this.接口位置字体).Height * 2;
					width = System.Math.Min(workingArea.Width, System.Math.Max(920, ClientSize.Width));
					// Example with a 1600×800 image, a width of 920 and a working height of 1040:
					// the scaled height is 460, capped at 1040 minus the caption and hint rows. A
					// short screen therefore shrinks the image instead of pushing the window off
					// screen.
					num = System.Math.Min((int)Math.Round((double)width * (double)接口示意图.Height / (double)接口示意图.Width), System.Math.Max(0, workingArea.Height - height - num2));
					ClientSize = new Size(width, num + height + num2);
				}
				FormBorderStyle = FormBorderStyle.None;
				ShowIcon = false;
				ShowInTaskbar = false;
				StartPosition = FormStartPosition.Manual;
				// The window is centred horizontally and its bottom edge sits on the bottom of the
				// working area.
				Location = new Point(workingArea.Left + (workingArea.Width - Width) / 2, workingArea.Bottom - Height);
				Text = "收钱快报";
				提示标签 = new Label
				{
					AutoSize = true,
					MinimumSize = new Size(ClientSize.Width, height),
					Location = Point.Empty,
					Font = this.提示字体,
					ForeColor = Color.FromArgb(byte.MaxValue, 201, 14),
					Text = "收钱快报启动中",
					TextAlign = ContentAlignment.MiddleCenter
				};
				Controls.Add(提示标签);
				if (接口示意图 != null)
				{
					Controls.Add(new PictureBox
					{
						Name = "接口接线示意图",
						AccessibleName = "接口与线材对照图，HDMI 和 VGA 视频口可选",
						Image = 接口示意图,
						BackColor = Color.White,
						Location = new Point(0, height),
						Size = new Size(width, num),
						SizeMode = PictureBoxSizeMode.Zoom,
						TabStop = false
					});
					Label label = new Label
					{
						Name = "接口位置提示",
						Text = "接口在屏幕底部",
						Font = this.接口位置字体,
						ForeColor = Color.FromArgb(byte.MaxValue, 201, 14),
						Location = new Point(0, num + height),
						Size = new Size(width, num2),
						TextAlign = ContentAlignment.MiddleCenter
					};
					Controls.Add(label);
					int width2 = TextRenderer.MeasureText(label.Text, this.接口位置字体).Width;
					// The two arrows are children of the hint label, so x is relative to it. One
					// sits 36 px before the text start (32 wide plus a 4 px gap), the other 4 px
					// after the text end.
					foreach (int x in new int[]
					{
						(width - width2) / 2 - 36,
						(width + width2) / 2 + 4
					})
					{
						label.Controls.Add(new Label
						{
							Text = "↓",
							ForeColor = Color.FromArgb(229, 57, 53),
							Location = new Point(x, 0),
							Size = new Size(32, num2),
							TextAlign = ContentAlignment.MiddleCenter
						});
					}
				}
				this.动画计时器 = new System.Windows.Forms.Timer
				{
					Interval = 500
				};
				this.动画计时器.Tick += new EventHandler(this.更新动画);
				// Guide mode never starts the animation timer, because OnShown starts it only
				// outside this mode, so the "硬件指导" caption stays.
				if (this.硬件指导模式)
				{
					Text = "收钱快报硬件指导";
					ShowInTaskbar = true;
					提示标签.Text = "硬件指导";
					var 关闭按钮 = new Button
					{
						Name = "关闭硬件指导",
						Text = "关闭",
						AccessibleName = "关闭硬件指导",
						Size = new Size(80, 36),
						Location = new Point(ClientSize.Width - 96, 16),
						BackColor = Color.White,
						ForeColor = Color.FromArgb(1, 60, 76),
						FlatStyle = FlatStyle.Flat,
						DialogResult = DialogResult.Cancel
					};
					关闭按钮.Click += (sender, e) => Close();
					Controls.Add(关闭按钮);
					关闭按钮.BringToFront();
					CancelButton = 关闭按钮;
				}
			}

			private static Image 加载接口示意图(string 资源名称 = "收钱快报.Resources.io-panel-labeled-zh.png")
			{
				Image result;
				try
				{
					// The resource is looked up in the assembly that contains 启动加载窗口服务.
					using (Stream manifestResourceStream = typeof(启动加载窗口服务).Assembly.GetManifestResourceStream(资源名称))
					{
						if (manifestResourceStream == null)
						{
							result = null;
						}
						else
						{
							using (Image image = Image.FromStream(manifestResourceStream))
							{
								// The image is copied into a new Bitmap so it no longer depends on
								// the stream, which is closed when this block exits.
								result = new Bitmap(image);
							}
						}
					}
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.WriteLine("启动接口示意图加载失败：" + ex.Message);
					// A missing resource or a failed load gives null; the constructor then skips
					// the image rows and OnShown skips the side window.
					result = null;
				}
				return result;
			}

			protected override bool ShowWithoutActivation
			{
				get
				{
					return !硬件指导模式;
				}
			}

			protected override void OnShown(EventArgs e)
			{
				base.OnShown(e);
				if (!硬件指导模式) 动画计时器.Start();
				// The side window is owned by this form and placed from this form's Bounds, so it
				// needs the final on-screen position, which exists only once the form is shown.
				if (右侧接口示意图 == null) return;
				try
				{
					右侧窗口 = new 右侧接口窗口(右侧接口示意图, Bounds);
					右侧窗口.Show(this);
				}
				catch (Exception 异常)
				{
					右侧窗口?.Dispose();
					右侧窗口 = null;
					System.Diagnostics.Trace.WriteLine("启动右侧接口窗口显示失败：" + 异常.Message);
				}
			}

			private void 更新动画(object sender, EventArgs e)
			{
				// The frame counter cycles 0 to 3; for example frame 3 becomes (3+1) % 4 = 0,
				// which shows the caption with no dots.
				this.当前动画帧 = (this.当前动画帧 + 1) % 动画帧.Length;
				this.提示标签.Text = "收钱快报启动中" + 启动加载窗口.动画帧[this.当前动画帧];
			}

			protected override void OnFormClosed(FormClosedEventArgs e)
			{
				this.动画计时器.Stop();
				base.OnFormClosed(e);
			}

			/// <summary>
			/// This form owns both images; the side window's PictureBox uses 右侧接口示意图, and that
			/// window is disposed first.
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				if (disposing)
				{
					this.动画计时器.Dispose();
					this.右侧窗口?.Dispose();
					this.提示字体.Dispose();
					this.接口位置字体?.Dispose();
					this.接口示意图?.Dispose();
					this.右侧接口示意图?.Dispose();
				}
				base.Dispose(disposing);
			}

			protected override CreateParams CreateParams
			{
				get
				{
					CreateParams createParams = base.CreateParams;
					// The extra extended styles are added only outside guide mode, so the guide
					// window stays an ordinary window that can be activated.
					if (!this.硬件指导模式)
					{
						createParams.ExStyle |= 134217856;
					}
					return createParams;
				}
			}

			private sealed class 右侧接口窗口 : Form
			{
				public 右侧接口窗口(Image 图片, Rectangle 底部窗口范围)
				{
					this.AutoScaleMode = AutoScaleMode.None;
					this.FormBorderStyle = FormBorderStyle.None;
					this.ShowIcon = false;
					this.ShowInTaskbar = false;
					this.StartPosition = FormStartPosition.Manual;
					this.BackColor = Color.White;
					this.Text = "屏幕右侧接口";
					Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
					// The width is what a 260 px height would need at the image's aspect ratio,
					// capped at 220 and at the screen width. For a 300×600 image, 260 × 0.5 = 130
					// wide, giving 130 × 2 = 260 tall.
					int num = System.Math.Min(workingArea.Width, System.Math.Min(220, (int)Math.Round(260.0 * (double)图片.Width / (double)图片.Height)));
					int num2 = (int)Math.Round((double)num * (double)图片.Height / (double)图片.Width);
					// The window is placed against the right edge of the working area, 60 px above
					// its bottom.
					Rectangle bounds = new Rectangle(workingArea.Right - num, workingArea.Bottom - num2 - 60, num, num2);
					if (bounds.IntersectsWith(底部窗口范围))
					{
						// On overlap, the height is cut to fit 12 px above the bottom window (at
						// least 1), the width is recomputed from the aspect ratio, and the top is
						// clamped to the working area.
						num2 = System.Math.Min(num2, System.Math.Max(1, 底部窗口范围.Top - workingArea.Top - 12));
						num = System.Math.Max(1, (int)Math.Round((double)num2 * (double)图片.Width / (double)图片.Height));
						bounds = new Rectangle(workingArea.Right - num, System.Math.Max(workingArea.Top, 底部窗口范围.Top - num2 - 12), num, num2);
					}
					this.Bounds = bounds;
					this.Controls.Add(new PictureBox
					{
						Name = "右侧接口示意图",
						AccessibleName = "屏幕右侧的两个 USB 接口和电源键，红色箭头指向屏幕右边缘",
						Image = 图片,
						Size = ClientSize,
						SizeMode = PictureBoxSizeMode.Zoom,
						TabStop = false
					});
				}

				protected override bool ShowWithoutActivation
				{
					get
					{
						return true;
					}
				}

				protected override CreateParams CreateParams
				{
					get
					{
						CreateParams createParams = base.CreateParams;
						createParams.ExStyle |= 134217856;
						return createParams;
					}
				}
			}
		}
	}
}
