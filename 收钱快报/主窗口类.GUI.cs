/*
 * Handles the main window's UI events for payment voice announcements: voice previews, the
 * virtual-mode receipt list, saving and resetting settings, the account and membership display,
 * uninstall, the show-window hotkey, customer-display ports and payment QR-code images. The window
 * also runs its own scheduler. 定期_Tick calls 检查执行定期事件, which runs the pending 定时事件 actions and
 * then checks at most one entry of the shared list 定期事件s per tick. Repeating entries are
 * rescheduled and one-shot entries are removed. The add, find and delete helpers all work on that
 * list, matching entries by delegate or by name. QR-code text is kept in 软件设置. When it is empty,
 * it is first read back from a saved JPEG under 收款码, and only after that is the user asked for an
 * image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static 收钱快报.功能函数;
using System.Threading;
using Timer = System.Windows.Forms.Timer;
using TabControl = System.Windows.Forms.TabControl;
using System.IO;
using TabPage=System.Windows.Forms.TabPage;
using Label=System.Windows.Forms.Label;
using Panel=System.Windows.Forms.Panel;
using KeyPressEventArgs=System.Windows.Forms.KeyPressEventArgs;
using CheckBox=System.Windows.Forms.CheckBox;
using 收钱快报.窗口;
using System.Diagnostics;

using ComboBox=System.Windows.Forms.ComboBox;
using 微信支付宝收款语音播报;
using System.Drawing;
using TextBox = System.Windows.Forms.TextBox;
using 虚拟串口;
using ListView = System.Windows.Forms.ListView;
using 微信支付宝收款语音播报.支付宝;


using Point=System.Drawing.Point;
using System.Threading.Tasks;
using 收钱快报.ServiceReference2;

namespace 收钱快报
{
	public partial class 主窗口类 : 收钱快报窗口类
	{
		void 试听_Click(object sender, EventArgs e)
		{
			try
			{
				var 收款 = 收款记录类.随机new();
				// The selected voice tab decides what is previewed. Tabs whose caption contains 到账
				// play a full receipt announcement. The cancel, payment-reminder and missed-order
				// tabs each play their own prompt, and any other tab plays the scanning prompt.
				if (语音时态tabControl.SelectedTab.Text.Contains("到账"))
				{
					if (试听金额.Text != "")
					{
						// The test text may name the channel. For example, "支付宝:12.5元" sets the
						// type to 支付宝, and stripping 元, both kinds of colon, the channel words and
						// 收款 leaves "12.5" for decimal.Parse.
						if (试听金额.Text.Contains("支付宝"))
							收款.类型 = "支付宝";
						else if (试听金额.Text.Contains("微信")) 收款.类型 = "微信收款";
						var s = 试听金额.Text.Replace("元", "").Replace(":", "").Replace("：", "").Replace(
							"支付宝",
							"").Replace("微信", "").Replace("收款", "");
						// If parsing fails, the text box is cleared and the random amount from
						// 随机new is kept, so the preview still plays.
						try
						{ 收款.金额 = decimal.Parse(s); }
						catch (Exception) { 试听金额.Text = null; }
					}
					收款记录处理队列.播报收款处理(收款);
					a语音.添加(收款播报.完成付款时提示语s.get());
				}
				else if (语音时态tabControl.SelectedTab == 取消扫码tabPage)
					收款播报.播报取消扫码(收款.顾客?.昵称或备注, 收款);
				else if (语音时态tabControl.SelectedTab == 付款提醒tabPage)
					提醒(软件设置.付款超时提示语);
				else if (语音时态tabControl.SelectedTab == 漏单处理tabPage)
				{
					付款用户控件.漏单提醒();
				}
				else 播报正在扫码();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}

		

		void trackBar2_Scroll(object sender, EventArgs e)
		{
			悬浮窗.开始执行(悬浮窗.Show);
			悬浮窗.开始执行(() => ((Form) 悬浮窗).Opacity = 软件设置.最低透明度);
		}

		void trackBar3_Scroll_1(object sender, EventArgs e)
		{
			软件设置.悬浮窗显示时长 = this.显示时长trackBar.Value;
		}

		/// <summary>
		/// Rows are served newest first: with 10 bills, item index 0 reads 账单[9] and index 9 reads
		/// 账单[0]. Any exception is swallowed, which leaves e.Item unset.
		/// </summary>
		void listView收款记录_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
		 
			
				try
				{
					收款记录类 UI = 收款记录处理队列.账单[收款记录处理队列.账单.Count - 1 - e.ItemIndex];

					e.Item = new ListViewItem(UI.创建时间.ToString("yyyy-MM-dd HH:mm:ss"));
					e.Item.SubItems.Add(UI.类型);
					e.Item.SubItems.Add(UI.金额.ToString() + "元");
					e.Item.SubItems.Add(UI.付款方昵称);
					e.Item.SubItems.Add(UI.备注);
					e.Item.SubItems.Add(UI.状态);
					// The icon is chosen by the type's prefix. The keys must match the image names
					// in SmallImageList, because IndexOfKey returns -1 for a missing key and the
					// row then shows no icon.
					if (UI.类型.StartsWith("微信"))
						e.Item.ImageIndex = (sender as ListView).SmallImageList.Images.IndexOfKey("微信.png");
					else if (UI.类型.StartsWith("支付宝"))
						e.Item.ImageIndex = (sender as ListView).SmallImageList.Images.IndexOfKey("支付宝");
					else if (UI.类型.StartsWith("QQ"))
						e.Item.ImageIndex = (sender as ListView).SmallImageList.Images.IndexOfKey("QQ钱包.jpg");
					else e.Item.ImageIndex = (sender as ListView).SmallImageList.Images.IndexOfKey("二维码.jpg");
				}
				catch (Exception)
				{ } 


		}

		private void 删除最后一单ToolStripMenuItem1_Click(object sender, EventArgs e)
		{
		 
		}

		void 添加收款ToolStripMenuItem2_Click(object sender, EventArgs e)
		{
			this.切换窗口<添加收款>();
		}

		void button支付宝状态_Click(object sender, EventArgs e)
		{ 开启支付宝(); }

		void 开启支付宝()
		{
			// An Alipay account that is already open is only enabled; otherwise the setup window
			// is shown instead.
			if (支付宝账号.已打开())
				支付宝账号.启用支付宝();
			else  this.切换窗口(new 支付宝收款方案());


		}
		void listView收款记录_MouseClick(object sender, MouseEventArgs e)
		{
			try
			{

			}
			catch (Exception)
			{


			}
		}

		public void 收款语音_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				Def.激活窗口();
		}

		void listView收款记录_ColumnReordered(object sender, ColumnReorderedEventArgs e)
		{
			try
			{
				// The display position is stored under the trimmed header text plus 列位置; a header
				// " 金额 " becomes the key 金额列位置. Failures are ignored.
				软件设置[e.Header.Text.Trim() + "列位置"] = e.NewDisplayIndex;
			}
			catch
			{

			}
		}

		private void 添加赊账ToolStripMenuItem2_Click(object sender, EventArgs e)
		{

		}

		void checkBox6_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Both steps go through 悬浮窗.开始执行 in one action, so the window is shown before the
				// font choice is applied.
				悬浮窗.开始执行(() =>
				{
					悬浮窗.显示窗口();
					悬浮窗.应用字体((sender as CheckBox).Checked);
				});
			}
			catch (Exception)
			{

				throw;
			}
		}

		void toolStripMenuItem4_Click(object sender, EventArgs e)
		{
			主数据表格.复制();
		}

		void button10_Click(object sender, EventArgs e)
		{
			// A logged-in user goes straight to recharge; otherwise login runs through 唯一后台线程.
			if (登陆成功)
				软件运行.充值();
			else 功能函数.唯一后台线程(登陆);

		}
		private void button12_Click_1(object sender, EventArgs e)
		{
			if (软件运行.手动更新软件() == 0)
				提醒("无需更新!");

		}
		
		/// <summary>
		/// Returns false only when creating the startup shortcut fails, after telling the user why.
		/// Turning the option off deletes 收钱快报.lnk from the user's Startup folder if it is there,
		/// and then returns true.
		/// </summary>
		public static bool 应用开机启动(bool 开机启动)
		{
			if (开机启动)
				try
				{ Win32API.添加开机启动快捷方式(快捷方式名称); }
				catch (Exception ex)
				{
					信息框("创建桌面快速启动失败");
					提示("失败原因:" + ex.Message);
					return false;
				}
			else
			{
				var startPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "收钱快报.lnk");
				if (File.Exists(startPath))
					File.Delete(startPath);
			}
			return true;
		}

		public static void 应用一次设置()
		{
			应用开机启动(软件设置.开机启动);
		}

		public static bool 保存设置()
		{
			// Returns false when saving is forbidden, when nothing has changed, or when an
			// exception occurs, which is shown in a message box.
			if (软件设置.禁止保存设置)
			{
				提醒("权限已设置禁止保存设置");
				return false;
			}
			try
			{
				if (Def.设置已更改内容.Count != 0)
				{
					// The floating window's position is stored before Save so that it is written
					// in the same save.
					if (悬浮窗 != null)
						悬浮窗.保存位置();
					软件设置.Save();
					Def.应用设置更改归零();
					return true;
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
			}
			return false;
		}

		public void 应用设置更改归零()
		{
			// Clears change tracking and then reapplies the startup option, font and background.
			// 主题.默认背景色 is set before 更改背景色 so that the window is painted with the newly saved
			// colour.
			设置已更改内容 = new Dictionary<string, string>();
			软件设置.初始值.Clear();
			应用一次设置();
			this.设置默认字体();
			主题.默认背景色 = 软件设置.默认背景色;
			更改背景色(this, 主题.默认背景色);
			设置保存设置按钮显示(false);
		}

		public void 设置保存设置按钮显示(bool 显示)
		{
			撤销设置更改按钮.Visible = 显示;
			保存设置button.Visible = 显示;
		}


		private void button3_Click(object sender, EventArgs e)
		{
			在线服务.设置状态("软件状态", "保存设置");
			保存设置();

		}

		void button8_Click_1(object sender, EventArgs e)
		{
			退出软件();
		}

		/// <summary>
		/// 软件推广
		/// </summary>
		private void 分享()
		{
			if (自推广操作窗口.推荐数据 == null)
			{
				切换窗口(new 收钱快报.窗口.分享("收款播报"));
			}
			else
			{
				new 自推广操作窗口().Show(this);
			}
		}

		private void Button13_Click_1(object sender, EventArgs e)
		{
			try
			{
				if (在线服务.登陆值.使用期.Days < 31)
				{

				}
				// The referrer data arrives in a callback, which stores it for 自推广操作窗口 and uses
				// BeginInvoke so that 分享 runs on the UI thread. Because the data is no longer null
				// by then, 分享 opens the operation window.
				在线服务.执行((服务客户端 a) => ((ServerClient)a).取推荐人数据(在线服务.id)
						, (推广人数据 b) =>
						{
							自推广操作窗口.推荐数据 = b;
							this.BeginInvoke(new Action(分享));
						});

			}
			catch (Exception ex)
			{
			}
		}

		private void 添加ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (软件设置.禁止修改数据)
				提醒("已设置禁止修改数据");
			else
				主数据表格.用户添加();

		}

		///<summary>同步会员时长 </summary>
		private void 同步会员时长()
		{
			try
			{
				// This runs on a worker task started by 账号信息更新显示, so label changes go through
				// this.执行. The duration display is refreshed only if the recharge tab is still
				// selected after the sync. Exceptions are dropped.
				this.执行(new Action(() => label软件剩余时间.Text = "正在查询..."));
				在线服务.同步会员时长();
				微信.用于登录的微信.更新会员到期日期();
				this.执行(new Action(() => { if (tabPage账号充值 == 选项卡.SelectedTab) 显示时长(); }));
			}
			catch (Exception e) { }
		}

		void tabPage账号充值_Enter(object sender, EventArgs e)
		{
			// The refresh is queued in 定时事件 instead of being called directly.
			定时事件.设置(账号信息更新显示, 1);
		}

		/// <summary>
		/// 选项卡转到账号充值时
		/// </summary>
		public void 账号信息更新显示()
		{
			// Does nothing unless the recharge tab is selected. The browser is created lazily, and
			// nothing more is done while logged out.
			if (tabPage账号充值 == 选项卡.SelectedTab)
			{

				try
				{
					if (主页webBrowser == null)
						定时事件.设置(创建主页webBrowser, 2);
					if (在线服务.No登陆) return;

					Task.Factory.StartNew(同步会员时长);
					// The version button and notice are rebuilt only when the notice text differs
					// from the current 推广人说明, so later visits skip this block. The button shows
					// only when latest-version info exists and its number differs from the running
					// one.
					if(label告知1.Text!=在线服务.登陆值.推广人说明)
					{
						版本按钮.Visible = 软件运行.最新版本信息 != null && 在线服务.版本号 != 软件运行.最新版本信息.版本号;
						if (版本按钮.Visible)
							版本按钮.Text = "更新:" + 在线服务.版本号tostring(软件运行.最新版本信息.版本号);
						版本按钮.IsAccessible = true;
						版本按钮.AccessibleDescription = 版本按钮.Text;
						button反馈问题.Visible = true;
						label告知1.Text = 在线服务.登陆值.推广人说明;
						label告知1.根据文本内容调整控件的尺寸();
					}
					显示时长();
				}
				catch (Exception e)
				{
				}
			}
		}

		private void 销毁主页webBrowser()
		{
			// Pending refresh and creation actions are cancelled first, so a queued 创建主页webBrowser
			// cannot recreate the browser after it is disposed.
			定时事件.删除(账号信息更新显示);
			定时事件.删除(创建主页webBrowser);
			if (主页webBrowser == null)
				return;
			定时事件.设置(() =>
			{

				主页webBrowser.Dispose();
				主页webBrowser = null;

			}, 300);
		}

		private void 创建主页webBrowser()
		{
			主页webBrowser = new 后台监控浏览器();
			主页webBrowser.Navigate("http://www.payvoice.example");
			tabPage账号充值.Controls.Add(主页webBrowser);
			主页webBrowser.BringToFront();
			主页webBrowser.Dock = DockStyle.Fill;
		}

		void 显示时长()
		{

			TimeSpan 时长 = 在线服务.登陆值.使用期;
			// A zero or negative period counts as expired.
			if (在线服务.登陆值.使用期<=TimeSpan.Zero)
				label软件剩余时间.Text = "会员已到期,请充值!" ;
			else
			{
				toolTip.SetToolTip(label软件剩余时间, "到期时间:" + 微信.用于登录的微信.会员到期日期);
				// Shows Days + 1, so 2 days 5 hours displays as 3 days. The text is set about 0.1
				// s later through the 定期事件s scheduler.
				添加事件(TimeSpan.FromSeconds(0.1), a => label软件剩余时间.Text = string.Format("付费版剩余时间:{0}天", 时长.Days + 1), null);
			}
			label告知1.Text = 在线服务.登陆值.推广人说明;
		}

		void 打开帮助()
		{
			功能函数.打开网址("https://docs.example/doc/help");
		}

		private void Button13_Click(object sender, EventArgs e)
		{
			打开帮助();
		}

		private void Button22_Click(object sender, EventArgs e)
		{
			try
			{ Process.Start("Sndvol"); }
			catch
			{
				throw;
			}
		}

		private void CheckBox13_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void Button24_Click(object sender, EventArgs e)
		{
			this.切换窗口<窗口.配置播报人>();
		}

		public static void 测试语音()
		{
			a语音.清空();
			a语音.添加(Def.播报人comboBox.Text);
		}

		void 主窗口类_KeyDown(object sender, KeyEventArgs e)
		{

		}

		Control GetFocusedControl()
		{
			// 窗口自己记着的焦点控件，嵌套的容器（用户控件）再往里找；不问 Win32 的 GetFocus（Mono 上没有它的焦点）
			Control focusedControl = ActiveControl;
			// Returns null when the form has no active control.
			while (focusedControl is ContainerControl 容器 && 容器.ActiveControl != null)
				focusedControl = 容器.ActiveControl;
			return focusedControl;
		}

		void 值班列表_Click(object sender, EventArgs e)
		{

		}
		
		void CheckBox16_CheckedChanged(object sender, EventArgs e)
		{
			// The Focused check makes this react only to the user's own clicks, not to Checked
			// being set from code. The other Focused checks in this class follow the same rule.
			if ((sender as CheckBox).Focused)
				if (!(sender as CheckBox).Checked)
				{
					公共语音类.音量控制器.结束();
				}
		}

		void Button16_Click(object sender, EventArgs e)
		{
			软件设置.语音播报音量 = 100;
			音量控制类.最大化所有软件音量();
		}

		public static void 窗口顾客()
		{
			try
			{
				var f = 功能函数.Show窗口<顾客列表>();

				// A wxid search runs only when the wxid is non-empty. The nickname is then put in
				// the search box, and a search runs only when the nickname is not null.
				if (Def.主数据表格.选择的行i >= 0)
				{
					var a = (收款记录类) Def.主数据表格.数据[Def.主数据表格.选择的行i];
					if (文本.is非空(a.wxid))
						f.wxid查找(a.wxid);
					var 昵称 = a.昵称;
					f.textBox查找.Text = 昵称.ToString();
					if (昵称 != null)
						f.查找();

				}
			}
			catch (Exception ex)
			{
			}
		}

		void 查看顾客ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			窗口顾客();
		}

		/// <summary>
		/// 通知重载数据界面
		/// </summary>
		internal void 通知重载数据界面()
		{
			// The flag is set before the visibility check, so a hidden window defers the reload to
			// 主窗口类_VisibleChanged.
			需要重载数据 = true;
			if (!Visible)
			{
				添加日志("Visible == false");
				return;
			}
			else
			{
				this.执行(new Action(重载数据界面));
			}
		}

		private static void 添加日志(string s)
		{
			公共功能.添加日志(s);
		}

		/// <summary>
		/// 重载数据界面
		/// </summary>
		public void 重载数据界面()
		{
			主数据表格.重载数据();
			需要重载数据 = false;
		}

		private void 主窗口类_VisibleChanged(object sender, EventArgs e)
		{
			// The else pairs with the inner if. The WeChat and Alipay windows are hidden only when
			// the window becomes visible and no reload is pending.
			if (Visible)
				if (需要重载数据)
					重载数据界面();
				else
				{
					Win32API.ShowWindowAsync(微信.hWnd, Win32API.CmdShowEnum.SW_HIDE);
					Win32API.ShowWindowAsync(Win32API.FindWindowint("WeChatMainWndForPC", null), Win32API.CmdShowEnum.SW_HIDE);
					支付宝账号.显示窗口s(false);
				}
		}

		static void 编辑框文本内容发送改变(object sender, EventArgs e)
		{
			var con = sender as Control;
			var g = con.CreateGraphics();
			// Sets the width to the measured text width plus 10 pixels.
			con.Width = (int)g.MeasureString(con.Text, con.Font).Width + 10;
			g.Dispose();
		}

		private void CheckBox23_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBox23.Checked)
			{
				注册显示软件快捷键();
			}
			else 注册快捷键.卸载(打开窗口快捷键);
		}

		private void 注册显示软件快捷键()
		{
			// The stored hotkey text supplies the modifiers and key code. The returned handle is
			// kept in 打开窗口快捷键 so that unchecking checkBox23 can unregister it. The callback
			// toggles between hiding and showing the window.
			按键代码 key = new 按键代码(软件设置.窗口快捷键);
			打开窗口快捷键 = 注册快捷键.注册(key.GetWinKeyModifiers(), key.KeyCode, () =>
			{
				if (Visible)
					Visible = false;
				else
					显示软件();
			});
		}

		private void Button29_Click(object sender, EventArgs e)
		{
			this.切换窗口<窗口.充值卡号>();
		}
		private void Button5_Click(object sender, EventArgs e)
		{
			悬浮窗.查看记录();
		}

		void ComboBox5_TextChanged(object sender, EventArgs e)
		{
			var graphics = this.CreateGraphics();
			(sender as TextBox).Width = (int)graphics.MeasureString((sender as TextBox).Text, (sender as TextBox).Font).Width;
			graphics.Dispose();
		}

		void Button10_Click_1(object sender, EventArgs e)
		{
			a语音.清空();
			结束语音();
		}

		void TabPage2_Click(object sender, EventArgs e)
		{

		}

		public static void 卸载()
		{
			卸载 f = new 卸载();
			var 关闭卸载窗 = Def.切换窗口(f);
			// Cancelling clears 卸载模式 and leaves everything untouched.
			if (DialogResult.Cancel == 关闭卸载窗)
			{
				卸载模式 = false;
				return;
			}
			try
			{ 在线服务.卸载(); }
			catch (Exception ex)
			{ }
			if (f.checkBox1.Checked)
			{
				// The database is closed before the working folder is emptied, so its files are
				// released first. Errors while clearing are ignored.
				功能函数.删除设置();
				try
				{
					数据库.默认.Close();
					功能函数.清空文件夹尽可能(Directory.GetCurrentDirectory());
				}
				catch (Exception ex) { }
				基础功能.删除注册项("RALVANEX", "工作文件夹");
			}
			var 卸载软件文件路径 = AppDomain.CurrentDomain.BaseDirectory + "unins000.exe";
			try
			{
				// The uninstaller is started before the process exits. Environment.Exit ends
				// everything, so nothing after it runs; the tray icon goes first, as on a normal exit.
				Process.Start(卸载软件文件路径);
				收款播报.退出();
				正常运行 = false;
				微信.退出所有微信(true);
				Def.执行(() => Def.收款语音托盘?.Dispose());
				Environment.Exit(0);
			}
			catch (Exception ex)
			{
				MessageBox.Show("卸载失败" + ex.Message);
			}
		}

		private void Button1_Click_1(object sender, EventArgs e)
		{
			卸载();
		}

		private void comboBox播报人_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((sender as ComboBox).Focused)
			{
				try
				{ 软件设置.播报人 = a语音.语音合成人.名称 = (sender as ComboBox).Text; 测试语音(); }
				catch (Exception ex) { }
			}
		}

		void button5_Click_1(object sender, EventArgs e)
		{
			Process.Start(软件目录);
		}

		void TrackBar1_ValueChanged(object sender, EventArgs e)
		{
			if ((sender as Control).Focused)
				更新字体大小();
		}

		void 更新字体大小()
		{
		}
		


		private void Button11_Click_1(object sender, EventArgs e)
		{
			软件设置.字体大小 += 3;
			更新字体大小();
		}

		private void 无焦点按钮1_Click(object sender, EventArgs e)
		{
			// Shrinking stops below 5: 5 becomes 2, after which any further click is ignored.
			if (软件设置.字体大小 < 5) return;
			软件设置.字体大小 -= 3;
			更新字体大小();
		}

		void Button11_Click_2(object sender, EventArgs e)
		{
			// When owner settings require scanning the shop's QR code, only a hint is shown, and
			// it differs depending on whether WeChat has started.
			if (软件设置.只能扫收款二维码打开店主设置)
			{
				if (!微信.微信已启动)
					提醒("请先成功启用微信!");
				else
					提醒("请使用微信扫一扫自己店铺里的收款二维码!");
			}
			else
				打开店主设置();

		}


		void CheckBox5_CheckedChanged(object sender, EventArgs e)
		{
			if ((sender as Control).Focused)
				if (!(sender as CheckBox).Checked)
				{
					提示("语音已关闭!");
					a语音.清空();
				}
				else 提醒("语音已开启");
		}

		void ComboBox5_TextChanged_1(object sender, EventArgs e)
		{
			if ((sender as Control).Focused)
			{
				收款播报.完成付款时提示语s.set((sender as Control).Text);
			}
		}

		void ComboBox2_TextChanged(object sender, EventArgs e)
		{
			if ((sender as Control).Focused)
			{			
				收款播报.开始支付提示语s.set((sender as Control).Text);
			}
		}

		void PictureBox3_Click(object sender, EventArgs e)
		{

			try
			{ if (在线服务.登陆值 == null)
				Process.Start("https://group.example/join");
			else Process.Start(在线服务.登陆值.联系方式链接);}
			catch (Exception ex) { }
		}

		private void Button7_Click_1(object sender, EventArgs e)
		{
			var f = new 收钱快报.窗口.充值卡号();
			f.Text = "转让会员";
			this.切换窗口(f);
		}

		private static void 事件_日期改变()
		{
			// Dates are refreshed only when 网络时间.更新NowDate is true, and failures are logged.
			if (!网络时间.更新NowDate) return;
			try
			{
				Def.主数据表格.刷新日期();
			}
			catch (Exception ex)
			{
				公共功能.记录异常(ex);
			}
		}

		/// <summary>
		/// 定时执行事件
		/// </summary>
		void 定期_Tick(object sender, EventArgs e)
		{
			// After the scheduled work, the usage period is counted down locally by the timer
			// interval. An Interval of 1000 subtracts one second per tick.
			检查执行定期事件();
			if (在线服务.t登陆值 != null)
				在线服务.登陆值.使用期 = 在线服务.登陆值.使用期.Add(TimeSpan.FromMilliseconds(-(sender as System.Windows.Forms.Timer).Interval));
		}

		/// <summary>
		/// 检查执行定期事件;
		/// </summary>
		void 检查执行定期事件()
		{
			事件_日期改变();
			定时事件.执行();
			// The cursor 定期事件s_i wraps to 0 past the end, and only the entry under it is checked
			// on each tick. An entry that is not yet due holds the cursor in place until it
			// becomes due.
			if (定期事件s.Count > 0)
			{
				if (定期事件s_i >= 定期事件s.Count)
					定期事件s_i = 0;
				var 当前定期事件 = 定期事件s[定期事件s_i];
				if (当前定期事件.执行时间 <= 网络时间.Now)
				{
					try
					{ 当前定期事件.事件(当前定期事件.参数); }
					catch (Exception ex)
					{ 公共功能.记录异常(ex); }
					// A one-shot entry is removed without moving the cursor, so the next entry
					// slides into its slot. A repeating entry is rescheduled from now, and the
					// cursor advances.
					if (当前定期事件.时间间隔 == default(TimeSpan))
						定期事件s.Remove(当前定期事件);
					else
					{
						当前定期事件.执行时间 = 网络时间.Now + 当前定期事件.时间间隔;
						定期事件s_i++;
					}
				}
			}
		}

		/// <summary>
		/// 增加事件时间,如果该事件不存在,则添加
		/// </summary>
		public void 增加事件时间(TimeSpan 时间间隔, Action<Object> 事件, object 参数 = null)
		{
			// An existing entry only has its execution time moved to now plus 时间间隔, keeping its
			// interval and argument. A missing entry is added as a one-shot.
			var d = 查找事件(事件);
			if (d != null)
				d.执行时间 = 网络时间.Now + 时间间隔;
			else
				添加定时事件(网络时间.Now + 时间间隔, default(TimeSpan), 事件, 参数);
		}

		/// <summary>
		/// 在计时器下次运行时执行事件
		/// </summary>
		public void 定时执行(int t, Action 事件)
		{
			// t is read as ticks of 100 ns, so small values are due on the next check. The stored
			// delegate is a new wrapper, so 查找事件 and 删除事件 cannot find it through the original
			// Action.
			添加事件(TimeSpan.FromTicks(t), a => 事件(), null);
		}

		public void 添加事件(TimeSpan 时间间隔, Action<Object> 事件, object 参数)
		{
			添加定时事件(网络时间.Now + 时间间隔, default(TimeSpan), 事件, 参数);
		}

		public void 添加定时事件(string 名称, DateTime 时间, TimeSpan 时间间隔, Action<Object> 事件, object 参数 = null)
		{
			var ts = 添加定时事件(时间, 时间间隔, 事件, 参数);
			ts.名称 = 名称;
		}

		public 定期事件 查找事件(Action<Object> 事件)
		{
			// Delegates compare equal when their target and method match, and only the first match
			// is returned.
			return 定期事件s.Find(s => s.事件 == 事件);
		}

		public 定期事件 添加定时事件(DateTime 时间, Action<Object> 事件, object 参数)
		{
			return 添加定时事件(时间, default(TimeSpan), 事件, 参数);
		}

		public 定期事件 添加定时事件(DateTime 时间, TimeSpan 周期间隔, Action<Object> 事件, object 参数)
		{
			int i = 0;
			for (; i < 定期事件s.Count; i++)
			{
				if (时间 < 定期事件s[i].执行时间)
				{
					break;
				}
			}
			// A zero 周期间隔 makes the entry one-shot; the entry is appended at the end of 定期事件s.
			定期事件 e = new 定期事件 { 事件 = 事件, 执行时间 = 时间, 参数 = 参数, 时间间隔 = 周期间隔 };

			定期事件s.Insert(定期事件s.Count, e);
			return e;
		}

		public void 删除事件(Action<Object> 事件)
		{
			// Removes only the first match, and does nothing when there is no match.
			int i = 定期事件s.FindIndex(a => a.事件 == 事件);
			if (i < 0)
				return;
			定期事件s.RemoveAt(i);
		}

		public void 删除事件(string 名称)
		{
			int i = 定期事件s.FindIndex(a => a.名称 == 名称);
			if (i < 0)
				return;
			定期事件s.RemoveAt(i);
		}

		private void 增强显示效果ToolStripMenuItem_Click(object sender, EventArgs e)
		{

		}

		private void ComboBox6_Enter(object sender, EventArgs e)
		{
			// The list is rebuilt each time the box gains focus, so newly attached ports appear. A
			// ManagementException shows a no-port message.
			comboBox6.Items.Clear();
			try
			{
				comboBox6.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
			}
			catch (System.Management.ManagementException)
			{
				MessageBox.Show("未发现端口");
			}
		}

		private void ComboBox6_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (软件设置.POS顾客显示器)
				CustomerDisplay.创建((sender as Control).Text);
		}
		private void CheckBox11_CheckedChanged(object sender, EventArgs e)
		{
			if ((sender as Control).Focused)
				if ((sender as CheckBox).Checked)
				{
					CustomerDisplay.创建(软件设置.客显端口);
					try
					{
						// The indicator state cycles through 48 to 52. A counter of 7 gives 7 % 5
						// + 48 = 50, and the counter increases with each test.
						CustomerDisplay.display.DisplayData("0.01", (指示灯状态)(客显测试++ % 5 + 48));
					}
					catch (Exception ex)
					{
						公共功能.提醒("创建客显金额端口" + 软件设置.客显端口 + "失败");
						公共功能.提示(ex.Message);
					}
				}
		}

		public string 取支付宝收款码()
		{
			// The merged-code tab is selected first. Getting the text may prompt for an image, and
			// the method returns null when there is no text or the user declines.
			选项卡.SelectedTab = tabPage合并码;
			var 支付宝收款码文本 = 取支付宝收款码文本();
			if (文本.is空(支付宝收款码文本))
				return null;
			// If 信息框 returns false, nothing is returned for upload.
			if (!信息框("是否上传当前支付宝收款码,用于扫码提示?"))
				return null;
			return 支付宝收款码文本;
		}

		private void Button17_Click(object sender, EventArgs e)
		{ 选择支付宝收款码图片(); }

		string 选择收款码(string 类型)
		{
			// Returns "" when the merged-code group is hidden or no file exists. If the dialog
			// gives no image, the file is loaded.
			if (!groupBox合并收款码.Visible)
				return "";
			var f = new 选择文件(类型);
			切换窗口(f);
			if (f.image == null)
			{
				if (!File.Exists(f.FileName))
					return "";
				f.image = System.Drawing.Image.FromFile(f.FileName);
			}
			var r = BarQrCodeHelper.DecodeBarQrCode((Bitmap)f.image);
			if (文本.is非空(r))
			{
				// A decoded image is saved as 收款码\原始<类型>收款码.jpeg in the current directory; for 微信
				// this gives 收款码\原始微信收款码.jpeg. That is the file 识别文件收款码文本 reads back later.
				Directory.CreateDirectory(@".\收款码");
				var s = Path.Combine("收款码", "原始" + 类型 + "收款码.jpeg");
				f.image.Save(s, System.Drawing.Imaging.ImageFormat.Jpeg);
			}
			else 提醒("未识别到二维码!");
			销毁合并收款码说明TextBox();
			return r;
		}

		private void 选择微信收款码图片()
		{
			var r = 选择收款码("微信");
			
			刷新微信收款码显示();
			// Only "" skips saving. An unexpected prefix only triggers a warning, and the text is
			// still stored.
			if (r == "")
				return;

			if (!r.StartsWith("wxp://",StringComparison.CurrentCultureIgnoreCase)
				&& !r.StartsWith("https://payapp", StringComparison.CurrentCultureIgnoreCase))
			{
				MessageBox.Show("此图片不是一般微信收款码");
			}
			软件设置.微信收款码文本 = r;
		}

		private string 取微信收款码文本()
		{
			// The lookup order is the saved setting, then the stored JPEG, then asking the user,
			// which happens only while the merged-code group is visible.
			if (文本.is空(软件设置.微信收款码文本))
			{
				软件设置.微信收款码文本 = 识别文件收款码文本("微信");
				if (文本.is空(软件设置.微信收款码文本))
				{
					if (!groupBox合并收款码.Visible)
						return null;
					选择微信收款码图片();
				}
			}
			return 软件设置.微信收款码文本;
		}

		private string 取支付宝收款码文本()
		{
			if (文本.is空(软件设置.支付宝收款码文本))
			{
				软件设置.支付宝收款码文本 = 识别文件收款码文本("支付宝");
				if (文本.is空(软件设置.支付宝收款码文本))
				{
					if (!groupBox合并收款码.Visible)
						return null;
					选择支付宝收款码图片();
				}
			}
			return 软件设置.支付宝收款码文本;
		}

		private string 识别文件收款码文本(string lx)
		{
			var o = 读取图片(@".\收款码\原始" + lx + "收款码.jpeg");
			if (o == null) return null;
			var f = BarQrCodeHelper.DecodeBarQrCode((Bitmap)o);
			return f;
		}

		public bool 选择合并收款码图片()
		{
			var r = 选择收款码("合并码");
			// Returns false with a hint when no QR code was decoded.
			if (文本.is空(r))
			{
				提醒("此图片没有二维码");
				return false;
			}
			刷新合并收款码显示();
			return true;
		}

		private void 选择支付宝收款码图片()
		{
			var r = 选择收款码("支付宝");
			刷新支付宝收款码显示();
			if (r == "")
				return;

			if (!r.StartsWith("https://qr.alipay.com", StringComparison.CurrentCultureIgnoreCase))
			{
				提醒("此图片不是支付宝收款码");
			}
			软件设置.支付宝收款码文本 = r;
		}

		void 刷新微信收款码显示()
		{
			if (文本.is空(软件设置.微信收款码文本))
			{
				软件设置.微信收款码文本 = 识别文件收款码文本("微信");
			}
			Image im = null;
			// With 使用原始收款码 the saved JPEG is shown. Otherwise a 200×200 code with a logo is
			// generated, and the method returns early, leaving the picture unchanged, when there
			// is no text.
			if (软件设置.使用原始收款码)
			{
				if (File.Exists(@".\收款码\原始微信收款码.jpeg"))
					im = 读取图片(@".\收款码\原始微信收款码.jpeg");
			}
			else 
			{
				if (文本.is空(软件设置.微信收款码文本)) return;
				im = BarQrCodeHelper.生成二维码(软件设置.微信收款码文本, 资源.微信, 200, 200);
			}
			
			pictureBox微信收款码.Image = im;
			// The caption tells whether an image is present; the Alipay version below always shows
			// 更换收钱码.
			if (im == null)
				button微信收款码.Text = "选择微信收钱码";
			else button微信收款码.Text = "更换收钱码";
		}

		private void 更新支付宝收款码()
		{
			if (文本.is空(取支付宝收款码文本()))
				return;
			刷新支付宝收款码显示();
		}

		void 刷新支付宝收款码显示()
		{
			if (文本.is空(软件设置.支付宝收款码文本))
			{
				软件设置.支付宝收款码文本 = 识别文件收款码文本("支付宝");
			}
			Image im = null;
			if (软件设置.使用原始收款码)
			{
				if (File.Exists(@".\收款码\原始支付宝收款码.jpeg"))
					im = 读取图片(@".\收款码\原始支付宝收款码.jpeg");
			}
			else
			{
				if (文本.is空(软件设置.支付宝收款码文本)) return;
				im = BarQrCodeHelper.生成二维码(软件设置.支付宝收款码文本, 资源.支付宝, 200, 200);
			}
			pictureBox支付宝收款码.Image = im;
			button支付宝收款码.Text = "更换收钱码";
		}

	}
}
