/*
 * Builds the payment-entry panel: an amount field fed by an on-screen keypad, a pending-order
 * button that appears once the amount is confirmed, and a cash or balance-deduction button. Each
 * button creates or updates a 收款记录类 and disposes the panel, which closes the window that hosts it.
 * The static def points at the latest panel, so that 收款到账 can match an incoming successful payment
 * against it or against the cached pending orders, merge their notes and close the panel. 收钱快报数据库
 * upgrades stored data step by step from the saved version. The label classes size themselves from
 * their parent's first control, and 时间标签 shows a blinking clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using 数据库;

using 收钱快报.控件;

using 控件;
using 收钱快报.窗口;

using c = System.Char;
using System.ServiceModel;
using 收钱快报;
using System.IO;
using System.Threading;
using static 收钱快报.收款播报;
using static 收钱快报.悬浮窗口;

public class 收款界面 : 控件列表
{
	/// <summary>
	/// Set in 制作收款金额界面 and cleared by Dispose; the static 收款到账 reads it to reach the open panel.
	/// </summary>
	private static 收款界面 def;

	可编辑金额字段 金额字段;
	数字键盘 键盘;

	class 挂单
	{
		[SQLite.PrimaryKey, SQLite.AutoIncrement]
		int id { get; set; }

	}

	Button 现金按钮;

	Button 挂单按钮;
	public 收款记录类 当前收款单;
	public static Color 挂单颜色 = Color.FromArgb(230, 160, 0);

	protected override void Dispose(bool disposing)
	{
		def = null;
		base.Dispose(disposing);
	}

	public static void 打开收款类型过滤器(收钱快报窗口类 T)
	{
		文本框 a = new 文本框();
		a.Text = "收款监控类型关键词排除(一行一个)";
		a.文本编辑器1.编辑框.DataBindings.Add("Text", 主窗口类.软件设置, "收款监控类型排除词", true, DataSourceUpdateMode.OnPropertyChanged);
		T.切换窗口(a);
	}

	public 收款界面(char c)
	{
		初始化(c.ToString());
	}

	private void 初始化(string c)
	{
		制作收款金额界面(c);
		// A record whose account is opened gets a blue balance-deduction button; anything else,
		// including no record, gets a green cash button.
		if (当前收款单 != null && 当前收款单.已开通账户)
		{
			现金按钮 = new Button()
			{
				Text = "扣款 &K",
				ForeColor = Color.White,
				BackColor = Color.Blue,
				AutoSize = true,
			};

			现金按钮.Click += (a, b) =>
			{
				var p = 创建挂单或更新("扣款", "成功");
				// The record is returned before disposal, and the payment method is set after the
				// save inside it, so the record is saved again here.
				base.Dispose();
				p.付款方式 = "余额";
				p.保存();
			};

		}
		else
		{
			现金按钮 = new Button()
			{
				Text = "现金收款 &X",
				ForeColor = Color.White,
				BackColor = Color.Green,
				AutoSize = true,
			};

			现金按钮.Click += (a, b) =>
			{
				var p = 创建挂单或更新("现金收款", "成功");
				// base.Dispose reaches the Dispose override, which clears def, and raises
				// Disposed, which closes the hosting window.
				base.Dispose();
				p.付款方式 = "现金";
				p.保存();
			};
		}
		Controls.Add(现金按钮);
		现金按钮.TabIndex = 10;
	}

	private void 制作收款金额界面(string c)
	{
		def = this;
		FlowDirection = FlowDirection.TopDown;


		金额字段 = new 可编辑金额字段("收款金额", c, 确认金额);
		Controls.Add(金额字段);

		// Key presses go straight to the amount field; the field calls 确认金额 on confirmation, and
		// that hides this keypad.
		键盘 = new 数字键盘() { 按键事件 = 金额字段.处理字符 };
		Controls.Add(键盘);

		MinimumSize = 键盘.MinimumSize;

		金额字段.GotFocus = 键盘.Show;
	}

	/// <summary>
	/// Filled from the database once, on first use, with records whose status is '挂单'; after that
	/// only the cached list changes, in 创建挂单或更新 and 收款到账.
	/// </summary>
	private static List<收款记录类> 挂单列表
	{
		get
		{
			if (List挂单 == null)
				List挂单 = 数据库.默认.ToList<收款记录类>("select * from 收款记录类 where 状态 ='挂单'");
			return List挂单;
		}
	}
	static List<收款记录类> List挂单;
	public 收款界面(收款记录类 收款记录)
	{
		当前收款单 = 收款记录;
		初始化(收款记录.金额.ToString());
		// With a preset amount the keypad step is skipped: the pending-order button is built at
		// once and takes the first tab stop.
		if (收款记录.金额 != 0)
		{
			金额字段.TabIndex = 1;
			确认金额();
			挂单按钮.TabIndex = 0;
		}
	}

	/// <summary>
	/// 金额从空白开始的收款界面
	/// </summary>
	internal static void Show收款界面() => Show(new 收款界面(""));
	public 收款界面(string 金额)
	{
		初始化(金额);
	}
	internal static void Show收款界面(char c)
	{
		var ctl = new 收款界面(c);
		Show(ctl);
	}
	internal static void Show(char c)
	{
		Control ctl = new 收款界面(c);
		Show(ctl);
		// Disposing the control right after Show returns closes its window through the Disposed
		// handler in 初始化窗口.
		ctl.Dispose();
	}

	static void Show(Control value)
	{
		var 窗口 = 初始化窗口(value);

		主窗口类.Def.切换窗口(窗口);
	}

	private static 收钱快报窗口类 初始化窗口(Control value)
	{
		var 窗口 = new 收钱快报窗口类()
		{
			Text = "收款",
			Location = new Point(),
			TopMost = true,
		};

		value.Disposed += (a, b) =>
		{
			// 先关闭再释放：模态窗口关闭时主窗口才重新能用（Mono 上只释放不会）
			窗口.Close();
			窗口.Dispose();
		};

		窗口.Controls.Add(value);
		value.SizeChanged += (a, b) => 窗口.ClientSize = value.Size;
		窗口.MinimumSize = value.MinimumSize;
		return 窗口;
	}

	internal static void Show(收款记录类 收款记录)
	{
		Control ctl = new 收款界面(收款记录);
		Show(ctl);
	}

	/// <summary>
	/// Overload matching the amount field's confirm callback; the amount argument is ignored.
	/// </summary>
	private void 确认金额(double 金额)
	{
		确认金额();
	}

	private void 确认金额()
	{
		键盘.Visible = false;

		// Only the first confirmation builds the button, so a later confirmation just hides the
		// keypad.
		if (挂单按钮 == null)
		{
			挂单按钮 = new Button()
			{
				Text = "挂单 &G",
				ForeColor = Color.White,
				BackColor = 挂单颜色,
				AutoSize = true,

			};

			挂单按钮.Click += (a, b) =>
			{
				创建挂单或更新("挂单", "挂单");
				base.Dispose();
			};

			Controls.Add(挂单按钮);

			// SendToBack moves the cash button to the end of the Controls collection, after the
			// pending-order button.
			现金按钮.SendToBack();

			现金按钮.TabIndex = 挂单按钮.TabIndex + 1;

			挂单按钮.Focus();
		}

	}

	private bool 收款到账(float 金额)
	{
		if (金额 == 收款金额)
		{
			base.Dispose();
			return true;
		}
		return false;
	}

	public static bool 收款到账(收款记录类 收款记录)
	{
		// Only successful payments are matched.
		if (收款记录.is成功 == false)
			return false;
		收款记录类 那个带旧备注的挂单 = null;
		try
		{
			// The open panel is checked first: it matches when it holds the same object or when
			// 是否相同 accepts it.
			if (def != null && def.当前收款单 != null)
			{
				if (def.当前收款单 == 收款记录 || 是否相同(def.当前收款单, 收款记录))
				{
					那个带旧备注的挂单 = def.当前收款单;
					def.销毁();
					return true;
				}
			}

			// Otherwise a match is the first unexpired pending order with the same amount whose
			// payment method is empty or shares 微信 or 支付宝 with the payment; expired orders are
			// skipped but stay in the list.
			for (int i = 0; i < 挂单列表.Count; i++)
			{
				var 挂单 = List挂单[i];
				那个带旧备注的挂单 = 挂单;
				if (挂单.过期时间 > 网络时间.Now)
				{
					if (收款记录.金额 == 挂单.金额)
					{
						if (挂单.付款方式.is空())
							return true;
						if (挂单.付款方式.Contains("微信") && 收款记录.付款方式.Contains("微信"))
							return true;
						if (挂单.付款方式.Contains("支付宝") && 收款记录.付款方式.Contains("支付宝"))
							return true;
					}
				}
			}
			// No match, so the finally block changes nothing.
			那个带旧备注的挂单 = null;

		}
		finally
		{
			// Runs for both the open-screen match and a pending-order match: the order's note is
			// appended after the payment's own note, the order is removed from the cached list and
			// deleted, and the payment is saved with the merged note. When the order is the payment
			// itself, it is only removed from the list and saved.
			if (那个带旧备注的挂单 != null)
			{
				挂单列表.Remove(那个带旧备注的挂单);
				if (那个带旧备注的挂单 != 收款记录)
				{
					收款记录.备注 = 收款记录.备注 + 那个带旧备注的挂单.备注;
					那个带旧备注的挂单.删除();
				}
				收款记录.保存();
			}
		}
		return false;
	}

	private void 销毁()
	{
		try
		{
			// Queues Dispose on the control's UI thread. If BeginInvoke throws, for example
			// because no window handle exists, it disposes directly and ignores any failure.
			BeginInvoke(new Action(Dispose));
		}
		catch (Exception)
		{
			try
			{
				Dispose();
			}
			catch (Exception)
			{ }
		}
	}


	/// <summary>
	/// Equal amounts always match. Otherwise a payment in state '创建' matches an open record with
	/// amount 0, such as a panel opened blank.
	/// </summary>
	private static bool 是否相同(收款记录类 当前单, 收款记录类 收款记录)
	{
		if (当前单.金额 == 收款记录.金额)
			return true;
		if (收款记录.状态 == "创建" && 当前单.金额 == 0)
			return true;
		return false;
	}

	public double 收款金额
	{
		get { return 金额字段.金额; }
	}

	private 收款记录类 创建挂单或更新(string 类型, string 状态)
	{
		if (当前收款单 == null)
			当前收款单 = 收款记录类.创建();

		// An empty 类型 marks a record this panel has not typed yet; it gets a six-month expiry and
		// joins the pending list that 收款到账 scans.
		if (当前收款单.类型.is空())
		{
			当前收款单.过期时间 = 网络时间.Now.AddMonths(6);
			挂单列表.Add(当前收款单);
		}
		当前收款单.类型 = 类型;

		decimal new_金额 = (decimal)金额字段.金额;
		// Saves only a new record (id 0) or a changed amount or status; pressing 挂单 again with the
		// same amount writes nothing.
		if (当前收款单.id == 0 || 当前收款单.金额 != new_金额 || 当前收款单.状态 != 状态)
		{
			当前收款单.金额 = new_金额;
			if (当前收款单.状态 != 状态)
			{
				当前收款单.状态 = 状态;
				if (当前收款单.is成功)
					当前收款单.到账时间 = 网络时间.Now;
			}
			收款记录处理队列.def.更新并保存(当前收款单);
		}
		return 当前收款单;
	}
}
public class 收钱快报数据库
{
	/// <summary>
	/// Target version; steps whose threshold exceeds the stored version run, and then this number
	/// is stored.
	/// </summary>
	public const int 数据库版本号 = 28;
	public class 数据库信息 : 数据库.SQLiteHelper.存储类型
	{
		public int 版本 { get; set; }
		public static List<object> 创建()
		{
			return new List<object>()
				{
					new 数据库信息()
					{
						版本 = 0,
					},
				};
		}

	}
	/// <summary>
	/// Starts above every threshold, so no step runs until 升级数据库 has read the stored version.
	/// </summary>
	public static int 数据库旧版本号 = 1000000;

	public static void 升级数据库()
	{
		try
		{
			// 创建 is passed to supply a default row with version 0; version 0 runs every step,
			// including table creation.
			var 数据库信息s = 数据库.SQLiteHelper.主.恢复ListAll<数据库信息>(数据库信息.创建);
			数据库旧版本号 = 数据库信息s[0].版本;
			if (数据库旧版本号 >= 数据库版本号)
				return;
			升级数据库Core();
			数据库信息s[0].版本 = 数据库版本号;
			数据库.默认.Update(数据库信息s[0]);
		}
		catch (Exception ex)
		{
			ex.记录异常("");
		}
	}

	private static void 升级数据库Core()
	{
		try
		{
			List<收款记录类> 收款记录s = null;
			// Changes from several steps are written once by UpdateAll, and Distinct drops
			// repeated references.
			var 需要保存s = new List<object>();
			if (数据库旧版本号 < 1)
			{
				数据库.默认.CreateTables<微信账号>();
				数据库.默认.CreateTables<收款记录类>();
				数据库.默认.CreateTables<顾客>();
				数据库.默认.CreateTables<提示记录>();
				数据库.默认.CreateTables<收款通道列表>();
				数据库.默认.CreateTables<sql查询类>();
				删除顾客昵称特殊符号();
			}
			if (数据库旧版本号 < 2)
			{
				try
				{
					// A version-0 database has no column settings to rename.
					if (数据库旧版本号 != 0)
					{
						var h = 数据库.默认.Find<表格列属性类>("select * from 表格列属性类 where 列名='汇总'");
						if (h != null)
						{
							h.列名 = "备注或留言或汇总";
							需要保存s.Add(h);
						}
					}
					收款记录s = 过滤删除备注(需要保存s);
				}
				catch
				{ }
			}
			if (数据库旧版本号 < 3)
			{
				// Polls every 500 ms until the main window exists, then applies the settings
				// through it.
				while (主窗口类.Def.Created == false)
					Thread.Sleep(500);
				主窗口类.Def.开始执行(() =>
				{
					if (微信支付宝收款语音播报.Properties.Settings.Default.微信收款码文本.is非空())
						微信支付宝收款语音播报.Properties.Settings.Default.显示合并码选项卡 = true;
					if (微信支付宝收款语音播报.Properties.Settings.Default.启用自动收银操作)
						微信支付宝收款语音播报.Properties.Settings.Default.显示对接收银 = true;
				});
			}
			if (数据库旧版本号 < 5)
			{
				// Reuses the records loaded by the version-2 step when that step produced them.
				if (收款记录s == null)
					收款记录s = 数据库.默认.ToListAll<收款记录类>();
				迁移顾客数据for头像(收款记录s);
			}
			if (数据库旧版本号 < 25)
			{
				数据库.默认.CreateTables<配置>();
				配置.def.启用商家收款 = true;
				需要保存s.Add(配置.def);
			}
			数据库.默认.UpdateAll(需要保存s.Distinct());
			if (数据库旧版本号 < 数据库版本号)
			{
				var 语音文件夹 = Directory.CreateDirectory(@".\用于程序加速(可删除)\语音");
				// After any upgrade, deletes cached voice files whose name without its extension
				// is two characters long.
				语音文件夹.批量删除文件(a => Path.GetFileNameWithoutExtension(a).Length == 2);
			}
		}
		catch (Exception ex)
		{
			ex.记录异常("");
		}
	}

	private void 分离支付宝类型到付款方式()
	{
	}

	private static void 迁移顾客数据for头像(List<收款记录类> 收款记录s)
	{
		var ct = 数据库.默认.CreateTables<顾客>();
		if (店铺.店铺顾客.顾客s.Count > 0)
		{
			lock (店铺.店铺顾客.顾客s)
			{
				foreach (var item in 店铺.店铺顾客.顾客s)
				{
					// Takes the first record with the customer's wxid and a non-null payee id;
					// customers without one keep their account id.
					var 收款记录 = 收款记录s.Find(a => a.wxid == item.id && a.收款方id != null);
					if (收款记录 != null)
					{
						item.所属账号id = 收款记录.收款方id;
					}
				}
				// The table is dropped and refilled from the in-memory list while the lock is
				// held.
				数据库.默认.删除表<顾客>();
				数据库.默认.CreateTables<顾客>();
				数据库.默认.InsertAll(店铺.店铺顾客.顾客s);
			}
		}
	}


	private static List<收款记录类> 过滤删除备注(List<object> 需要保存s)
	{
		var 收款记录s = 数据库.默认.恢复ListAll<收款记录类>(收款记录类.缺省创建);
		foreach (var item in 收款记录s)
		{
			// A note of exactly '商品' is cleared; other notes are saved only if filtering changed
			// them.
			if (item.备注 == "商品")
			{
				item.备注 = null;
				需要保存s.Add(item);
			}
			else if (item.备注 != null)
			{
				var 过滤备注 = 微信消息处理类.过滤备注(item.备注);
				if (过滤备注 != item.备注)
				{
					item.备注 = 过滤备注;
					需要保存s.Add(item);
				}
			}
		}
		return 收款记录s;
	}

	private static void 删除顾客昵称特殊符号()
	{
		lock (店铺.店铺顾客.顾客s)
		{
			foreach (var item in 店铺.店铺顾客.顾客s)
			{
				if (item.名称 != null)
					item.Set名称(item.名称);
				if (item.备注昵称 != null)
					item.备注昵称 = item.备注昵称.删除特殊字符_();
			}
		}
		数据库.默认.CreateTables<顾客>();
		数据库.默认.UpdateAll(店铺.店铺顾客.顾客s);
		// Deletes voice cache files whose first character is neither a letter nor a Chinese
		// character.
		if (Directory.Exists(@".\用于程序加速(可删除)\语音"))
			new DirectoryInfo(@".\用于程序加速(可删除)\语音").批量删除文件(
			   s =>
			   {
				   if (s[0].is字母() || s[0].is汉字())
					   return false;
				   return true;
			   }
			   );
	}
}
/// <summary>
/// Tracks the first control of its new parent, copying that control's preferred height and margin
/// whenever it resizes.
/// </summary>
class 跟随带头控件高度标签 : Label
{
	protected override void OnParentChanged(EventArgs e)
	{
		Parent.Controls[0].SizeChanged += _SizeChanged;
		base.OnParentChanged(e);
	}

	private void _SizeChanged(object sender, EventArgs e)
	{
		var c控制 = sender as Control;
		Height = (int)c控制.PreferredSize.Height;
		Margin = c控制.Margin;
	}
}

class 时间标签 : 跟随带头控件高度标签
{
	System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
	public 时间标签()
	{
		timer.Interval = 1000;
		timer.Tick += Timer_Tick;
		timer.Start();
		TextAlign = ContentAlignment.MiddleLeft;
		Text = "00:00";
	}

	protected override void OnVisibleChanged(EventArgs e)
	{
		// The clock stops while hidden.
		timer.Enabled = Visible;
		base.OnVisibleChanged(e);
	}

	protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged(e);
		刷新();
	}

	private void 刷新()
	{
		// A zero height would give a zero font size.
		if (Height == 0)
			return;
		try
		{
			float h = TextRenderer.MeasureText(Text, Font).Height;
			// Scales the font so the text fills three quarters of the height: with Height 40,
			// measured height 20 and size 10, the new size is 10 × 2 × 0.75 = 15.
			Font = new Font(资源.LEDfontFamily, Font.Size * (Height / h * 0.75f));
		}
		catch (Exception)
		{
			float h = TextRenderer.MeasureText(Text, Parent.Font).Height;
			Font = new Font(Parent.Font.FontFamily, Font.Size * (Height / h * 0.75f));
		}
		// Makes OnPaint re-measure Width with the new font.
		文本长度 = 0;
	}

	protected override void OnMouseEnter(EventArgs e)
	{
		BackColor = Color.Black;
		ForeColor = Color.White;
		base.OnMouseEnter(e);
	}
	protected override void OnMouseLeave(EventArgs e)
	{
		// An empty Color makes the label take its parent's background again.
		BackColor = new Color();
		ForeColor = Color.Black;
		base.OnMouseLeave(e);
	}

	private void Timer_Tick(object sender, EventArgs e)
	{
		// A colon on odd seconds and a space on even ones make it blink: 9:05:14 shows "9 05".
		var format = "H:mm";
		if (网络时间.Now.Second % 2 == 0)
			format = "H mm";
		Text = 网络时间.Now.ToString(format);
	}

	int 文本长度;
	protected override void OnPaint(PaintEventArgs e)
	{
		using (var b = new SolidBrush(ForeColor))
		{
			e.Graphics.DrawString(Text, Font, b, new Rectangle(0, 0, Width + 30, Height)
				, new StringFormat() { LineAlignment = StringAlignment.Center });
		}
		// Width is re-measured only when the text length changes, as from "9:59" to "10:00", or
		// after 刷新 resets the length.
		if (文本长度 != Text.Length)
		{
			Width = (int)e.Graphics.MeasureString(Text, Font).Width
				+ Margin.Horizontal + Padding.Horizontal;
			文本长度 = Text.Length;
		}
	}
}
