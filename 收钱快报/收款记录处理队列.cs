/*
 * Takes in payment records, drops stale, failed, excluded or duplicate ones, keeps recent records
 * in a time-ordered in-memory list, and announces accepted payments by voice and on screen.
 * Records enter through 添加 or 去重添加. These insert into T账单 via T添加, save the record, and pass it to
 * the base queue and to a second side queue. The base queue later calls 处理, which marks the record
 * expired, marks it unsuccessful, or calls 播报收款处理. 初始化 must run before the static 账单 property is
 * read, because that property goes through def.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using 数据库;
using static 收钱快报.功能函数;
using System.Threading.Tasks;
using System.Threading;
using 微信支付宝收款语音播报.Properties;
using System.IO;

namespace 收钱快报
{
	public class 收款记录处理队列 : 处理队列<收款记录类>
	{
		/// <summary>
		/// Single instance, assigned by 初始化.
		/// </summary>
		public static 收款记录处理队列 def;
		/// <summary>
		/// Background activation task started by 备注和汇总等待; the task sets this back to null when it
		/// ends, and a new task is only started while it is null.
		/// </summary>
		static Task 激活task;
		/// <summary>
		/// Recent records kept in ascending 创建时间 order by T添加, which caps the list at 500 entries.
		/// </summary>
		List<收款记录类> T账单;

		/// <summary>
		/// Types whose exclusion message has already been shown, so each type pops up at most once
		/// per run; the log entry is still written every time.
		/// </summary>
		static List<string> 已提示过期的类型 = new List<string>();

		/// <summary>
		/// Set when 处理 announces a payment; 暂停处理 reads it and clears it so the closing phrase plays
		/// once per batch.
		/// </summary>
		bool 播报了;
		static string 免费版收钱快报为您播报_欢迎搜索收款播报软件;

		static 收款记录处理队列()
		{
			免费版收钱快报为您播报_欢迎搜索收款播报软件 = "免费版收钱快报为您播报_欢迎搜索收款播报软件".Replace("_", ",");
			if (Settings.Default.POS顾客显示器)
				CustomerDisplay.创建(Settings.Default.客显端口);
		}

		public override void 处理(收款记录类 a单)
		{
			// A record with no arrival time is skipped entirely and is not saved.
			if (a单.到账时间 == default(DateTime))
				return;

			if (Settings.Default.订单过期不播报)
			{
				var s = a单.到账时间 - a单.创建时间;
				// A creation-to-arrival gap outside 0–10 minutes triggers a time-offset refresh
				// before the expiry check.
				if (s.TotalMinutes < 0 || s.TotalMinutes > 10)
					网络时间.更新时间差();
				var now = 网络时间.Now.AddMinutes(-2);
				// Both times must be older than two minutes ago. Example: with now at 12:00 the
				// cutoff is 11:58, so arrival 11:57 and creation 11:56 count as expired.
				if (a单.到账时间 < now && a单.创建时间 < now)
				{
					收款播报.提示($"{a单.类型}:{a单.金额}元,因订单过期未播报", a单);
					// A record already marked expired returns without being saved or counted into
					// the shift totals again.
					if (a单.状态.Contains("过期"))
						return;
					a单.状态 = "过期不播报";
					窗口.统计汇总.更新交班信息(a单);
					a单.保存();
					return;
				}
			}
			// A record that is not successful is still announced if its state starts with 接收.
			if (!a单.is成功 && !a单.状态.StartsWith("接收"))
			{
				主窗口类.提示($"{a单.类型}:{a单.金额}元,因未成功未播报");
				a单.状态 = "未播报";
				a单.保存();
				return;
			}
			if (播报收款处理(a单))
			{
				播报了 = true;
				窗口.统计汇总.更新交班信息(a单);
			}
		}

		/// <summary>
		/// Builds the display text, applies debit or recharge handling when a customer account
		/// exists, then queues the voice output. Returns false if the record was already announced
		/// or its amount is negative. The debit and recharge paths return true before the voice
		/// step.
		/// </summary>
		public static bool 播报收款处理(收款记录类 a单)
		{
			if (a单.状态 == "已播报")
				return false;
			// Marked before anything else, so a repeated call for the same record returns false.
			a单.状态 = "已播报";

			string s = "";

			try
			{
				if (!公共功能.静默模式)
					if (Settings.Default.播报音效)
						主窗口类.a语音.添加(语音.到账音效);

				// Name shown, in order of precedence: the customer's nickname or note, then the
				// payer nickname, then the type.
				if (Settings.Default.显示顾客网名)
					if (a单.顾客 == null)
					{
						if (!string.IsNullOrEmpty(a单.付款方昵称))
							s = a单.付款方昵称;
						else
							s = a单.类型;
					}
					else
						s = a单.顾客.昵称或备注;
				else
					s = a单.类型;

				s += ":" + a单.金额.ToString() + "元";
			}
			catch (Exception e)
			{
				公共功能.记录异常(e);
			}
			try
			{
				if (a单.顾客 != null)
				{
					if (Settings.Default.显示付款总计)
						s += "  " + a单.顾客.付款金额总计.ToString("付款总计:0.00元");
					if (配置.def.开启充值活动)
					{
						var s账户 = a单.顾客.取账户类();
						if (s账户 != null)
						{
							// 扣款 returns null on success, otherwise a reason. On failure the
							// amount is zeroed, the type and state are changed, and the reason is
							// prepended to the note.
							if (a单.类型 == "扣款")
							{
								var r = s账户.扣款((float)a单.金额);
								if (r != null)
								{
									a单.金额 = 0;
									a单.类型 = "扣款失败";
									a单.备注 = r + a单.备注;
									主窗口类.提醒("扣款失败:" + r);
									a单.状态 = "失败";
									return true;
								}
								else
								{
									a单.付款方式 = "余额";
									a单.记录顾客付款();
									语音播报账单("成功扣款", (float)a单.金额);
									return true;
								}
							}
							a单.记录顾客付款();

							// The 活动充值 result is negated and stored as a separate 充值负债 record that
							// shares this order number.
							var 负债 = (decimal)-s账户.活动充值((float)a单.金额);

							var f = new 收款记录类 { 类型 = "充值负债", wxid = a单.wxid, 店铺 = a单.店铺, 金额 = 负债, 状态 = "成功", 订单号 = a单.订单号, 创建时间 = 网络时间.Now, 到账时间 = a单.到账时间 };
							数据库.默认.Add(f);
							a单.设置类型("微信充值");
							主窗口类.刷新数据列表();
							return true;
						}
					}
					a单.记录顾客付款();
				}
			}
			catch (Exception e)
			{
				公共功能.记录异常(e);
			}

			if (a单.优惠 > 0)
				s += ",优惠" + ((float)a单.优惠).ToString();

			主窗口类.提示(s);

			// A negative amount is shown on screen but not spoken.
			if (a单.金额 < 0)
				return false;

			try
			{
				if (!公共功能.静默模式)
				{
					var a = a单.类型;
					// In payer mode the spoken type comes from 付款方式, or is guessed when that is
					// empty. Example: with empty 付款方式, Is微信 false and a type containing 支付宝, the
					// spoken type is 支付宝付款.
					if (Settings.Default.采用付款者播报模式)
					{
						a单.顾客?.开始付款(Settings.Default.报会员昵称);
						var 支付类型 = a单.付款方式;
						if (string.IsNullOrEmpty(支付类型))
							if (a单.Is微信)
								支付类型 = "微信";
							else if (a.Contains("支付宝"))
								支付类型 = "支付宝";
							else
								支付类型 = "本店贵宾";
						else if (a单.类型.Contains("支付宝"))
							支付类型 = "支付宝";
						if (a单.优惠 > 0 && Settings.Default.播报会员价)
							a = 支付类型 + "会员价";
						else
							a = 支付类型 + "付款";
					}
					else
					{
						if (a单.优惠 > 0 && Settings.Default.播报会员价)
							a += "会员价";
						else if (a.Contains("微信转账"))
							a = "微信转账";
					}
					语音播报账单(a, (float)a单.金额);
					if (a单.优惠 > 0 && Settings.Default.播报优惠金额)
						语音播报账单("优惠", a单.优惠);
				}
			}
			catch (Exception e)
			{
				公共功能.记录异常(e);
			}

			return true;
		}


		/// <summary>
		/// Speaks a type phrase followed by the amount. Original-voice mode plays recorded clips;
		/// otherwise text phrases are queued. It then adds the licence prompt and the
		/// customer-display output when these apply.
		/// </summary>
		public static void 语音播报账单(string 类型, float 金额)
		{
			string 金额串 = 金额.ToString();
			if (Settings.Default.原声金额播报)
			{
				if (类型.Contains("付款") || 类型.Contains("会员价"))
					主窗口类.a语音.添加(类型);
				else
				{
					if (类型.Contains("支付宝"))
						语音.播报支付宝收款();
					else if (类型.Contains("微信收款"))
						语音.播报微信收款();
					else
						主窗口类.a语音.添加(类型);
				}
				if (金额 != 0)
					语音.播放金额((long)System.Math.Round(金额 * 100));
				else
					主窗口类.a语音.添加金额短语("到账");
			}
			else
			{
				// In phrase mode, a type without 付款, or with 会员价, is reduced to a fixed 支付宝 or
				// 微信收款 phrase.
				if (!类型.Contains("付款") || 类型.Contains("会员价"))
				{
					if (类型.Contains("支付宝"))
						类型 = "支付宝收款";
					if (类型.Contains("微信收款"))
						类型 = "微信收款";
				}
				主窗口类.a语音.添加短语(类型);

				if (金额 != 0)
					主窗口类.a语音.添加金额短语(金额串 + "元");
				else
					主窗口类.a语音.添加金额短语("到账");
			}
			// Applies when there is no login value or 使用期 is below -0.3 days. The contact text is
			// used unless it is empty or its first character fails 文本.is汉字. A 30 chance from
			// 随机True also triggers an update check.
			if (在线服务.登陆值 == null || 在线服务.登陆值.使用期.TotalDays < -0.3)
			{
				String 备用 = 在线服务.登陆值?.联系方式链接;
				if (string.IsNullOrEmpty(备用))
					备用 = "免费版收钱快报为您播报_欢迎搜索收款播报软件";
				else if (!文本.is汉字(备用[0]))
					备用 = "免费版收钱快报为您播报_欢迎搜索收款播报软件";
				主窗口类.a语音.添加金额短语(备用);
				主窗口类.悬浮窗?.提示(免费版收钱快报为您播报_欢迎搜索收款播报软件);
				if (功能函数.随机True(30))
				{
					公共功能.静默模式 = false;
					软件运行.检查更新软件();
				}
			}
			if (Settings.Default.POS顾客显示器)
			{
				try
				{
					CustomerDisplay.display.DisplayData(金额串);
				}
				catch (Exception)
				{
					// On a display error the setting is switched off on the main window's thread
					// and a message is shown.
					主窗口类.Def.开始执行(() => Settings.Default.POS顾客显示器 = false);
					主窗口类.提示("POS顾客显示器错误,已自动关闭此功能");
				}
			}
		}

		/// <summary>
		/// Side queue that runs 收款记录附加功能处理 for each record passed to 添加处理, separate from the
		/// announcement queue.
		/// </summary>
		private 处理队列base<收款记录类> 收款记录附加功能处理队列 = new 处理队列base<收款记录类>(收款记录附加功能处理);

		private static void 收款记录附加功能处理(收款记录类 a单)
		{
			try
			{
				// The amount passed on includes the discount.
				自动收银.到账处理(a单.顾客, a单.类型, a单.金额 + (decimal)a单.优惠);
				授权检查();
				收款播报.收款notify?.Invoke(a单.类型, a单.备注, a单.金额.ToString(), a单.wxid, a单.订单号, a单.创建时间.ToString("yyyy-MM-dd HH:mm:ss"), a单.付款方昵称);
				if (a单.类型 == "微信收款到账")
					备注和汇总等待(a单);
				if (公共功能.授权模式 || 收款通知配置.one.启用通知)
				{
					if (收款播报.a发送收款记录 == null)
						收款播报.a发送收款记录 = new 收款播报.发送收款记录();
					收款播报.a发送收款记录.添加(a单);
				}
				if (a单.is成功)
					在线服务.上传设置(a单.类型, a单.备注或留言或汇总);
			}
			catch (Exception e)
			{
				公共功能.记录异常(e);
			}
		}

		/// <summary>
		/// Checks the record's type after 150, 350 and 650 ms in total and returns as soon as it
		/// changes. If it stays the same, a background task tries to activate the account and shows
		/// a message if the type still hasn't changed after another six seconds.
		/// </summary>
		private static void 备注和汇总等待(收款记录类 a单)
		{
			Thread.Sleep(150);
			if (a单.类型 != "微信收款到账")
				return;
			Thread.Sleep(200);
			if (a单.类型 != "微信收款到账")
				return;
			Thread.Sleep(300);
			if (a单.类型 != "微信收款到账")
				return;

			if (激活task == null)
				激活task = Task.Factory.StartNew(() =>
									   {
										   Thread.Sleep(1000);
										   if (a单.类型 == "微信收款到账")
										   {
											   try
											   {
												   a单.顾客.所属账号实体.激活微信();
											   }
											   catch (Exception)
											   {
											   }
											   Thread.Sleep(5000);
											   if (a单.类型 == "微信收款到账")
												   主窗口类.提示("激活微信失败,如果收款延迟可手动打开电脑版微信界面!");
										   }
										   激活task = null;
									   });

		}

		public 收款记录处理队列()
		{
			初始化账单();
			收款播报.收款通道列表.创建();
		}
		public static void 初始化()
		{
			def = new 收款记录处理队列();
		}


		/// <summary>
		/// Imports file-based records whose creation time lies outside the database's min–max
		/// range, then loads the last two days ordered by creation time.
		/// </summary>
		private void 初始化账单()
		{
			try
			{
				var t = typeof(收款记录类);

				if (Directory.Exists(".\\收款记录"))
				{
					var old = 收款记录类.获取旧收款记录();
					if (old.Count > 0)
					{
						var min = DateTime.MinValue;
						var max = DateTime.MinValue;
						try
						{
							min = 默认.sqlTo<DateTime>(t, "select min(创建时间) from " + t.Name, 收款记录类.缺省创建);
							max = 默认.sqlTo<DateTime>(t, "select max(创建时间) from " + t.Name, 收款记录类.缺省创建);
						}
						catch
						{
						}

						T账单 = new List<收款记录类>();
						foreach (var x in old)
						{
							// If the min/max query fails, both stay at DateTime.MinValue, so
							// nearly every old record counts as later than max and is imported.
							if (x.创建时间 < min || x.创建时间 > max)
								T账单.Add(x);
						}

						if (T账单.Count > 0)
							默认.InsertAll(T账单);
					}
				}

				try
				{
					T账单 = 默认.ToList<收款记录类>($"select * from 收款记录类 where 创建时间 >= datetime('{DateTime.Now.Date.AddDays(-2):yyyy-MM-dd}')").OrderBy(x => x.创建时间).ToList();
				}
				catch (Exception e)
				{
					公共功能.记录异常(e);
				}
				// Ensures the list is non-null even when loading failed.
				if (T账单 == null)
				{
					T账单 = new List<收款记录类>();
				}
			}
			catch (Exception e)
			{
				公共功能.记录异常(e);
			}
		}

		public static List<收款记录类> 账单
		{
			get { return def.T账单; }
		}

		public void 更新并保存(收款记录类 单)
		{
			添加处理(单);
			单.更新或保存();
		}

		/// <summary>
		/// Returns false without adding when 是否重复 reports a reason.
		/// </summary>
		public bool 去重添加(收款记录类 单)
		{
			var tmp = this.是否重复(单.类型, 单.金额, 单.创建时间, 单.到账时间, 单.汇总, 单.订单号);
			if (tmp != null)
			{
				return false;
			}
			return 添加(单);
		}

		public void 添加处理(收款记录类 单)
		{
			// Prevents enqueueing the record twice, but the UI notification and the side queue run
			// on every call.
			if (!Queue.Contains(单))
				base.添加(单);
			global::收款界面.收款到账(单);
			收款记录附加功能处理队列.添加(单);
		}

		public bool 添加(收款记录类 单)
		{
			try
			{
				var t = 网络时间.Now.AddMinutes(-10);
				// All three conditions must hold: creation and arrival are more than ten minutes
				// old and the record succeeded.
				if (主窗口类.软件设置.过期不记录 && 单.创建时间 < t && 单.到账时间 < t && 单.is成功)
				{
					悬浮窗口.不重复展示("设置.过期不记录,未添加收款记录类", 单.类型图像);
					return false;
				}
				T添加(单);
				if (Settings.Default.监控播报其它收款类型)
				{
					// Exclusion words are read one per line; a word is matched against wxid only
					// when it is longer than five characters.
					var s = 文本.分割行(微信支付宝收款语音播报.Properties.Settings.Default.收款监控类型排除词);
					foreach (var i in s)
						if ((单.类型 != null && 单.类型.Contains(i)) || (单.标题 != null && 单.标题.Contains(i)) || (i.Length > 5 && 单.wxid != null && 单.wxid.Contains(i)) || (单.消息发送者昵称 != null && 单.消息发送者昵称.Contains(i)))
						{
							单.状态 = "排除";
							var m = $"订单{单.类型}{(float)单.金额} 因设置关键词\"{i}\"排除";
							公共功能.添加日志(m);
							if (!已提示过期的类型.Contains(单.类型))
							{
								已提示过期的类型.Add(单.类型);
								公共功能.提示(m);
							}
							return false;
						}
				}
			}
			catch (Exception e)
			{
				公共功能.添加日志(e.Message);
			}
			// If the filtering above throws, the exception is only logged and the record is still
			// added.
			添加处理(单);
			单.值班人 = 数据.Default.值班人;
			单.店铺 = 微信.微信号;
			try
			{
				单.更新或保存();
			}
			catch (Exception e)
			{
				公共功能.记录异常(e);
			}
			return true;
		}

		/// <summary>
		/// Scans from the end for the last entry not newer than the new one. Example: for times
		/// [1,3,5], inserting 4 stops at index 1 and inserts at 2, giving [1,3,4,5]; equal times go
		/// after existing ones.
		/// </summary>
		void T添加(收款记录类 单)
		{
			if (T账单.Count == 0)
				T账单.Add(单);
			else
			{
				int i;
				for (i = T账单.Count - 1; i >= 0; i--)
				{
					if (单.创建时间 >= T账单[i].创建时间)
					{
						break;
					}
				}
				T账单.Insert(i + 1, 单);
				if (T账单.Count > 500)
					T账单.RemoveAt(0);
			}
		}

		public 收款记录类 添加收款(string 编号, DateTime 时间, string 金额, string 优惠金额, string 类型, string 状态, string 付款者, string 汇总, string 备注, string 留言, string id, string 手续费, string 流水号, string 收款人id, string 收款人, string 付款方式)
		{
			var v = new 收款记录类();
			v.订单号 = 编号;
			v.到账时间 = v.创建时间 = 时间;
			// decimal.Parse throws on a bad amount; 优惠 and 手续费 are only assigned when they parse.
			v.金额 = decimal.Parse(金额);
			float a = 0;
			if (float.TryParse(优惠金额, out a))
				v.优惠 = a;
			a = 0;
			if (float.TryParse(手续费, out a))
				v.手续费 = a;
			v.类型 = 类型;
			v.状态 = 状态;
			v.汇总 = 汇总;
			v.备注 = 备注;
			v.留言 = 留言;
			v.付款方昵称 = 付款者;
			v.wxid = id;
			v.流水号 = 流水号;
			v.收款方id = 收款人id;
			v.收款方昵称 = 收款人;
			v.付款方式 = 付款方式;
			去重添加(v);
			return v;
		}

		public override void 暂停处理()
		{
			if (播报了)
			{
				if (!公共功能.静默模式)
					主窗口类.a语音.添加(收款播报.完成付款时提示语s.get());
				播报了 = false;
			}
		}


		/// <summary>
		/// Returns a reason string for a duplicate, or null.
		/// </summary>
		public string 是否重复(string 类型, decimal 金额, DateTime 时间, DateTime 到账时间, string 汇总, string 订单号)
		{
			if (T账单 == null || T账单.Count == 0)
				return null;
			if (时间 != default(DateTime))
			{
				// If the time is earlier than the oldest cached record, records from the day
				// before it up to that oldest time are merged in and the list is re-sorted. When
				// none are found, the result is null.
				if (时间 < T账单[0].创建时间)
				{
					var c = 默认.ToList<收款记录类>($"select * from 收款记录类 where " +
					$"创建时间 >= datetime('{时间.AddDays(-1):yyyy-MM-dd}')" +
					$"and 创建时间<datetime('{T账单[0].创建时间:yyyy-MM-dd HH:mm:ss}')"
					);
					if (c.Count == 0)
						return null;
					T账单.AddRange(c);
					T账单 = T账单.OrderBy(x => x.创建时间).ToList();
				}
			}
			try
			{
				for (int i = T账单.Count - 1; i >= 0; i--)
				{
					var s = T账单[i];

					// Scanning from newest to oldest, the search stops with no duplicate once an
					// entry of the same type is older than the incoming record according to 时间大于.
					if (类型 == s.类型 && 时间大于(时间, 到账时间, s))
						return null;
					if (金额 != s.金额)
						continue;
					// Priority: an order number decides alone. Otherwise an equal 汇总 within 5
					// seconds, or with equal arrival time within 60 seconds, counts as a
					// duplicate. Otherwise identical times with a nonzero amount do.
					if (文本.is非空(订单号))
					{
						if (订单号 == s.订单号)
							return "订单号相同重复";
						continue;
					}

					if (文本.is非空(汇总))
					{
						if (汇总.Equals(s.汇总))
						{
							if (相差5秒以内(时间, s.创建时间) || (到账时间 == s.到账时间 && 相差一分钟以内(时间, s.创建时间)))
								return "汇总" + 汇总 + "相同重复";
						}
						continue;
					}

					if (金额 != 0)
					{
						if (时间 == s.创建时间 && 到账时间 == s.到账时间)
							return "时间和金额相同重复";
					}
				}
			}
			catch (Exception e)
			{
				公共功能.记录异常(e);
			}
			return null;
		}

		private static bool 时间大于(DateTime 时间, DateTime 到账时间, 收款记录类 记录)
		{
			// Compares arrival times, falling back to creation time when the record has no arrival
			// time.
			if (记录.到账时间 == default(DateTime))
				return 时间 > 记录.创建时间;
			return 到账时间 > 记录.到账时间;
		}

		private bool 相差一分钟以内(DateTime 时间1, DateTime 创建2)
		{
			var d = (时间1 - 创建2).TotalSeconds;
			if (d < 0)
				d = -d;
			return d <= 60;
		}

		private bool 相差5秒以内(DateTime 时间1, DateTime 创建2)
		{
			var d = (时间1 - 创建2).TotalSeconds;
			if (d < 0)
				d = -d;
			return d <= 5;
		}

		public string 换班()
		{
			var s = 微信支付宝收款语音播报.Properties.数据.Default.起始时间.ToString("yyyy-MM-dd HH:mm:ss");
			return s;
		}


		static void 授权检查()
		{
			// Repeats while 金额统计 is negative, refreshing it from 上传授权统计金额 on each pass; exceptions
			// are logged and the loop continues.
			while (收款播报.发送收款记录.金额统计 < 0)
			{
				try
				{
					主窗口类.提醒("您的授权商已欠费!");
					主窗口类.Def.执行(() => System.Windows.Forms.MessageBox.Show(主窗口类.Def, "您的授权商已欠费!"));
					收款播报.发送收款记录.金额统计 = 在线服务.上传授权统计金额(窗口.账号.授权信息.商户编号, 窗口.账号.授权信息.商户编号, 收款播报.发送收款记录.金额统计);
				}
				catch (Exception e)
				{
					公共功能.记录异常(e);
				}
			}
		}

	}
}
