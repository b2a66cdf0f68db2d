/*
 * Runs the program's background work: a server heartbeat, the expiry check and the download and
 * install of new versions. The static constructor starts the heartbeat once on a background thread
 * and hooks session ending. 检查更新软件 fetches version info, installs a package left from before,
 * otherwise downloads one and shows the upgrade control, forcing the install for forced types or
 * while the membership is expired. 启动升级 writes "启动升级" into the 安装状态 setting before it launches the
 * installer, so the next start clears that marker and deletes the package. The flags 正在检查更新,
 * 正在执行更新软件 and 正在下载软件 keep these steps from overlapping.
 */
using System;
using System.Linq;
using System.Net;  
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Security.Principal;
using System.Runtime.InteropServices;
using 收钱快报.ServiceReference2;
using 收钱快报.窗口;

namespace 收钱快报
{
	public static class 软件运行
	{
		public const string 版本号 = "1.5.23.57";
		/// <summary>
		/// Cached latest-version info, filled on first need by 取当前安装包路径 and 下载安装包 and refreshed by
		/// 检查更新软件.
		/// </summary>
		public static 最新版本信息类 最新版本信息;


		public delegate bool ConsoleDelegate(关机类型 type);
		[DllImport("kernel32.dll")]
		static extern bool SetConsoleCtrlHandler(Delegate HandlerRoutine, bool add);
		/// <summary>
		/// The values match the Windows console control codes for close, logoff and shutdown.
		/// </summary>
		public enum 关机类型
		{
			关闭事件 = 2,
			注销事件 = 5,
			关机事件 = 6
		}

		/// <summary>
		/// It stops the main loop, exits WeChat and quits, and returning true reports the event as
		/// handled.
		/// </summary>
		static bool 关机事件(关机类型 type)
		{
			主窗口类.正常运行 = false;
			微信.退出微信s();
			主窗口类.Def.退出软件();
			return true;
		}

		/// <summary>
		/// It only clears the running flag and shows a notice, without cancelling the session end.
		/// </summary>
		static void SystemEvents_SessionEnding(object sender, Microsoft.Win32.SessionEndingEventArgs e)
		{
			公共功能.提示("正在关机");
			主窗口类.正常运行 = false;
		}

		static 软件运行()
		{
			正在下载软件 = 0;
			更新设置();

			功能函数.唯一后台线程(连接服务器心跳);

			Microsoft.Win32.SystemEvents.SessionEnding += new Microsoft.Win32.SessionEndingEventHandler(SystemEvents_SessionEnding);
		}

		private delegate void 委托函数();

		/// <summary>
		/// It polls once a minute until a login exists, then beats while 登陆值 stays non-null. It
		/// stops once 主窗口心跳 returns false, while an exception from that call is ignored. Any other
		/// failure is logged and retried after a minute.
		/// </summary>
		static void 连接服务器心跳()
		{
			do
			{
				Thread.Sleep(TimeSpan.FromMinutes(1));
			} while (在线服务.t登陆值 == null);

			while (在线服务.登陆值 != null)
			{
				try
				{
					收钱快报服务.心跳();
					try
					{
						if (在线服务.主窗口心跳() == false)
							return;
					}
					catch (Exception ex)
					{
					}
					// The interval has a floor of one minute, so a server value of 30000 ms
					// becomes 60000.
					if (在线服务.登陆值.心跳时间间隔 < 60000)
						在线服务.登陆值.心跳时间间隔 = 60000;
					Thread.Sleep(在线服务.登陆值.心跳时间间隔);
				}
				catch (Exception ex)
				{
					公共功能.记录异常(ex);
					Thread.Sleep(TimeSpan.FromMinutes(1));
				}
			}
		}

		static void 更新设置()
		{
			try
			{

			}
			catch (Exception ex)
			{
				公共功能.记录异常(ex);
			}
		}

		/// <summary>
		/// In 授权模式 the program never expires, and otherwise having no login counts as expired, as
		/// does a negative usage period.
		/// </summary>
		public static bool 到期()
		{
			if (公共功能.授权模式) return false;
			if ( 在线服务.登陆值 == null || 在线服务.登陆值.使用期 < TimeSpan.Zero)
			{
				return true;
			}
			else
				return false;
		}

		public static string 当前安装包路径;
		static bool 正在检查更新;
		static bool 正在执行更新软件;
		static int 正在下载软件;

		/// <summary>
		/// When the package is missing, existing exe files are first moved into a 历史版本 folder, with
		/// errors ignored, before a modal download. The path is returned either way.
		/// </summary>
		public static string 更新下载()
		{
			当前安装包路径 = 取当前安装包路径();
			if (File.Exists(当前安装包路径) == false)
			{
				try
				{
					DirectoryInfo 安装包目录=new DirectoryInfo(Path.GetDirectoryName(当前安装包路径));
					String 新路径 = 安装包目录.FullName + "\\历史版本\\";
					if (Directory.Exists(新路径) == false)
						Directory.CreateDirectory(新路径);
					foreach (var item in 安装包目录.GetFiles("*.exe"))
					{
						File.Move(item.FullName, 新路径 + item.Name);
					}
				}
				catch (Exception ex)
				{
				}
				进度条 下载进度条 = new 进度条(new Uri(最新版本信息.安装包路径), 当前安装包路径);
				下载进度条.ShowDialog();
			}
			return 当前安装包路径;
		}

