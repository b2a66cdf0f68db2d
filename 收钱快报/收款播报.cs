/*
 * Turns incoming WeChat message text into payment records, spoken prompts and on-screen notices,
 * and forwards finished records to a configured HTTP endpoint. 微信消息处理类 parses each message.
 * Scan-status messages go through 处理PayMsgType, which tracks in-progress payers in 正在付款.List,
 * where a background thread handles timeouts. Other notices go through field extraction into
 * 生成收款记录, which passes records to 收款记录处理队列. 收款通道列表 keeps one row per message title and sender,
 * stored locally and uploaded to the online service. 发送收款记录 serialises records as form data with
 * renamed keys and an optional MD5 signature, and 反发送 reverses that on the receiving side. The
 * parser keeps its working values in static fields shared between calls.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using 微信支付宝收款语音播报.Properties;
using static 收钱快报.功能函数;
using 收钱快报.ServiceReference2;
using SQLite;
using 顾客ID = System.UInt64;

namespace 收钱快报
{
	public static class 收款播报
	{
		/// <summary>
		/// Type given to a WeChat scan payment once 处理PayMsgType sees status "1".
		/// </summary>
		public const string 类型微信收款到账 = "微信收款到账";
		public static notify 收款notify;

		public static onlineStatus 运行状态通知;
		/// <summary>
		/// Created once by 初始化; a later 初始化 keeps this object and only resets its customer list to
		/// null.
		/// </summary>
		public static 使用软件的店铺 店铺;
		public static 发送收款记录 a发送收款记录;

		public static void 提示(string 提示信息)
		{
			主窗口类.提示(提示信息);
		}

		/// <summary>
		/// Prefers the customer's avatar for the notice and falls back to the image for the
		/// record's type when there is no customer or no avatar.
		/// </summary>
		public static void 提示(string 提示信息, 收款记录类 收款记录)
		{
			if(收款记录.顾客 != null && 收款记录.顾客.头像 != null)主窗口类.提示(提示信息, 收款记录.顾客.头像);
				else 主窗口类.提示(提示信息, 收款记录.类型图像);
		}

		/// <summary>
		/// Order matters: the nickname is read first (which also marks the customer active), then
		/// the customer is marked as a failed payment, then the interface is told, then the cancel
		/// is announced. With no customer the nickname is null.
		/// </summary>
		public static void 取消扫码通知(收款记录类 收款记录)
		{
			string 顾客昵称 = 收款记录.顾客?.返回昵称并设置活跃();
			
			收款记录.顾客?.付款失败();
			接口实现.取消扫码通知((float)收款记录.金额, 收款记录.wxid, 顾客昵称);
			播报取消扫码(顾客昵称, 收款记录);
		}

		/// <summary>
		/// When showing customer nicknames is off, the record type replaces the nickname in the
		/// on-screen text. Errors from the customer nickname announcement are swallowed so the
		/// spoken cancel prompt is still queued.
		/// </summary>
		public static void 播报取消扫码(string 昵称, 收款记录类 收款记录)
		{
			if(Settings.Default.显示顾客网名 == false)
				昵称 = 收款记录.类型;
			提示(昵称 + ":取消付款", 收款记录);
			try
			{
				收款记录.顾客?.播报(Settings.Default.报会员昵称 || Settings.Default.取消扫码时播报顾客昵称);
			}
			catch(Exception)
			{
			}

			string 提示语 = 主窗口类.软件设置.微信取消付款提示语;
			// The configured cancel prompt uses WeChat wording; for Alipay records every "微信" in
			// it is swapped for "支付宝".
			if(收款记录.类型.Contains("支付宝"))
				提示语 = 提示语.Replace("微信", "支付宝");
			主窗口类.a语音.添加(提示语);
		}

		public static void 播报扫码(string 昵称, 收款记录类 收款记录)
		{
			string 付款提示语 = 开始支付提示语s.get();

			// A customer with reminders on who began paying more than 10 minutes ago (network
			// time) gets the reminder sound, and the 补单 prompt replaces the random start prompt.
			// Otherwise the scan sound plays only when sound effects are enabled.
			if(收款记录.顾客 != null && 收款记录.顾客.漏单提醒 && (网络时间.Now - 收款记录.顾客.开始付款时间).TotalMinutes > 10)
			{
				主窗口类.a语音.添加(语音.提醒音效);
				付款提示语 = Settings.Default.补单提示语;
			}
			else
			if(主窗口类.软件设置.播报音效)
				主窗口类.a语音.添加(语音.扫码音效);

			bool 是支付宝 = false;
			if(收款记录.类型.Contains("支付宝"))
			{
				是支付宝 = true;
			}

			// Example with nicknames shown, nickname "A", amount 12.5 and 2 earlier payments:
			// "A:(12.50元)第3次付款". With two payers and the multi-payer reminder on, "2位顾客正在付款:" is
			// put in front. With nicknames hidden, the record's note, message or summary is used
			// instead.
			string 通知文字 = "";
			if(!Settings.Default.显示顾客网名)
				通知文字 = 收款记录.备注或留言或汇总;
			else if(文本.is非空(昵称))
				通知文字 = 昵称 + ":";

			if(收款记录.金额 != 0)
				通知文字 += string.Format("({0:0.00}元)",收款记录.金额);
			if(收款记录.顾客 != null)
				通知文字 += string.Format("第{0}次付款", 收款记录.顾客?.付款次数总计 + 1);

			int 付款人数 = 正在付款.List.Count;
			if(Settings.Default.多位顾客付款时提醒 && 付款人数 > 1)通知文字 = string.Format("{0}位顾客正在付款:", 付款人数) + 通知文字;
			// Only Alipay gets fallback text; a WeChat scan with nothing to show keeps an empty
			// notice.
			if(通知文字 == "")
			{
				if(是支付宝)
					通知文字 = "支付宝正在扫码";
			}

			提示(通知文字, 收款记录);
			if(Settings.Default.多位顾客付款时提醒 && 付款人数 > 1)
			{
				主窗口类.a语音.添加(string.Format("现在有{0}位顾客正在付款", 付款人数));
			}

			try
			{

				收款记录.顾客?.开始付款(Settings.Default.报会员昵称);

				// When 软件运行.到期() is true a welcome line is queued, and a start prompt that itself
				// begins with "欢迎" is then dropped so the welcome is not said twice.
				if(软件运行.到期())
				{
					主窗口类.a语音.添加("欢迎使用 收钱快报");
					if(付款提示语.StartsWith("欢迎")) return;
				}

				if(是支付宝)
					付款提示语 = 付款提示语.Replace("微信", "支付宝");
				主窗口类.a语音.添加(付款提示语);
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Blocks in 在线服务.等待登陆 until the online login completes, and only then opens the default
		/// WeChat and the extra instances.
		/// </summary>
		internal static void 启动微信消息监控程序()
		{

			微信.设置状态仅("等待软件登陆");

			在线服务.等待登陆();

			微信.设置状态仅("正在启动微信功能");

			微信.设置状态仅("正在打开默认微信");
			微信.打开默认微信();
			微信.多开自动打开微信();


		}

		/// <summary>
		/// Tries each field name in order and returns the first non-empty value, or "" when none
		/// match or no names are given.
		/// </summary>
		public static string 取字段(this string 消息文本, params string[] 名称)
		{
			foreach(var 字段名 in 名称)
			{
				string 值 = 取字段(消息文本, 字段名);
				if(值 != "") return 值;
			}
			return "";
		}

		/// <summary>
		/// Lookup order for one name: a "name]" tag followed by a CDATA word, then the "[name"
		/// form, then "name:" with an ASCII colon, then a full-width colon, then the bare name. The
		/// last three end at any of 字段结尾符号s with the same limit. The result is trimmed.
		/// </summary>
		public static string 取字段(this string 消息文本, string 名称)
		{
			string 值 = 文本.取之后中间字段计算字段末尾位置(消息文本, 名称 + "]", "<word><![CDATA[", "]");
			if(值 == "")
				值 = 文本.取之后中间字段计算字段末尾位置(消息文本, "[" + 名称, "<word><![CDATA[", "]");
			if(值 == "")
				值 = 文本.取中间字段(消息文本, 名称 + ":", 字段结尾符号s, 100);
			if(值 == "")
				值 = 文本.取中间字段(消息文本, 名称 + "：", 字段结尾符号s, 100);
			if(值 == "")
				值 = 文本.取中间字段(消息文本, 名称, 字段结尾符号s, 100);
			return 值.Trim();
		}

		public static void 退出()
		{
			// Clearing 微信.继续 is the stop signal for the WeChat side.
			微信.继续 = false;
		}

		/// <summary>
		/// At most 5 attempts one second apart, stopping at the first "ok" reply. Exceptions are
		/// logged and count as failed attempts. After five failures the method returns without
		/// reporting.
		/// </summary>
		public static void 发送通知(收款记录类 item)
		{
			int 次数 = 0;
			while(次数++ < 5)
			{
				try
				{
					if(发送通知一次(item) == "ok")
						return;
				}
				catch(Exception ex)
				{
					公共功能.记录异常(ex, "");
				}
				Thread.Sleep(1000);
			}
		}

		public static string 发送通知一次(收款记录类 item)
		{
			// Form keys are sj, nc, lx, je, id, dh and bz. The key field is the MD5 of the same
			// values joined with no separators, leaving out the note. Values are not URL-encoded;
			// only spaces become '+', which form decoding reads back as spaces.
			string data = "sj=" + item.创建时间.ToString() + "&nc=" + item.付款方昵称 + "&lx=" + item.类型 + "&je=" + item.金额.ToString() + "&id=" + item.wxid + "&dh=" + item.订单号 + "&bz=" + item.备注;
			data = data + "&key=" + 功能函数.计算MD5(item.创建时间.ToString() + item.付款方昵称 + item.类型 + item.金额.ToString() + item.wxid + item.订单号);
			data = data.Replace(' ', '+');
			return post(Settings.Default.目标网址, data);
		}

		/// <summary>
		/// Keep-alive is off and redirects are followed; post1024 sends the body and reads the
		/// reply, and the request is aborted afterwards so its connection is not left open.
		/// </summary>
		public static string post(string u, string data)
		{
			var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(u);
			request.ContentType = "application/x-www-form-urlencoded;charset=UTF-8";
			request.AllowAutoRedirect = true;
			request.Method = "POST";
			request.Accept = "*/*";
			request.KeepAlive = false;
			string res = 功能函数.post1024(request, data);
			request.Abort();
			return res;
		}

		/// <summary>
		/// Shows and speaks the same text.
		/// </summary>
		internal static void 提醒(string v, 收款记录类 收款记录)
		{
			提示(v, 收款记录);
			主窗口类.a语音.添加(v);
		}

		/// <summary>
		/// Must run before records are processed, because it also initialises 收款记录处理队列.
		/// </summary>
		public static void 初始化()
		{
			if(店铺 == null)
				店铺 = new 使用软件的店铺();
			else
				店铺.店铺顾客.顾客s = null;
			收款记录处理队列.初始化();
		}

		/// <summary>
		/// One entry per payer currently in a scan. The static List is shared by the message parser
		/// and the timeout thread. 当前 holds the last payment confirmed by status "1", so a later
		/// arrival notice with the same amount is merged into it by 生成收款记录.
		/// </summary>
		public class 正在付款
		{
			public static 正在付款 当前;
			public static List<正在付款> List = new List<正在付款>();
			public 付款用户控件 控件;
			public DateTime 超时提醒时间;
			public 收款记录类 收款记录;

			/// <summary>
			/// Matches by 流水号 when the wxid is empty, otherwise by wxid. A newly made entry is not
			/// added to List here; callers use 添加.
			/// </summary>
			internal static 正在付款 FindOrNew(string 付款wxid, string 流水号)
			{
				正在付款 找到付款 = 文本.is空(付款wxid) ? List.Find(a => a.收款记录.流水号 == 流水号) : List.Find(a => a.收款记录.wxid == 付款wxid);
				if(找到付款 == null)
				{
					找到付款 = new 正在付款(new 收款记录类 { wxid = 付款wxid, 创建时间 = 网络时间.Now });
					找到付款.收款记录.流水号 = 流水号;
				}
				return 找到付款;
			}

			public static 正在付款 Find(string s)
			{
				return List.Find(i => i.收款记录.流水号 == s);
			}

			internal static 正在付款 FindByWxid(string 付款wxid)
			{
				return List.Find(i => i.收款记录.wxid == 付款wxid);
			}

			/// <summary>
			/// Does nothing when the timeout setting is 0 or below. Otherwise it starts 付款超时处理
			/// through 唯一后台线程 and sets the first reminder to now plus the timeout in seconds.
			/// </summary>
			internal void Run超时()
			{
				try
				{
					if(Settings.Default.付款超时时间 <= 0)
						return;

					功能函数.唯一后台线程(付款超时处理);
					this.超时提醒时间 = 网络时间.Now.AddSeconds((double)Settings.Default.付款超时时间);
				}
				catch(Exception ex)
				{
					公共功能.记录异常(ex, "");
				}
			}

			/// <summary>
			/// Terminates only because each 清除付款超时 call removes the item at index 0 from List.
			/// </summary>
			public static void 清除付款超时()
			{
				while(List.Count > 0)
				{
					var item = List[0];
					清除付款超时(item);
				}
			}

			/// <summary>
			/// Appends "超时" to the type, marks the record as a timed-out scan, saves it, marks the
			/// customer as failed, then removes the entry and disposes its control.
			/// </summary>
			static private void 清除付款超时(正在付款 item)
			{
				item.收款记录.类型 += "超时";
				item.收款记录.状态 = "扫码超时";
				item.收款记录.保存();
				item.收款记录.顾客?.付款失败();
				移除(item);
			}

			/// <summary>
			/// Switches the window to its paying state on entry and back in finally. It then checks
			/// entries once a second while the main window runs, and exits as soon as List is
			/// empty. At each entry's reminder time, entries 5 minutes or older are cleared;
			/// younger ones get an elapsed-time notice and prompt. Example: timeout 30 s and 75 s
			/// elapsed gives "1分钟", and the next reminder is 60 s later.
			/// </summary>
			static private void 付款超时处理()
			{
				try
				{
					主窗口类.Def.开始执行(new Action(主窗口类.Def.付款扫码时));
					主窗口类.开始催促付款();
					while(主窗口类.正常运行)
					{
						Thread.Sleep(1000);
						if(List.Count == 0) return;
						for(int i = 0; i < List.Count; i++)
						{
							var item = List[i];
							// Elapsed time counts from the record's creation time, which
							// 处理PayMsgType moves forward to later message timestamps.
							int 已经经过秒 = (int)(网络时间.Now - item.收款记录.创建时间).TotalSeconds;

							if(网络时间.Now >= item.超时提醒时间)
							{

								if(已经经过秒 >= 5 * 60)
									清除付款超时(item);
								else
								if(已经经过秒 >= 1)
								{
									string 时间;
									if(已经经过秒 >= 60)
										时间 = string.Format("{0}分钟", 已经经过秒 / 60);
									else
										时间 = string.Format("{0}秒", 已经经过秒);
									string 顾客昵称s = item.收款记录.顾客?.开始付款(Settings.Default.报会员昵称 || Settings.Default.付款超时时播报顾客昵称);

									收款播报.提示(顾客昵称s + ":付款超时" + 时间, item.收款记录);
									string 超时提示语 = Settings.Default.付款超时提示语.Replace("超时", "超时" + 时间);
									超时提示语 = Settings.Default.付款超时提示语.Replace("时间", 时间);
									主窗口类.a语音.添加(超时提示语);
									// 下次提醒时间
									item.超时提醒时间 = 网络时间.Now.AddSeconds((double)Settings.Default.付款超时时间 * 2);
								}
							}
						}
					}
				}
				catch(Exception ex)
				{
					公共功能.记录异常(ex, "");
				}
				finally
				{
					主窗口类.Def.开始执行(new Action(主窗口类.Def.非付款时));
					主窗口类.结束催促付款();
				}
			}

			public 正在付款(收款记录类 收款记录)
			{
				this.收款记录 = 收款记录;
			}

			public 正在付款(string 类型, string 付款wxid)
			{
				收款记录 = 到收款记录(类型, 付款wxid);
			}

			/// <summary>
			/// Reuses an unpaid record for this payer instead of making a new one. The newest bill
			/// is checked first regardless of age, then older bills back to 10 minutes ago; a match
			/// needs the same wxid and amount 0. Any error falls back to a new record.
			/// </summary>
			static private 收款记录类 到收款记录(string 类型, string 付款wxid)
			{
				if(收款记录处理队列.账单.Count == 0)
					return new 收款记录类(类型, 付款wxid);
				try
				{
					收款记录类 收款记录 = 收款记录处理队列.账单[收款记录处理队列.账单.Count - 1];
					if(收款记录.wxid == 付款wxid && 收款记录.金额 == 0)
						return 收款记录;
					DateTime dt = 网络时间.Now.AddMinutes(-10);
					for(int i = 收款记录处理队列.账单.Count - 2; i >= 0; i--)
					{
						收款记录 = 收款记录处理队列.账单[i];
						if(收款记录.创建时间 < dt)
						{
							break;
						}
						if(收款记录.wxid == 付款wxid && 收款记录.金额 == 0)
							return 收款记录;
					}
				}
				catch(Exception)
				{

				}
				return new 收款记录类(类型, 付款wxid);
			}

			/// <summary>
			/// The control is built on the UI thread through 开始执行, placed at child index 0 so the
			/// newest payer is first, and focused.
			/// </summary>
			public void 创建控件()
			{
				主窗口类.Def.开始执行(new Action(() =>
				{
					this.控件 = 付款用户控件.创建(收款记录);
					主窗口类.Def.付款时面板.Controls.Add(this.控件);
					主窗口类.Def.付款时面板.Controls.SetChildIndex(this.控件, 0);
					this.控件.Focus();
				}));
			}

			/// <summary>
			/// List is changed under its lock. The control is disposed on its own UI thread through
			/// Invoke, and errors there are ignored.
			/// </summary>
			static internal void 移除(正在付款 a)
			{
				lock(List) List.Remove(a);
				try
				{
					a.控件?.Invoke(new Action(a.控件.Dispose));
				}
				catch(Exception)
				{
				}
			}

			/// <summary>
			/// After the entry is added and its timeout started, a customer with an account gets a
			/// balance reminder and the collection screen while the recharge campaign is on, and no
			/// scan announcement. Types containing "继续" get a short continue prompt. All others go
			/// to 播报扫码.
			/// </summary>
			static internal void 添加(正在付款 a)
			{
				a.创建控件();
				if(List.Contains(a))
					return;
				lock(List) List.Add(a);
				a.Run超时();
				string wxid = null;
				if(a.收款记录.顾客 != null)
				{
					// Despite its name, this variable holds the customer's nickname or remark,
					// which 播报扫码 shows as the name.
					wxid = a.收款记录.顾客.昵称或备注;

					if(配置.def.开启充值活动)
					{
						var 账户类 = a.收款记录.顾客.取账户类();
						if(账户类 != null)
						{
							公共功能.提醒(string.Format("账户余额:{0:0.##元}", 账户类.余额));
							主窗口类.Def.开始执行(new Action(() => 收款界面.Show(a.收款记录)));
							return;
						}
					}
				}
				if(a.收款记录.类型.Contains("继续"))
				{
					if(a.收款记录.类型.Contains("微信"))
						收款播报.提醒("顾客继续微信付款", a.收款记录);
					else
						收款播报.提醒("顾客继续支付宝付款", a.收款记录);
				}
				else
					收款播报.播报扫码(wxid, a.收款记录);
			}

			/// <summary>
			/// Removes by 流水号. C# locks are reentrant, so the nested lock taken in 移除 does not
			/// block.
			/// </summary>
			static internal void 移除(string s)
			{
				lock(List)
				{
					var 收款记录 = Find(s);
					if(收款记录 != null)
						移除(收款记录);
				}
			}
		}

		/// <summary>
		/// One channel per message title plus sender id. It is stored in the local database with
		/// 消息标题_wxid as the key and mirrored to the online service.
		/// </summary>
		public class 收款通道列表
		{
			public static List<收款通道列表> List;
			public static Dictionary<收款通道列表, DateTime> 通道保存时间s;
			public 收款通道列表() { }

			public 收款通道列表(string 来源昵称, string 消息标题_wxid)
			{
				this.来源昵称 = 来源昵称;
				this.消息标题_wxid = 消息标题_wxid;
				this.更新时间 = 网络时间.Now;
			}

			[DataMember]
			public ServiceReference2.收款通道列表.通道类型 类型 { get; set; }

			[DataMember]
			[System.ComponentModel.Browsable(false)]
			public string 所属wxid { get; set; }

			[DataMember]
			[System.ComponentModel.Browsable(false)]
			[PrimaryKey]
			public string 消息标题_wxid { get; set; }

			/// <summary>
			/// 消息标题_wxid has the form "title@sender". It is split at the last '@', ignoring one
			/// among the final five characters, or at the last '@' when there is none earlier.
			/// Example: "收款通知@abc123" gives title "收款通知" and wxid "abc123". Bad input returns "错误:"
			/// plus the message instead of throwing.
			/// </summary>
			[Ignore]
			public string 消息标题
			{
				get
				{
					try
					{
						var p = this.消息标题_wxid.LastIndexOf('@', this.消息标题_wxid.Length - 6);
						if(p == -1) p = this.消息标题_wxid.LastIndexOf('@');
						return this.消息标题_wxid.Substring(0, p);
					}
					catch(Exception ex)
					{
						return "错误:" + ex.Message;
					}
				}
			}

			[Ignore]
			public string wxid
			{
				get
				{
					try
					{
						var p = this.消息标题_wxid.LastIndexOf('@', this.消息标题_wxid.Length - 6);
						if(p == -1) p = this.消息标题_wxid.LastIndexOf('@');
						return this.消息标题_wxid.Substring(p + 1);
					}
					catch(Exception ex)
					{
						return "错误:" + ex.Message;
					}
				}
			}

			/// <summary>
			/// null为使用原类型
			/// </summary>
			[DataMember]
			[System.ComponentModel.Description("用于播报和显示的自定义类型,替换原记录类型的显示和播报")]
			[System.ComponentModel.Category("自定义")]
			public string 自定义类型名称 { get; set; } 

			[DataMember]
			[System.ComponentModel.Description("决定是否收款监控播报")]
			[System.ComponentModel.Category("自定义")]
			public bool 开启监控并记录 { get; set; }

			[DataMember]
			public string 来源昵称 { get; set; }


			public Image 获取来源头像()
			{
				return 数据表格Base0.窗口获取头像(this.所属wxid, this.wxid, this.来源昵称);
			}

			[DataMember]
			public string 摘要标题 { get; set; }

			[DataMember]
			public string 未解析原消息 { get; set; }

			[DataMember]
			public string 已解析原消息 { get; set; }

			[DataMember]
			public DateTime 更新时间 { get; set; }

			/// <summary>
			/// Loads all rows from the database, passing the download as the source, or starts
			/// empty on error. Rows are sorted newest first, and rows with 所属wxid are moved ahead
			/// of the rest. Enabled rows with a parsed message then go first in that order. Enabled
			/// rows without one are inserted one by one at the front of the disabled rows, which
			/// reverses their order. 通道保存时间s starts with each row's load time.
			/// </summary>
			internal static List<收款通道列表> 创建()
			{
				try
				{
					List = 数据库.默认.恢复ListAll<收款通道列表>(()=>下载更新收款通道列表());
				}
				catch(Exception)
				{
					List = new List<收款通道列表>();
				}
				
				List.Sort((a, b) => b.更新时间.CompareTo(a.更新时间));
				List<收款通道列表> 来源列表 = new List<收款通道列表>(List.Count/2);
				List<收款通道列表> 非来源列表 = new List<收款通道列表>(List.Count/2);
				foreach(var a in List)
				{
					if(a.所属wxid != null)
					{
						来源列表.Add(a);
					}
					else 非来源列表.Add(a);
				}

				List.Clear();
				List.AddRange(来源列表);
				List.AddRange(非来源列表);
				来源列表.Clear();
				非来源列表.Clear();

				foreach(var a in List)
				{
					if(a.开启监控并记录)
					{
						来源列表.Add(a);
					}
					else
						非来源列表.Add(a);
				}
				List.Clear();
				foreach(var a in 来源列表)
				{
					if(a.已解析原消息 != null)
						List.Add(a);
					else 非来源列表.Insert(0,a);
				}
				List.AddRange(非来源列表);

				通道保存时间s = new Dictionary<收款通道列表, DateTime>(List.Count);
				foreach(var a in List)
				{
					通道保存时间s.Add(a, a.更新时间);
				}
				return List;
			}

			/// <summary>
			/// Only the first channel for each 消息标题_wxid is kept; a null reply gives an empty list.
			/// </summary>
			public static List<收款通道列表> 下载更新收款通道列表()
			{
				var 下载s = new List<收款通道列表>();

				var 收款通道s = ServiceInvoke.Invoke(client => ((ServerClient)client).下载收款通道(在线服务.id));
				if(收款通道s == null) return 下载s;
				foreach(var item in 收款通道s)
				{
					var temp = 下载s.Find(i => i.消息标题_wxid == item.消息标题_wxid);
					if(temp == null)
					{
						temp = new 收款通道列表()
						{
							来源昵称 = item.来源昵称,
							消息标题_wxid = item.消息标题_wxid,
							更新时间 = item.更新时间,
							类型 = item.类型
						};
						下载s.Add(temp);
					}
				}
				return 下载s; ;
			}

			/// <summary>
			/// With fewer than two channels the position is moved to the end of the list.
			/// </summary>
			private static int 插入(收款通道列表 a腾讯云支付, int 插入位置)
			{
				if(List.Count < 2) 插入位置 = List.Count;
				List.Insert(插入位置, a腾讯云支付);
				return 插入位置;
			}

			/// <summary>
			/// Does nothing until 创建 has built 通道保存时间s. A known channel is written and uploaded
			/// only when 更新时间 is later than its recorded time. The recorded time is then set two
			/// hours past that update, so saves for updates within those two hours skip the write;
			/// either way the channel moves to the front. A new channel is announced, added,
			/// uploaded and put at the front.
			/// </summary>
			public void 保存()
			{
				if(通道保存时间s == null)
					return;
				try
				{
					DateTime 更新时间过;
					if(通道保存时间s.TryGetValue(this, out 更新时间过))
					{
						if(this.更新时间 > 更新时间过)
						{
							数据库.默认.Update(this);
							通道保存时间s[this] = 更新时间.AddHours(2);
							上传解析结果(this);
						}

						if(!ReferenceEquals(List[0], this))
						{
							List.Remove(this);
							List.Insert(0, this);
						}
					}
					else
					{
						主窗口类.提示("可添加播报公众号:" + this.来源昵称);
						通道保存时间s.Add(this, this.更新时间);
						数据库.默认.Add(this);
						上传解析结果(this);
						List.Insert(0, this);
					}
				}
				catch(Exception ex)
				{
					公共功能.记录异常(ex, "");
				}
			}

			/// <summary>
			/// Returns true to exclude a title. Titles containing "通知" or "提醒" are always kept.
			/// Others are excluded when longer than 30 characters or when they contain any listed
			/// character.
			/// </summary>
			public static bool 排除非通知(收款通道列表 通道)
			{
				string 标题 = 通道.消息标题;
				if(标题.Contains("通知") || 标题.Contains("提醒"))
					return false;
				if(标题.Length > 30)
					return true;
				foreach(var item in 标题)
				{
					if(item == "🎁"[0] || item == '：' || item == '!' || item == '—' || item == '\uABED' || item == '“' || item == '、' || item == '|' || item == '\n' || item == '?' || item == '？' || item == '‼' || item == '【' || item == '@' || item == ',' || item == '，')
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Excluded titles are still saved locally; only the upload is skipped.
			/// </summary>
			static void 上传解析结果(收款通道列表 item)
			{
				if(排除非通知(item))
					return;
				var 上传记录s = new ServiceReference2.收款通道列表
				{
					来源昵称 = item.来源昵称,
					消息标题_wxid = item.消息标题_wxid,
					更新时间 = item.更新时间,
					类型 = item.类型,
					开启监控并记录 = item.开启监控并记录,
					已解析原消息 = item.已解析原消息,
					未解析原消息 = item.未解析原消息,
					所属wxid = item.所属wxid
				};
				ServiceInvoke.Invoke(client => ((ServerClient)client).上传收款通道(在线服务.id, 上传记录s));
			}
		}

		/// <summary>
		/// 微信好友收款 gh_f0a92aa7146c!1888314885 微信支付收款0.01元
		/// 转账 gh_f0a92aa7146c!2188505669 微信转账提醒
		/// 微信商业版 gh_2ab5b6aa7926 收款通知
		/// 个人微信消息监控
		///	<sysmsg> <TransferMsg> 转账消息
		///	<appmsg> <template_id> 包含交易信息(100.00元）,处理方式名称,交易时间,交易单号,商户名称
		/// </summary>
		public static class 微信消息处理类
		{
			/// <summary>
			/// 上条用户id and PayMsg时间戳 together drop repeated scan messages; 上条汇总 drops notices that
			/// repeat the previous summary.
			/// </summary>
			private static string 上条用户id = "";


			private static string 上条汇总;
			private static bool 测试;
			private static string 微信消息;
			private static string 摘要标题;
			private static string 收款类型;
			private static string 金额文本;
			private static string 原价;
			private static string 备注;
			private static DateTime 到账时间;

			private enum 支付状态
			{
				PayMsgType扫码,
				PayMsgType到账,
				到账
			}

			private static ulong PayMsg时间戳 = 1000;

			/// <summary>
			/// Returns a short reason when a message is skipped or is a report, and null when it is
			/// handled or ignored silently. Text of 150 characters or fewer is ignored. The
			/// account's 激活节奏器 is reset for every longer message. A
			/// "&lt;PayMsgType&gt;9&lt;/PayMsgType&gt;" found at offset 30 or beyond routes the
			/// message to 处理PayMsgType.
			/// </summary>
			public static string 处理微信消息(微信账号 所属账号, string s)
			{
				微信消息 = s;
				if(微信消息.Length <= 150)
				{
					return null;
				}
				try
				{
					if(所属账号 == null) { }
					else 所属账号.激活节奏器.reset();
				}
				catch(Exception ex)
				{
					公共功能.记录异常(ex, "");
				}
				try
				{
					{
						if(微信消息.IndexOf("<PayMsgType>9</PayMsgType>") >= 30)
						{
							return 处理PayMsgType(所属账号, 微信消息);
						}
						else
						{
							// Parsing starts at offset 20, and 位置 advances past each field found,
							// so later lookups search after earlier ones.
							int 位置 = 20;
							摘要标题 = 文本.取中间字段计算字段末尾位置(微信消息, "<title><![CDATA[", "]]>", ref 位置);
							if(摘要标题 == "")
								return "微信发送的数据";
							if(摘要标题.Contains("里程碑"))
								return "里程碑";
							if(摘要标题.Contains("经营"))
								return "经营报表";
							if(摘要标题.Contains("总计"))
								return 摘要标题;
							if(摘要标题.Contains("汇总"))
								return 摘要标题;
							if(摘要标题.Contains("历史"))
								return 摘要标题;
							if(摘要标题.Contains("失败"))
								return 摘要标题;
							string 消息发送者id = 文本.取中间字段(微信消息, "<username><![CDATA[", "]", ref 位置);
							if(消息发送者id == "")
								消息发送者id = 文本.取中间字段(微信消息, "<fromusername><![CDATA[", "]", ref 位置);
							string 标题 = 文本.取中间字段(微信消息, "<title><![CDATA[", "]", ref 位置);
							if(标题 == "") 标题 = 摘要标题;
							string 昵称 = 文本.取中间字段(微信消息, "<nickname><![CDATA[", "]");
							// A non-transfer message with no nickname is returned as an article,
							// not a payment.
							if(!摘要标题.Contains("微信转账") && 文本.is空(昵称))
								return "一般是公众号推文";

							// The channel key is "title@sender", matching the split done by 消息标题
							// and wxid.
							标题 = 标题 + "@" + 消息发送者id;
							var 收款通道 = To收款通道(标题, 昵称);
							if(所属账号 != null) 收款通道.所属wxid = 所属账号.wxid;

							原价 = null;
							备注 = null;

							double 优惠金额 = 0;
							// Transfers are skipped while the enhanced connection is active. The
							// sender id is the text before the first '<' in the first 30
							// characters, and text that starts with '<' is ignored.
							if(摘要标题.Contains("微信转账"))
							{
								if(微信.增强微信已连接) return null;
								int index = 微信消息.IndexOf('<', 0, 30);
								if(微信消息[0] == '<' || index == -1)
									return null;
								消息发送者id = 微信消息.Substring(0, index);
								if(处理微信转账(微信消息, 所属账号, 消息发送者id, null)) return null;
								return "处理微信转账处理失败";
							}

							// pub_time, in seconds, becomes the channel's update time; without it
							// network time is used.
							if(long.TryParse(文本.取中间字段(微信消息, "<pub_time>", "<"), out long pub_time))
							{
								收款通道.更新时间 = 时间.秒到DateTime((ulong)pub_time);
							}
							else 收款通道.更新时间 = 网络时间.Now;

							到账时间 = 收款通道.更新时间;
							收款类型 = 处理已知摘要标题(消息发送者id);
							// For senders 处理已知摘要标题 does not know, a channel that is not enabled
							// only keeps its raw message, unless other payment types are monitored
							// or a test is running.
							if(文本.is空(收款类型))
							{

								if(!收款通道.开启监控并记录 && !测试)
								{
									if(Settings.Default.监控播报其它收款类型 == false)
									{
										收款通道.未解析原消息 = 微信消息;
										收款通道.保存();
										return "监控播报其它收款类型==false";

									}
								}

								DateTime 收款时间;
								string 收款时间s = 取字段(微信消息, new string[] { "收款时间", "支付时间", "到账时间", "付款时间", "时间" });
								if(DateTime.TryParse(收款时间s, out 收款时间))
									到账时间 = 收款时间;

							}
							位置 = 获取金额文本(位置);
							if(金额文本 != "")
							{
								double 金额 = 文本到正金额(金额文本);
								// A non-positive result, including the minimum value 文本到正金额
								// returns on failure, stores the raw message and returns a reason.
								if(金额 <= 0)
								{
									收款通道.未解析原消息 = 微信消息;
									收款通道.保存();
									return "金额:" + 金额文本;
								}
								string 汇总;
								汇总 = 获取汇总(微信消息);
								// A non-empty summary equal to the previous accepted one marks a
								// duplicate notice.
								if(汇总 != "" && 上条汇总 == 汇总) return "上条汇总 == 汇总";

								string 订单号;
								订单号 = 获取订单编号(微信消息);

								收款通道.已解析原消息 = 微信消息;
								// 优惠 is original price minus paid amount: 原价 20 with 金额 18 gives
								// 2. A non-positive original price gives 0.
								if(文本.is非空(原价))
								{
									优惠金额 = 文本到正金额(原价);
									if(优惠金额 > 0) 优惠金额 -= 金额; else 优惠金额 = 0;
								}
								if(文本.is空(备注))
								{
									备注 = 取字段(微信消息, new string[] { "收款方备注", "备注信息", "备注" });
									if(文本.is空(备注))
									{
										备注 = 取字段(微信消息, "");
										if(文本.is非空(备注))
											备注 = "余额:" + 备注;
									}
								}

								string 付款方备注 = 取字段(微信消息, new string[] { "付款方备注", "留言" });
								// Without a known type, the channel's custom name is used.
								// Otherwise keywords in 摘要标题 pick a label prefixed by 来源昵称: with
								// 来源昵称 "X" and a title containing "到账" the type is "X到账". Voucher
								// or "已支付" titles negate the amount, which makes 发送收款记录.处理 skip
								// it. Notification-style titles take the type field from the
								// message, else the source nickname.
								if(文本.is空(收款类型))
								{
									if(文本.is空(收款类型 = 收款通道.自定义类型名称))
									{
										收款类型 = 收款通道.摘要标题;
										if(收款类型.Contains("总额"))
											收款类型 = 收款通道.来源昵称 + "收款总额";
										else if(收款类型.Contains("收款"))
											收款类型 = 收款通道.来源昵称 + "收款";
										else if(收款类型.Contains("到账"))
											收款类型 = 收款通道.来源昵称 + "到账";
										else if(收款类型.Contains("支付凭证") || 收款类型.Contains("已支付"))
										{
											金额 = -金额;
											收款类型 = 收款通道.消息标题;
										}
										else if(收款类型.Contains("支出"))
											收款类型 = 收款通道.来源昵称 + "支出";
										else if(收款类型.Contains("退款"))
											收款类型 = 收款通道.来源昵称 + "退款";
										else

										{
											收款类型 = 收款通道.消息标题;
											if(收款类型.Contains("成功通知") || 收款类型.Contains("交易提醒") || 收款类型.Contains("到账提醒") || 收款类型.Contains("入帐") || 收款类型.Contains("变动") || 收款类型.Contains("收款通知") || 收款类型.Contains("成功提醒"))
											{
												收款类型 = 取字段(微信消息, new string[] {
													"收款类型",
													"交易类型",
												});
												if(收款类型 == "") 收款类型 = 收款通道.来源昵称;
											}
										}
									}
								}

								// Test mode reports type and amount without recording anything.
								if(测试) return 收款类型 + ":" + 金额文本;

								// 是否重复 returns a reason string for a duplicate, or null to accept.
								string 过滤订单原因 = 收款记录处理队列.def.是否重复(收款类型, (decimal)金额, 收款通道.更新时间, 到账时间, 汇总, 订单号);

								if(过滤订单原因 != null)
									return $"{收款类型}{金额}元因{过滤订单原因}未添加记录";

								string 付款方式 = 获取付款方式(微信消息);

								// 上条汇总 is updated only after the record has passed the duplicate
								// check.
								上条汇总 = 汇总;
								所属账号?.微信窗口?.更新会话列表();

								生成收款记录(所属账号, 消息发送者id, 昵称, 收款通道, 优惠金额, 订单号, 金额, 付款方备注, 付款方式);

							}
							else
								收款通道.未解析原消息 = 微信消息;
							收款通道.保存();
						}
					}
				}
				catch(Exception ex)
				{
					公共功能.记录异常(ex, "");
					公共功能.添加日志(ex.ToString());
					主窗口类.提示(ex.ToString());
				}
				return null;
			}

			/// <summary>
			/// Reuses the channel with this key and refreshes its nickname, otherwise creates one;
			/// 摘要标题 is always set to the current title.
			/// </summary>
			private static 收款通道列表 To收款通道(string 标题wxid, string 来源昵称)
			{
				var ret = 收款通道列表.List.Find(a => a.消息标题_wxid == 标题wxid);
				if(ret == null)
					ret = 创建收款通道(来源昵称, 标题wxid);
				else
					ret.来源昵称 = 来源昵称;
				ret.摘要标题 = 摘要标题;
				return ret;
			}

			/// <summary>
			/// New channels are ordinary message channels; the two keys listed are enabled by
			/// default.
			/// </summary>
			private static 收款通道列表 创建收款通道(string 来源昵称, string 标题wxid)
			{
				var ret = new 收款通道列表(来源昵称, 标题wxid)
				{
					类型 = ServiceReference2.收款通道列表.通道类型.普通微信消息通道
				};
				if(标题wxid == "收款到账通知@gh_f0a92aa7146c" || 标题wxid == "收款通知@wxmaidan")
				{
					ret.开启监控并记录 = true;
				}
				return ret;
			}

			/// <summary>
			/// Strips a leading account id ending in ':' (or '&lt;' when there is no ':') found
			/// within indices 6 to 35, and drops the separator too. It returns the connected
			/// account with that id. Without a separator it returns the default account if
			/// connected, else the first connected one, else null.
			/// </summary>
			private static 微信账号 取账号()
			{
				int 开始 = 微信消息.IndexOf(':', 6, 30);
				if(开始 == -1)
				{
					开始 = 微信消息.IndexOf('<', 6, 30);
					if(开始 == -1)
					{
						if(微信.默认微信.已连接微信) return 微信.默认微信;
						var 已连接s = 微信.微信账号信息s.FindAll(a => a.已连接微信);
						if(已连接s.Count > 0) return 已连接s[0];
						return null;
					}
				}

				var 开头wxid = 微信消息.Substring(0, 开始);
				微信消息 = 微信消息.Substring(开始 + 1);
				var ret = 微信.微信账号信息s.Find(a => a.wxid == 开头wxid && a.已连接微信);
				return ret;
			}

			/// <summary>
			/// Merges into 正在付款.当前 when its amount equals this one exactly; otherwise a new record
			/// is made with the order number and payment method. For a merged customer, a title
			/// with "老顾客" and "第5次" sets the payment count to 5.
			/// </summary>
			private static void 生成收款记录(微信账号 所属账号, string wxid, string 来源昵称, 收款通道列表 收款通道, double 优惠, string 订单号, double 金额, string 留言, string 付款方式)
			{
				收款记录类 收款记录;
				if(正在付款.当前 != null && 正在付款.当前.收款记录.金额 == (decimal)金额)
				{
					收款记录 = 正在付款.当前.收款记录;
					if(收款记录.顾客 != null)
					{
						//从微信的收款到账通知公众号:顾客450老顾客,第5次付款成功,累计670.00元,返1.00元
						//从微信的收款到账通知公众号:顾客452老顾客成功付款3元,当前456.00元,返1元

						try
						{
							var index = 摘要标题.IndexOf("老顾客");
							if(index != -1)
							{
								string 第几次 = 文本.取中间字段(摘要标题, "第", "次", ref index);
								if(第几次 == "")
								{
									// When the title gives no count, a returning customer gets a
									// count of at least 2.
									if(收款记录.顾客.付款次数总计 <= 1)
										收款记录.顾客.付款次数总计 = 2;
								}
								else 收款记录.顾客.付款次数总计 = int.Parse(第几次);
							}
						}
						catch(Exception)
						{
						}

						// The friend flag follows whether the title contains "朋友", and the
						// customer is saved only when it changes.
						var ok = 摘要标题.Contains("朋友");
						if(收款记录.顾客.是微信朋友 != ok)
						{
							try
							{
								收款记录.顾客.是微信朋友 = ok;
								收款记录.顾客.保存();
							}
							catch(Exception)
							{
							}
						}

					}
				}
				else
					收款记录 = new 收款记录类() { 订单号 = 订单号, 付款方式 = 付款方式 };
				收款记录.创建时间 = 收款通道.更新时间;
				// 到账时间 is set only the first time the record becomes successful.
				if(收款记录.状态 != "成功")
				{
					收款记录.到账时间 = 到账时间;
					收款记录.状态 = "成功";
				}
				收款记录.金额 = (decimal)金额;
				收款记录.类型 = 收款类型;
				if(文本.is非空(备注))
					收款记录.备注 += 过滤备注(备注);
				if(留言 != "") 收款记录.留言 = 留言;
				if(上条汇总 != "") 收款记录.汇总 = 上条汇总;
				if(摘要标题 != "") 收款记录.标题 = 摘要标题;
				收款记录.消息发送者id = wxid;
				收款记录.店铺 = 取字段(微信消息, new string[] { "收款门店", "商户名称", "门店名称", "门店" });
				if(来源昵称 != "") 收款记录.消息发送者昵称 = 来源昵称;
				if(文本.is空(收款记录.付款方昵称))
					取昵称或店铺id(收款记录, 微信消息);

				收款记录.优惠 = (float)优惠;
				try
				{
					收款记录.更新顾客信息(所属账号, 收款记录.付款方昵称);
				}
				catch(Exception ex)
				{
					公共功能.记录异常(ex, "");
				}
				// Records with an id are already stored, so they are saved directly and 当前 is
				// cleared; others are queued.
				if(收款记录.id != 0)
				{
					正在付款.当前 = null;
					收款记录.保存();
				}
				else
					收款记录处理队列.def.添加(收款记录);
				在线服务.设置状态("微信收款状态", "微信收款成功");
			}

			/// <summary>
			/// Returns the position after the match only when the parsed amount is positive; 0
			/// tells the caller nothing usable was found.
			/// </summary>
			private static int 获取金额文本(int 位置, string 字段名称)
			{

				金额文本 = 文本.取之后中间字段计算字段末尾位置(微信消息, "<word><![CDATA[" + 字段名称, "<word><![CDATA[", "]]", ref 位置);
				if(文本到正金额(金额文本) > 0) return 位置;
				return 0;
			}

			/// <summary>
			/// First tries the CDATA label pairs 实付金额 (with an optional 原价 after it), 金额 and 收款金额.
			/// Then it scans free text after each start marker, up to an end marker within 15
			/// characters, and keeps the first candidate with a positive amount. On the free-text
			/// path the returned position is 0.
			/// </summary>
			private static int 获取金额文本(int 位置)
			{
				int 记录位置 = 位置;
				if((位置 = 获取金额文本(记录位置, "实付金额")) > 0)
				{
					记录位置 = 位置;
					原价 = 文本.取之后中间字段计算字段末尾位置(微信消息, "<word><![CDATA[原价", "<word><![CDATA[", "]]", ref 位置);
					if(原价 == "") return 记录位置;
					return 位置;
				}
				if((位置 = 获取金额文本(记录位置, "金额")) > 0)
					return 位置;
				if((位置 = 获取金额文本(记录位置, "收款金额")) > 0)
					return 位置;
				string[] 开始s;

				开始s = new string[] { "收款金额", "订单金额", "到账金额", "付款金额", "实付金额", "订单金额", "交易金额", "[金额", "付金额", "向你转账", "金额", "人民币", "收款", "实付", "¥", "￥", "一笔" };
				string[] 结尾s = new string[] { "元", "\n", "]", "/", "\r\n" };
				foreach(var 开始 in 开始s)
				{
					if((金额文本 = 文本.取中间字段(微信消息, 开始, 结尾s, 15, s => 文本到正金额(s) > 0)) != "")
						break;
				}
				return 位置;
			}

			private static string 处理已知摘要标题(string 消息发送者id)
			{
				// Colons are removed from the shared 摘要标题 itself, so later uses see the stripped
				// title.
				摘要标题 = 摘要标题.Replace("：", "").Replace(":", "");
				if(消息发送者id == "gh_f0a92aa7146c" || 消息发送者id == "wxzhifu")
				{
					if(摘要标题.StartsWith("微信支付收款"))
						return "微信收款";

					if(摘要标题.Contains("店员消息"))
						return "微信店员收款";

					if(摘要标题.Contains("手机号收款到账通知"))
						return "微信手机号收款到账";

					if(摘要标题.Contains("收款到账"))
						return "微信收款";

					// For order notices the note is filled from the message, and the second field
					// value is returned as the type.
					if(摘要标题.Contains("订单通知"))
					{
						备注 = 取字段(微信消息, "");

						string 备注2 = 取字段(微信消息, "");
						if(备注2.Contains("外送"))
							备注 += "\r\n地址" + 取字段(微信消息, "");
						else
							备注 += "\r\n自提时间" + 取字段(微信消息, "");
						return 备注2;
					}

					if(摘要标题.Contains("二维码赞赏"))
						return "微信二维码赞赏";
					if(摘要标题.StartsWith("原价"))
						return "微信收款";
				}

				if(消息发送者id == "gh_2ab5b6aa7926")
					return "微信商业版收款";

				return "";
			}

			private static string 获取付款方式(string 微信消息)
			{
				// "付款" is removed, so "微信付款" becomes "微信". Without the field, a keyword anywhere
				// in the message decides, and the result is null when neither keyword appears.
				string 付款方式 = 取字段(微信消息, new string[] { "付款方式", "渠道" }).Replace("付款", "");
				if(付款方式 == "")
				{
					if(微信消息.Contains("微信"))
						付款方式 = "微信";
					else if(微信消息.Contains("支付宝"))
						付款方式 = "支付宝";
					else
						付款方式 = null;
				}

				return 付款方式;
			}

			/// <summary>
			/// Accepts the first candidate 6 to 127 characters long, else null.
			/// </summary>
			private static string 获取订单编号(string 微信消息)
			{
				string 订单号 = 取字段(微信消息, "订单号");
				if(订单号.Length > 5 && 订单号.Length < 128) return 订单号;
				订单号 = 取字段(微信消息, "交易单号");
				if(订单号.Length > 5 && 订单号.Length < 128) return 订单号;
				订单号 = 取字段(微信消息, "系统单号");
				if(订单号.Length > 5 && 订单号.Length < 128) return 订单号;
				return null;
			}

			/// <summary>
			/// Tries the "汇总" label followed by a "今日" word, then "收款汇总", then "汇总:" up to a line
			/// end or comma.
			/// </summary>
			private static string 获取汇总(string 微信消息)
			{
				var 汇总 = 文本.取之后中间字段计算字段末尾位置(微信消息, "![CDATA[汇总", "<word><![CDATA[今日", "]");
				if(汇总 == "")
				{
					汇总 = 文本.取之后中间字段计算字段末尾位置(微信消息, "![CDATA[收款汇总", "<word><![CDATA[", "]");
					if(汇总 == "")
					{
						汇总 = 文本.取中间字段(微信消息, "汇总:", new[] { "\n", "\r\n", "," }, 100);
					}
				}
				return 汇总;
			}

			/// <summary>
			/// Text longer than 15 characters, or a '-' before the first digit, gives
			/// double.MinValue. Leading non-digits are skipped; digits and dots are then taken and
			/// commas ignored until any other character. Example: "¥1,234.50元" gives "1234.50",
			/// which is 1234.5. No digits gives an empty string, so TryParse fails and MinValue is
			/// returned.
			/// </summary>
			public static double 文本到正金额(string 金额文本)
			{
				if(金额文本.Length > 15) return double.MinValue;
				StringBuilder 金额StrBuil = new StringBuilder();
				int i = 0;
				for(; i < 金额文本.Length; i++)
				{
					char c = 金额文本[i];
					if(c == '-') return double.MinValue;
					if(c >= '0' && c <= '9')
					{
						金额StrBuil.Append(c);
						i++;
						break;
					}
				}

				while(i < 金额文本.Length)
				{
					char c = 金额文本[i];
					if(c == ',');
					else if(c >= '0' && c <= '9' || c == '.')
						金额StrBuil.Append(c);
					else
					{
						break;
					}
					i++;
				}

				if(double.TryParse(金额StrBuil.ToString(), out double dbl))
					return dbl;
				return double.MinValue;
			}

			/// <summary>
			/// A masked customer nickname, read up to '*', becomes the payer. Otherwise a deposit
			/// description without "(**", ")" and "的零钱" becomes the payee. Otherwise a trailing
			/// number is used. Otherwise, with no store set, the sender nickname is moved into 店铺,
			/// or the store name becomes the payee.
			/// </summary>
			private static void 取昵称或店铺id(收款记录类 收款记录, string 微信消息)
			{
				var wxid = 文本.取之后中间字段计算字段末尾位置(微信消息, "<word><![CDATA[顾客昵称", "<word><![CDATA[", "*");
				if(wxid == "")
				{
					wxid = 文本.取之后中间字段计算字段末尾位置(微信消息, "说明", "<word><![CDATA[已存入店长", "]");
					if(wxid != "")
					{
						wxid = wxid.Replace("(**", null).Replace(")", null);
						wxid = wxid.Replace("的零钱", null);
					}
					else
					{
						wxid = 文本.取文本后面数值(微信消息);
						if(wxid == "")
							if(文本.is空(收款记录.店铺))
							{
								收款记录.店铺 = 收款记录.消息发送者昵称;
								收款记录.消息发送者昵称 = null;
							}
							else
								wxid = 收款记录.店铺;
					}
					if(wxid != null)
						收款记录.收款方昵称 = wxid;
				}
				else if(wxid != "")
					收款记录.付款方昵称 = wxid;
			}

			private static void 模拟(string 付款人id, float 金额, string 昵称)
			{
				// Drives a full scan, arrival and cancel sequence through 接口实现 with the given
				// values.
				接口实现.扫码通知(金额, 付款人id, 昵称); ;
				接口实现.到账通知(金额, 付款人id, 昵称, 到账类型.微信到账);
				接口实现.取消扫码通知(金额, 付款人id, 昵称);
			}

			/// <summary>
			/// Status "0" starts a scan, "1" confirms payment and "2" cancels. A message with the
			/// same timestamp and payer as the previous one is dropped. The entry is found by 流水号,
			/// then by wxid (taking the new 流水号), else made through 到收款记录. The fee is in cents:
			/// 1250 gives 12.50. Fees above the threshold are stored as 0.
			/// </summary>
			public static string 处理PayMsgType(微信账号 账号, string mag)
			{
				DateTime 付款时间;
				if(ulong.TryParse(文本.取中间字段(mag, "<timestamp>", "<"), out ulong a))
					付款时间 = 时间.秒到DateTime(a);
				else
					付款时间 = 网络时间.Now;

				int 起点 = 50;
				var 付款人wxid = 文本.取中间字段计算字段末尾位置(mag, "<username><![CDATA[", "]]", ref 起点);
				if(付款人wxid == "")
					return null;

				bool 消息重复 = false;
				if(a == PayMsg时间戳)

					消息重复 = true;
				else PayMsg时间戳 = a;

				if(上条用户id == 付款人wxid)
				{
					if(消息重复) return null;
				}
				else 上条用户id = 付款人wxid;

				string 流水号 = 文本.取中间字段(mag, "<transid><![CDATA[", "]]");
				正在付款 正在付款;

				正在付款 = 正在付款.Find(流水号);
				if(正在付款 == null)
				{
					正在付款 = 正在付款.FindByWxid(付款人wxid);
					if(正在付款 == null)
						正在付款 = new 正在付款("微信收款", 付款人wxid);
					else
						正在付款.收款记录.流水号 = 流水号;
				}

				收款记录类 收款记录 = 正在付款.收款记录;
				if(付款时间 > 收款记录.创建时间)
					收款记录.创建时间 = 付款时间;
				string 付款人昵称 = 文本.取中间字段计算字段末尾位置(mag, "<displayname><![CDATA[", "]]", ref 起点);

				var 金额fee = long.Parse(文本.取中间字段计算字段末尾位置(mag, "<fee>", "<", ref 起点));
				if(金额fee > 21323898)
				{
					收款记录.金额 = 0;
				}
				else
					收款记录.金额 = (decimal)金额fee / 100;

				var 状态 = 文本.取中间字段计算字段末尾位置(mag, "<status>", "<", ref 起点);
				string 顾客昵称s;
				try
				{
					收款记录.更新顾客信息(账号, 付款人昵称);
				}
				catch(Exception ex)
				{
					公共功能.记录异常(new Exception("状态" + 状态 + 微信.wxid + ":" + 收款记录.付款方昵称, ex), "");
				}
				顾客昵称s = "";
				if(收款记录.顾客 != null)
				{
					顾客昵称s = 收款记录.顾客.返回昵称并设置活跃();
				}
				if(状态 == "0")
				{
					// A scan by the account's own wxid opens the owner settings instead of
					// starting a payment; status "2" from it closes them.
					if(付款人wxid.Equals(微信.默认微信.wxid))
					{
						主窗口类.Def.打开店主设置();
						主窗口类.提醒("权限设置已打开!");
						return null;
					}
					try
					{
						// A record whose type already ends in "中..." is mid-scan, so a repeated
						// status "0" is ignored.
						if(收款记录.类型.Contains("中..."))
							return null;
						收款记录.状态 = "创建";
						收款记录.付款方式 = "微信";

						正在付款.添加(正在付款);

						if(收款记录.已开通账户)
							收款记录.设置类型("微信付款中...");
						else
							收款记录.设置类型("微信扫码中...");
					}
					catch(Exception ex)
					{
						公共功能.记录异常(ex, "");
					}
					try
					{
						接口实现.扫码通知((float)收款记录.金额, 付款人wxid, 顾客昵称s);
						自动收银.扫码处理(收款记录.顾客, "微信", 收款记录.金额);
					}
					catch(Exception ex)
					{
						公共功能.记录异常(ex, "");
					}
				}
				else
				{
					// Every non-zero status ends the in-progress entry first.
					正在付款.移除(正在付款);

					if(状态 == "1")
					{
						收款记录.订单号 = 文本.取中间字段计算字段末尾位置(mag, "<outtradeno>", "<", ref 起点);
						收款记录.备注 = 接口实现.到账通知((float)收款记录.金额, 付款人wxid, 顾客昵称s, 到账类型.微信到账);
						收款记录.到账时间 = 时间.秒到DateTime(a);

						收款记录.类型 = 类型微信收款到账;
						收款记录.付款方式 = null;
						收款记录.状态 = "成功";
						// Setting 当前 lets the arrival notice that follows with the same amount be
						// merged by 生成收款记录.
						正在付款.当前 = 正在付款;
					}
					else if(状态 == "2")
					{
						if(微信.默认微信 != null && 付款人wxid == 微信.默认微信.wxid)
						{
							主窗口类.Def.关闭店主设置();
							return null;
						}

						// A cancel after success is ignored, and a record on hold returns before
						// it is relabelled.
						if(收款记录.is成功) return null;
						收款播报.取消扫码通知(收款记录);
						if(收款记录.状态 == "挂单") return "挂单";
						收款记录.类型 = "取消扫码";
						收款记录.状态 = "取消";
						// The amount is kept as text in 汇总; 12.5 becomes "12.5元".
						if(收款记录.金额 != 0) 收款记录.汇总 = 收款记录.金额 + "元";
						else 收款记录.金额 = 0;
					}
				}
				添加或更新收款记录(收款记录);
				return null;
			}

			/// <summary>
			/// A non-zero id means the record is stored, so it is updated; otherwise it is added
			/// with duplicate checking and the result is logged.
			/// </summary>
			static private void 添加或更新收款记录(收款记录类 收款记录)
			{
				if(收款记录.id != 0)
				{
					公共功能.添加日志("更新(收款记录)");
					收款记录处理队列.def.更新并保存(收款记录);
				}
				else
				{
					公共功能.添加日志($"添加({收款记录.类型}:{收款记录.金额})结果{收款记录处理队列.def.去重添加(收款记录)}");
				}
			}

			/// <summary>
			/// Runs one message with the test flag on and returns the text last stored by 处理微信消息.
			/// </summary>
			public static string 测试处理(string s)
			{
				测试 = true;
				微信.默认微信.处理消息(s);
				测试 = false;
				return 微信消息;
			}

			public static string 过滤备注(string bz)
			{
				// A note containing any listed keyword is dropped (null); an empty note also gives
				// null.
				if(文本.is空(bz)) return null;
				if(bz.Contains("我行") || bz.Contains("详情") || bz.Contains("感谢") || bz.Contains("金额") || bz.Contains("您") || bz.Contains("点击") || bz.Contains("权益") || bz.Contains("欢迎") || bz.Contains("收钱码") || bz.Contains("送积分"))
				{
					return null;
				}
				return bz;
			}

			/// <summary>
			/// A missing or non-numeric field gives default(DateTime). That compares earlier than
			/// now, so in 处理微信转账 a missing invalidtime counts as expired.
			/// </summary>
			public static DateTime 获取时间字段(string 微信消息, string 字段名称)
			{
				if(!ulong.TryParse(文本.取中间字段(微信消息, "<" + 字段名称 + "><![CDATA[", "]]"), out ulong a))
					return default(DateTime);
				return 时间.秒到DateTime(a);
			}

			/// <summary>
			/// Returns true for any message with a paysubtype, whether or not it was recorded, and
			/// false otherwise. 来自我自己 is true when the receiver is not this account. Status "1" in
			/// that case, or "3" otherwise, is ignored. Statuses 1 and 7 are pending, 2 expired, 3
			/// and 5 received, 4 returned; any other status throws and is logged.
			/// </summary>
			public static bool 处理微信转账(string 微信消息, 微信账号 所属微信, string 消息发送者id, string 昵称)
			{
				string 转账状态 = 文本.取中间字段(微信消息, "<paysubtype>", "<");
				bool ret = false;
				if(文本.is非空(转账状态))
				{
					if(!Settings.Default.播报微信收款转账 && !Settings.Default.自动确认转账)
						return true;


					var receiver_username = 文本.取中间字段(微信消息, "receiver_username><![CDATA[", "]]");
					bool 来自我自己 = false;
					if(所属微信 != null)
						来自我自己 = receiver_username != 所属微信.wxid;
					if(转账状态 == "1" && 来自我自己)
						return true;

					if(转账状态 == "3" && 来自我自己 == false)
						return true;

					var 转账过期时间 = 获取时间字段(微信消息, "invalidtime");
					if(转账过期时间 < 网络时间.Now) return true;

					string 订单号 = 文本.取中间字段(微信消息, "<transferid><![CDATA[", "]]");

					// The transfer id links all messages about one transfer to a single bill.
					收款记录类 收款记录 = 收款记录处理队列.账单.Find(a => a.订单号 == 订单号);
					try
					{
						if(收款记录 == null)
						{
							收款记录 = new 收款记录类
							{
								订单号 = 订单号
							};
							收款记录.创建时间 = 获取时间字段(微信消息, "begintransfertime");
							收款记录.过期时间 = 转账过期时间;
							if(转账状态 == "1")
								收款记录.wxid = 消息发送者id;

							else
								收款记录.wxid = receiver_username;

							// decimal.Parse throws when no amount is present; the outer handler
							// logs it and the transfer is skipped.
							收款记录.金额 = decimal.Parse(文本.取中间字段(微信消息, "<![CDATA[￥", "]]"));
							收款记录.备注 = 文本.取中间字段(微信消息, "<pay_memo><![CDATA[", "]]"); ;

							收款记录.更新顾客信息(所属微信, 昵称);
						}

						收款记录.流水号 = 文本.取中间字段(微信消息, "<transcationid><![CDATA[", "]]");

						if(收款记录.wxid != null && 收款记录.顾客 != null)
							收款记录.顾客.是微信朋友 = true;
						// A pending transfer is labelled and queued only the first time. With
						// auto-confirm it is announced and a click action is queued for the
						// account. Otherwise it is spoken as a reminder when transfer
						// announcements are on.
						if(转账状态== "1" || 转账状态== "7")
						{
							if(文本.is空(收款记录.状态))
							{
								if(转账状态 == "7") 收款记录.类型 = "待收微信非实时转账";
								else 收款记录.类型 = "待收微信转账";
								收款记录.状态 = "待收";
								收款记录处理队列.def.添加(收款记录);
								if(Settings.Default.自动确认转账)
								{
									收款记录处理队列.播报收款处理(收款记录);
									所属微信.添加点击收款行动(收款记录);
									
									收款记录.状态 = "等待自动确认收款";
									
								}
								else
								if(Settings.Default.播报微信收款转账 )
								{
									if(Settings.Default.报会员昵称)
										收款记录.顾客?.开始付款(Settings.Default.报会员昵称);
									收款记录处理队列.语音播报账单("微信转账", (float)收款记录.金额);
									收款播报.提示($"微信转账{(float)收款记录.金额}元,请记得查收!",收款记录);
									主窗口类.a语音.添加("请记得查收!");
								}
							}

							return true;
						}
						else if(转账状态 == "2")
						{
							// 设置类型 returning false ends handling without saving.
							if(收款记录.设置类型("过期微信转账") == false)
								return true;
							收款记录.状态 = "过期";
						}
						else if(转账状态 == "3" || 转账状态 == "5")
						{
							if(收款记录.is成功) return true;
							
							收款记录.类型 = "微信转账";
							收款记录.状态 = "成功";
							收款记录.到账时间 = 网络时间.Now;
							// With auto-confirm on, the received transfer is saved directly and
							// not passed back through the queue.
							if(Settings.Default.自动确认转账)
							{
								收款记录.保存();
								return true;
							}
						}
						else if(转账状态 == "4")
						{
							if(收款记录.设置类型("退还微信转账") == false)
								return true;
							收款记录.状态 = "退还";
						}
						else
							throw new Exception("转账状态:" + 微信消息);
						try
						{
							if(收款记录.id == 0)
							{
								收款记录处理队列.def.添加(收款记录);
							}
							else
								收款记录处理队列.def.更新并保存(收款记录);
						}
						catch(Exception ex)
						{
							公共功能.记录异常(new Exception("保存转账记录", ex), "");
						}
					}
					catch(Exception ex)
					{
						公共功能.记录异常(ex, "");
					}

					return true;
				}
				return ret;
			}
		}

		/// <summary>
		/// Cdecl callbacks for native code, which fills StringBuilder buffers; notify and
		/// onlineStatus below are the managed string forms.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void _notify(StringBuilder paytype, StringBuilder note, StringBuilder money, StringBuilder account, StringBuilder trasaction, StringBuilder time, StringBuilder name);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate int _onlineStatus(StringBuilder paytype, StringBuilder account, StringBuilder Status);

		public delegate void notify(string paytype, string note, string money, string account, string trasaction, string time, string name);

		public delegate int onlineStatus(string paytype, string account, string Status);

		public delegate void 消息处理类型(string id, float 金额);

		/// <summary>
		/// End markers for the colon forms in 取字段.
		/// </summary>
		public static string[] 字段结尾符号s = new[] { "]]", "\n", "\r\n", "," };
		/// <summary>
		/// Prompts are built from settings once, when the class is first used.
		/// </summary>
		public static 文本.随机str类 开始支付提示语s = new 文本.随机str类(Settings.Default.开始支付提示语);
		public static 文本.随机str类 完成付款时提示语s = new 文本.随机str类(Settings.Default.完成付款时提示语);

		public class 类型播报
		{
			public string 关键词 { get; set; }
			public string 播报语 { get; set; }
			public string 声音 { get; set; }
		}

		public class 播报员
		{
			public string 名称 { get; set; }
			public string 发音人 { get; set; }
			public string 平台 { get; set; }
			public byte 语速 { get; set; }
			public byte 音量 { get; set; }
			public byte 音调 { get; set; }
		}

		public class 语句语音
		{
			public string 语句 { get; set; }
			public string 播报员 { get; set; }
		}

		/// <summary>
		/// Queue worker that forwards records. 金额统计 accumulates the amounts of successful sends
		/// until they are uploaded.
		/// </summary>
		public class 发送收款记录 : 处理队列<收款记录类>
		{
			public static decimal 金额统计;
			public static float 余额;

			static 发送收款记录()
			{
				// Turns off "Expect: 100-continue" for every HttpWebRequest in the process, so
				// POST bodies go out without waiting for the server.
				System.Net.ServicePointManager.Expect100Continue = false;
			}

			/// <summary>
			/// Uploads the accumulated amount, resets it to 0 and keeps the returned balance.
			/// </summary>
			public static float 获取余额()
			{
				余额 = 在线服务.上传统计金额((float)金额统计);
				金额统计 = 0;
				return 余额;
			}

			/// <summary>
			/// In licensed mode the service's reply becomes the new 金额统计; errors are swallowed, so
			/// the total stays for the next try.
			/// </summary>
			public static void 上传统计金额()
			{
				try
				{
					if(公共功能.授权模式)
					{
						金额统计 = 在线服务.上传授权统计金额(窗口.账号.授权信息.商户编号, 窗口.账号.授权信息.商户编号, 金额统计);
					}
					else if(主窗口类.软件设置.启用通知)
					{
						获取余额();
					}
				}
				catch(Exception)
				{
				}
			}

			/// <summary>
			/// Negative amounts are skipped, and so are scan records unless scan notices are
			/// enabled. Each record costs amount/1000 of balance: 50元 needs at least 0.05. When the
			/// balance is still short after a refresh, the notify window is shown and the record is
			/// processed again. Sending is tried up to 3 times, 3 s apart, and the lower-cased
			/// reply is stored in 状态.
			/// </summary>
			public override void 处理(收款记录类 item)
			{
				try
				{
					if(item.金额 < 0)
						return;
					if(!global::收款通知配置.one.通知扫码 && item.类型.Contains("扫码"))
						return;
					if(主窗口类.软件设置.启用通知)
					{
						if((decimal)余额 - item.金额 / 1000 < 0)
						{
							获取余额();
							if((decimal)余额 - item.金额 / 1000 < 0)
							{
								主窗口类.提醒("接口余额不足");
								主窗口类.Def.切换窗口<窗口.通知>();
								处理(item);
								return;
							}
						}
					}

					string 结果;
					int 次数 = 0;
					do
					{
						try
						{
							结果 = 发送(item);
							break;
						}
						catch(Exception ex)
						{
							结果 = "异常:" + ex.Message;
						}
						次数++;
						if(次数 >= 3)
							break;
						Thread.Sleep(3000);
					} while(true);

					if(结果 != null)
						结果 = 结果.Trim().ToLower();
					item.状态 = 结果;
					if(结果 == "success" || 结果 == "successful" || 结果 == "ok" || 结果 == global::收款通知配置.one.表示成功的返回值)
					{
						if(item.金额 != 0)
						{
							金额统计 += item.金额;
							上传统计金额();
						}
					}
					else
						主窗口类.Def.执行(new Action(() => 公共功能.提醒("请重新配置接口,返回值:" + 结果)));
				}
				catch(Exception)
				{
				}
			}

			/// <summary>
			/// Maps each record property name to the key sent on the wire (Name2, taken from
			/// 汉字.Get汉字Spell); 使用 chooses which fields are sent. It is stored in the database, and
			/// 重置 drops the table and rebuilds it.
			/// </summary>
			public class 收款记录字段Name转换表
			{
				private static List<收款记录字段Name转换表> Tlist;
				[PrimaryKey]
				public string Name { get; set; }
				public string Name2 { get; set; }
				public bool 使用 { get; set; }

				public static List<收款记录字段Name转换表> list
				{
					get
					{
						if(Tlist == null)
							刷新();
						return Tlist;
					}
				}

				public static void 重置()
				{
					数据库.默认.删除表<收款记录字段Name转换表>();
					刷新();
				}

				public static void 刷新()
				{
					Tlist = 数据库.默认.恢复ListAll<收款记录字段Name转换表>(创建);
				}

				/// <summary>
				/// Skips [Ignore] properties and marks the fields in 默认使用值表 as used.
				/// </summary>
				private static IEnumerable<object> 创建()
				{
					foreach(var info in 收款记录类Properties)
					{
						if(info.GetCustomAttributes(typeof(IgnoreAttribute), false).Length >= 1)
							continue;

						var name = info.Name;
						var a = new 收款记录字段Name转换表
						{
							Name2 = 汉字.Get汉字Spell(name),
							Name = name
						};
						if(Array.FindIndex(默认使用值表, n => n == name) != -1)
							a.使用 = true;
						yield return a;
					}
				}
			}

			private static PropertyInfo[] T收款记录类Properties;

			/// <summary>
			/// Public instance properties of 收款记录类, read by reflection once and cached.
			/// </summary>
			private static PropertyInfo[] 收款记录类Properties
			{
				get
				{
					if(T收款记录类Properties == null)
						T收款记录类Properties = typeof(收款记录类).GetProperties(BindingFlags.Public | BindingFlags.Instance);
					return T收款记录类Properties;
				}
			}

			private static string[] 默认使用值表 { get { return new[] { "创建时间", "到账时间", "类型", "金额", "备注", "wxid", "付款方昵称", "订单号" }; } }

			/// <summary>
			/// Expects the payload followed by "&amp;MD5=" and the MD5 of payload plus key, and
			/// returns the payload when they match. Without the marker, IndexOf gives -1, Substring
			/// throws, and the catch returns null.
			/// </summary>
			private static string 验证(string 接收到的数据, string 密钥)
			{
				try
				{
					int last = 接收到的数据.IndexOf("&MD5=");
					var md5 = 接收到的数据.Substring(last + 5);
					var str = 接收到的数据.Substring(0, last);
					if(功能函数.计算MD5(str + 密钥) == md5)
						return str;
				}
				catch(Exception)
				{
				}
				return null;
			}

			public static string 反发送(string 数据)
			{
				// 发送端把空格换成了 +（见 发送），有没有密钥都要换回来
				数据 = 数据.Replace('+', ' ');
				if(文本.is非空(global::收款通知配置.one.密钥))
				{
					数据 = 验证(数据, global::收款通知配置.one.密钥);
					if(数据 == null)
					{
						公共功能.提示("作为接收端密匙错误!");
						return "密匙错误";
					}
				}

				// Each pair is split at its first '='.
				var kvs = 数据.Split('&');
				var aa = kvs.Select(s =>
				{
					var i = s.IndexOf('=');
					return new KeyValuePair<string, string>(s.Substring(0, i), s.Substring(i + 1));
				});

				var temp = new 收款记录类();
				foreach(var item in aa)
				{
					// Keys are matched to Name2 for every field, used or not. Values go through
					// Convert.ChangeType, and a failed conversion is logged while that field is
					// skipped.
					var 字段ss = 发送收款记录.收款记录字段Name转换表.list.Find(a => a.Name2 == item.Key);
					if(字段ss != null)
					{
						var name = 字段ss.Name;

						var 字段变量info = Array.Find(收款记录类Properties, a => a.Name == name);
						if(字段变量info != null)
						{
							try
							{
								var 字段值 = Convert.ChangeType(item.Value, 字段变量info.PropertyType);
								if(字段变量info.CanWrite)
									字段变量info.SetValue(temp, 字段值, null);
							}
							catch(Exception ex)
							{
								公共功能.记录异常(ex, "");
							}
						}
					}
				}

				// An empty or already-announced status becomes "接收" so the receiver handles it
				// again.
				if(文本.is空(temp.状态) || temp.状态 == "已播报")
					temp.状态 = "接收";
				// Scan records are replayed as announcements only and never stored; everything
				// else is queued.
				if(temp.类型.Contains("扫码"))
				{
					if(temp.类型.Contains("取消"))
						播报取消扫码(temp.昵称, temp);
					else
						播报扫码(temp.昵称, temp);
				}
				else
					收款记录处理队列.def.添加(temp);
				return "ok";
			}

			/// <summary>
			/// The signature covers the text before spaces become '+', which matches 反发送 restoring
			/// spaces before it verifies.
			/// </summary>
			public static string 发送(收款记录类 记录)
			{
				var data = 生成要Post的数据(记录);

				if(文本.is非空(global::收款通知配置.one.密钥))
					data = data + "&MD5=" + 功能函数.计算MD5(data + global::收款通知配置.one.密钥);

				data = data.Replace(' ', '+');
				var res = 收款播报.post(global::收款通知配置.one.目标网址, data);

				return res;
			}

			/// <summary>
			/// Used fields are emitted in table order as Name2=value. DateTime values use
			/// "yyyy-MM-dd HH:mm:ss", whose space becomes '+' in 发送, and other values use their
			/// default string form.
			/// </summary>
			public static string 生成要Post的数据(收款记录类 记录)
			{
				List<string> Kvs = new List<string>(10);

				foreach(var item in 收款记录字段Name转换表.list)
				{
					if(item.使用)
					{
						var info = Array.Find(收款记录类Properties, a => a.Name == item.Name);
						var value = info.GetValue(记录, null);

						string kv;
						if(info.PropertyType == typeof(DateTime))
						{
							var timestr = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
							kv = item.Name2 + "=" + timestr;
						}
						else
							kv = item.Name2 + "=" + value;

						Kvs.Add(kv);
					}
				}
				var data = string.Join("&", Kvs);
				return data;
			}
		}
	}
}
