/*
 * Holds the main window's shared static state and its small helper types. A background wait loop
 * opens the collection manager once the WeChat connection is up. Other helpers are a rounded-top
 * checkbox, a ListView column comparer, hotkey and periodic-event data holders, and a static
 * one-shot timer list. 定时事件.设置 schedules or reschedules an action, and a caller must poll 定时事件.执行
 * so that due actions run.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using 收钱快报;

namespace 收钱快报
{
	public partial class 主窗口类 : 收钱快报窗口类
	{
		public static string 软件目录 = AppDomain.CurrentDomain.BaseDirectory;
		public static bool 正常运行 { get; set; } = true;
		public static bool 默认收费 = true;


		internal static 微信支付宝收款语音播报.Properties.Settings 软件设置 = 微信支付宝收款语音播报.Properties.Settings.Default;

		/// <summary>
		/// Sleeps a second before each check, so it always waits at least one second. It stops
		/// after handing off to 打开收款管理器 once, or when the WeChat process is no longer open.
		/// </summary>
		private void 等微信连接后打开收款管理器()
		{
			do
			{
				Thread.Sleep(1000);
				if (微信.默认微信 != null && 微信.默认微信.已连接微信)
				{
					Def.执行(打开收款管理器);
					break;
				}
			} while (微信.默认微信.进程已打开);
		}

		private void 记录页工具条Panel_VisibleChanged(object sender, EventArgs e)
		{
			if (!(记录页工具条Panel).Visible)
			{
			}
		}

		private void 汇总工具条Panel_VisibleChanged(object sender, EventArgs e)
		{
		}

		private class 付款结果通知类
		{
			DateTime 时间;
			string out订单号;
			string 结果;
		}

		private class 扫码通知类
		{
			public DateTime 时间;
			public string out订单号;
			public string 付款者id;
			public string 类型;
		}

		private class 订单生成成功通知类
		{
			DateTime 时间;
			string out订单号;
			string 订单号;
			float 金额;
			string 付款者id;
		}

		private class 功能组选择框 : CheckBox
		{
			protected override void OnPaintBackground(PaintEventArgs pevent)
			{
				base.OnPaintBackground(pevent);
			}

			protected override void OnSizeChanged(EventArgs e)
			{
				SetWindowRegion();
				this.BackColor = 主题.默认背景色;
				this.ForeColor = 主题.字体颜色;
				base.OnSizeChanged(e);
			}

			/// <summary>
			/// Clips the control to its current size with a radius of 8 on the top corners only.
			/// OnSizeChanged calls it, so the shape follows every resize.
			/// </summary>
			public void SetWindowRegion()
			{
				System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, this.Width, this.Height);
				System.Drawing.Drawing2D.GraphicsPath temPath = GraphicsPathHelper.CreatePath(rect, 8, GraphicsPathHelper.RoundStyle.Top, false);
				this.Region = new System.Drawing.Region(temPath);
			}

		}

		public class ListViewItemComparer : System.Collections.IComparer
		{
			public bool sort_b;
			private int col;
			public ListViewItemComparer(int column, bool sort)
			{
				col = column;
				sort_b = sort;
			}
			/// <summary>
			/// If both cells parse as double, they are compared as numbers, so "9" comes before
			/// "10". Otherwise they are compared as strings, where "10" comes before "9". When
			/// sort_b is true the result is negated to sort descending.
			/// </summary>
			public int Compare(object x, object y)
			{
				int returnVal;
				string a = ((ListViewItem)x).SubItems[col].Text;
				string b = ((ListViewItem)y).SubItems[col].Text;
				if (double.TryParse(a, out double A) && double.TryParse(b, out double B))
				{
					returnVal = A.CompareTo(B);
				}
				else
				{
					returnVal = string.Compare(a, b);/*按字符串进行比较，――――排序的方法*/
				}

				if (sort_b)
					return (-returnVal);//按降序排序
				else
					return (returnVal);//按升序排序   
			}
		}

		public class 快捷键
		{
			public string 名称 { get; set; }
			public Keys 按键 { get; set; }
			public bool 启用 { get; set; }
			public string 方法 { get; set; }
		}

		public class 定时事件
		{
			public DateTime 执行时间;
			public Action 事件;

			public static List<定时事件> list = new List<定时事件>();

			/// <summary>
			/// Removes only the first entry whose action equals the given delegate.
			/// </summary>
			public static void 删除(Action 事件)
			{
				for (int i = 0; i < list.Count; i++)
				{
					定时事件 定时事件 = list[i];
					if (定时事件.事件 == 事件)
					{
						list.RemoveAt(i);
						return;
					}
				}
			}

			/// <summary>
			/// 设置延迟后调用事件
			/// </summary>
			static public void 设置(Action 事件, double 秒数)
			{
				// Keeps one entry per action, so scheduling the same action again moves its time
				// instead of adding a second entry. For example, 设置(f,5) then 设置(f,10) runs f
				// once, 10 seconds after the second call.
				定时事件 定时事件 = list.Find(item => item.事件 == 事件);
				if (定时事件 == null) list.Add(定时事件 = new 定时事件() { 事件 = 事件 });
				定时事件.执行时间 = DateTime.Now.AddSeconds(秒数);
			}

			internal static void 执行()
			{
				// Runs the first due action found and returns. If that action throws, the scan
				// carries on.
				if (list.Count > 0)
				{
					for (int i = 0; i < list.Count; i++)
					{
						if (list[i].执行时间 <= DateTime.Now)
						{
							try
							{
								Action method = list[i].事件;
								// The entry is removed before the call, so the action can
								// reschedule itself through 设置 without losing its new entry.
								list.RemoveAt(i);
								method();
							}
							catch (Exception)
							{
								continue;
							}
							return;
						}
					}
				}
			}
		}

		public class 定期事件
		{
			public DateTime 执行时间;
			public Action<object> 事件;
			public TimeSpan 时间间隔;
			public object 参数;
			public string 名称;
		}

		//实现IWin32Window接口  
		private class Win32Window : IWin32Window
		{
			/// <summary>
			/// Copied from the form when constructed and returned through the explicit
			/// IWin32Window.Handle.
			/// </summary>
			public IntPtr Handle;
			public Win32Window(Form form)
			{
				Handle = form.Handle;
			}
			IntPtr IWin32Window.Handle
			{
				get { return this.Handle; }
			}
		}

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private delegate int My_controlfp(int n, int mask);

		delegate void 带sting(string s);
	}
}