		/// <summary>
		/// It starts the installer and waits for it to go idle plus one second before the program
		/// quits and WeChat is killed. If the start fails, the package is deleted so that 更新下载 or
		/// 下载安装包 fetches it again.
		/// </summary>
		static bool 安装安装包(String 路径)
		{
			if (File.Exists(路径))
			{
				try
				{
					var ps=Process.Start(路径);
					功能函数.等待进程空闲(ps);
					Thread.Sleep(1000);
					主窗口类.Def.退出软件();
					功能函数.杀死所有进程("WeChat");
					return true;
				}
				catch (Exception ex)
				{
					try
					{
						File.Delete(路径);
					}
					catch (Exception ex1)
					{
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// The modal download finishes before the busy flag clears and the install starts.
		/// </summary>
		static void 更新(String 安装包路径, String 路径)
		{
			进度条 下载进度条 = new 进度条(new Uri(安装包路径), 路径);
			下载进度条.ShowDialog();
			正在执行更新软件 = false;
			安装安装包(路径);
		}

		/// <summary>
		/// The file name carries the version and the WeChat id, e.g.
		/// 收钱快报安装包&lt;version&gt;[&lt;id&gt;].exe under .\软件安装包, so a new version or account needs
		/// a new file.
		/// </summary>
		static string 取当前安装包路径()
		{
			if (最新版本信息 == null)
				最新版本信息 = 在线服务.取最新版本信息();
			string s = "收钱快报" + "安装包" + 在线服务.版本号tostring(最新版本信息.版本号) + "[" + 微信.微信号 + "].exe";
			return Directory.GetCurrentDirectory() + "\\软件安装包\\" + s;
		}

		public static Object 读配置项(String name)
		{
			return 基础功能.读注册项值("RALVANEX", name);
		}
		public static Object 写配置项(String name, Object v)
		{
			return 基础功能.写注册项值("RALVANEX", name, v);
		}

			/// <summary>
			/// On the start after an upgrade it clears the marker and deletes the package.
			/// Otherwise, given a package plus auto-update or expiry, it asks the user and returns
			/// true only when the installer launched.
			/// </summary>
			public static bool 启动升级(bool 自动更新)
			{
				String 安装状态 = 读配置项("安装状态") as String;
				if ("启动升级".Equals(安装状态))
				{
					写配置项("安装状态", "");
					if (!String.IsNullOrEmpty(当前安装包路径))
					File.Delete(当前安装包路径);
				}
				else if (File.Exists(当前安装包路径) && (自动更新 || 到期()))
				{
					if (主窗口类.信息框(最新版本信息.信息 + ",是否安装新版本?"))
					{
						写配置项("安装状态", "启动升级");
						{
							if (安装安装包(当前安装包路径))
								return true;
						}
					}
					else
					{
						写配置项("安装状态", "");
					}

				}
				return false;
			}

		/// <summary>
		/// It returns 1 when an update is already running and 2 after the download and install
		/// attempt, and the spoken notice plays in both cases.
		/// </summary>
		public static int 执行更新软件()
		{
			主窗口类.a语音.添加("正在下载安装包,请稍后!");
			if (正在执行更新软件) return 1;
			正在执行更新软件 = true;

			当前安装包路径 = 取当前安装包路径();
			更新(最新版本信息.安装包路径, 当前安装包路径);
			return 2;
		}

		/// <summary>
		/// It returns 1 when an installer launched, otherwise the result of a full check.
		/// </summary>
		public static int 手动更新软件()
		{
			if (启动升级(true) == false)
			{
				return 检查更新软件();
			}
			return 1;		
		}

		/// <summary>
		/// It returns 0 when busy, without info, after installing a left package, when up to date
		/// or on error, and 2 otherwise.
		/// </summary>
		public static int 检查更新软件()
		{
			if (正在检查更新) return 0;
			正在检查更新 = true;
			try
			{
				最新版本信息 = 在线服务.取最新版本信息(); if (最新版本信息 == null) return 0;
				if (安装已下载的更新软件())
				{
					主窗口类.Def.退出软件();
					return 0;
				}

				if (在线服务.版本号 >= 最新版本信息.版本号) return 0;

				// An empty type lets the Contains checks below run without a null.
				if (最新版本信息.类型 == null) 最新版本信息.类型 = "";
				下载安装包();
				if (最新版本信息.类型.Contains("强制"))
				{
					if (启动升级(true))
						return 2;
				}
				
				// UI changes go through 开始执行 on the main window.
				主窗口类.Def.开始执行(() =>
				{
					主窗口类.Def.checkBox禁止自动更新.Visible = 主窗口类.软件设置.禁止自动更新 == false;
					主窗口类.Def.升级控件.Show();
					if (最新版本信息.类型.Contains("测试"))
						主窗口类.Def.软件运行容器.Controls.Add(主窗口类.Def.升级控件);
				});

				// While the member stays expired after each recharge prompt, it retries the
				// install until one launches.
				while (到期充值到期("软件会员已到期!\r\n如果要阻止更新请充值!"))
				{
					if (启动升级(true))
					{
						break;
					}
				}
				return 2;
			}
			catch (Exception ex)
			{
				公共功能.记录异常(ex);
			}
			finally
			{
				正在检查更新 = false;
			}
			return 0;
		}


		/// <summary>
		/// If the stored 版本号 is unreadable, 0 is used, so this run counts as newer. A newer version
		/// resets the install state and records itself. An older one than the latest tries the
		/// install, with auto-update unless it is disabled. The start count below only grows on the
		/// newer-version path.
		/// </summary>
		public static bool 安装已下载的更新软件()
		{
			 try
			 {
				 int i = 0;
				 try
				 {
					 i = Convert.ToInt32(读配置项("版本号"));
				 }
			     catch { }
				 if (在线服务.转换版本号(在线服务.软件版本号) > i)
				 {
					 写配置项("安装状态", "");
					 写配置项("版本号", 在线服务.转换版本号(在线服务.软件版本号));
				 }
				 else if (在线服务.转换版本号(在线服务.软件版本号) < 最新版本信息.版本号)
				 {
					 当前安装包路径 = 取当前安装包路径();
					 return 启动升级(!微信支付宝收款语音播报.Properties.Settings.Default.禁止自动更新);
				 }
				 else
					 return false;
    			 try
				 {
					 软件启动次数 = Convert.ToInt32(读配置项("软件启动次数"));
				 }
			     catch { }
				 软件启动次数++;
				 写配置项("软件启动次数", 软件启动次数);
				
			 }
			 catch (Exception ex)
			 {
				 公共功能.记录异常(ex);
			 }
				
			return false;
		}

		public static int 软件启动次数;

		/// <summary>
		/// The download runs in the calling thread. For an "一次" type the message shows only right
		/// after a fresh download, a "测试" type never shows it here, and other types show it every
		/// time.
		/// </summary>
		public static void 下载安装包()
		{
			if (正在下载软件 > 0)
			{
				主窗口类.提示("后台正在下载新版本安装包");
				return;
			}
			try
			{
				if (最新版本信息 == null)
					最新版本信息 = 在线服务.取最新版本信息();
				if (在线服务.版本号 >= 最新版本信息.版本号) return;
				正在下载软件++;
				当前安装包路径 = 取当前安装包路径();
				if (File.Exists(当前安装包路径) == false)
				{
					主窗口类.提示("后台正在下载新版本安装包");
					Directory.CreateDirectory(".\\软件安装包");
					new WebClient().DownloadFile(new Uri(最新版本信息.安装包路径), 当前安装包路径);
					if (最新版本信息.类型.Contains("一次"))
					{
						主窗口类.提示(最新版本信息.信息);
						return;
					}
				}
				if (最新版本信息.类型.Contains("测试") == false && 最新版本信息.类型.Contains("一次") == false)
					主窗口类.提示(最新版本信息.信息);
			}
			catch (Exception ex)
			{
				公共功能.记录异常(ex);
			}
			finally
			{
				正在下载软件--;
			}
		}
		static bool 正在充值窗口;

		static void 充值卡号窗口() { 主窗口类.Def.切换窗口<充值卡号>(); }

		/// <summary>
		/// Callers other than the first sleep in three-second steps until the open recharge window
		/// clears the flag. The paid mode opens 充值, and the other mode opens the card-number form.
		/// </summary>
		internal static void 充值()
		{
			if (在线服务.id == null)
			{
				主窗口类.提醒("账户未登录,无法充值");
			}
			else if (正在充值窗口 == false)
			{
				 正在充值窗口 = true;
				 if(主窗口类.默认收费)
					主窗口类.Def.执行(() => { 主窗口类.Def.切换窗口<充值>(); });
				else  主窗口类.Def.执行(充值卡号窗口);
				正在充值窗口 = false;
			}
			else
			{
				while (正在充值窗口) System.Threading.Thread.Sleep(3000);
			}
		}

		/// <summary>
		/// Without a login it pumps messages every 100 ms until login ends, returning true (still
		/// expired) if the program stops meanwhile.
		/// </summary>
		public static bool 到期充值到期(string s)
		{
			if (在线服务.登陆值 == null)
			{
				while (在线服务.No登陆)
				{
					if (主窗口类.正常运行 == false) return true;
					Thread.Sleep(100);
					Application.DoEvents();
				}
			}
			return 充值(s);
		}

		/// <summary>
		/// It returns false once not expired, and otherwise prompts, opens recharge and logs in
		/// again before it reports expiry.
		/// </summary>
		public static bool 充值(string s)
		{
			if (到期() == false) return false;
			主窗口类.提醒(s);
			充值();
			if (到期() == false) return false;
			主窗口类.重新登录();
			return 到期();
		}
	}
}
