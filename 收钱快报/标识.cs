/*
 * Keeps a lazily loaded list of customer records keyed by wxid, built by passing the legacy
 * binary-file parser to the 默认 store's restore call. Customers are added, renamed or topped up in
 * memory and written through 默认 or their own 保存. Callers work either by list index (取顾客int, 存在,
 * 取wxid, 增加余额) or by record (wxid顾客, wxid查询). MyFileStream supplies Int32 and length-prefixed
 * string helpers for binary files.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using 数据库;


namespace 收钱快报
{
	public class 顾客管理
	{
		private List<顾客> _顾客s;
		static string 文件名;
		public List<顾客> 顾客s
		{
			// On first read the list is built; if that throws, the error is logged and an empty
			// list is used instead. A list set to null is rebuilt on the next read.
			get
			{
				try
				{
					if (_顾客s == null)
					{
						_顾客s = 默认.恢复ListAll<顾客>(加载顾客旧);
					}
				}
				catch (Exception ex)
				{
					公共功能.记录异常(ex);
					_顾客s = new List<顾客>();
				}
				return _顾客s;
			}
			set { _顾客s = value; }
		}
		#region 文件格式
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private class 数据信息头
		{
		    public Int32 类型;
		    public Int32 版本号;
		    public Int32 验证;
		}
		#endregion
		public string 取wxid(int i)
		{
			if (存在(i) == false) return null;
			return 顾客s[i].id;
		}

		public void 增加余额(int i, float 金额)
		{
			var c = 顾客s[i];
			c.增加余额(金额);
			c.保存();
		}

		public int 取顾客int(string wxid, string 昵称,string 所属账号)
		{
			// A new customer is appended at the end, so its index is Count - 1.
			int i = 顾客s.FindIndex(a => a.id == wxid);
			if (i < 0)
			{
				添加(wxid, 昵称,所属账号);
				i = 顾客s.Count - 1;
			} else if (顾客s[i].名称 != 昵称)
			{
				// The first known name is kept in 备注昵称 before the name is replaced.
				if (顾客s[i].备注昵称 == null)
					顾客s[i].备注昵称 = 顾客s[i].名称;
				顾客s[i].Set名称(昵称);
				默认.Update(顾客s[i]);
			}
			return i;
		}

		public static unsafe List<object> 加载顾客旧()
		{
			MyFileStream Fs=null;
			文件名 = "./店铺顾客.dat";
			var ret = new List<object>(500);
			
			
			try
			{
				Fs = new MyFileStream(文件名);
				var buffer = new byte[Fs.Length];
				Fs.Read(buffer, 0, (int)Fs.Length);

				fixed (byte* pp = buffer)
				{
					// Skips the 12-byte header, which is three Int32 fields as in 数据信息头.
					var p = 12;

					// Each record is 65 bytes: length and id in a 20-byte slot (24), length and
					// name in a 20-byte slot (24), two floats and an int (12), one flag byte and 4
					// skipped bytes. For example, a 142-byte file holds 12 + 2×65, so two records.
					while (p < buffer.Length)
					{
						顾客 a = new 顾客();
						Int32 c = *(Int32*)(pp + p);
						p += 4;
						a.id = Encoding.Default.GetString(buffer, p, c);
						p += 20;
						c = *(Int32*)(pp + p);
						p += 4;
						a.名称 = Encoding.Default.GetString(buffer, p, c);
						p += 20;
						a.余额 = *(float*)(pp + p);
						p += 4;
						a.付款金额总计 = *(float*)(pp + p);
						p += 4;
						a.付款次数总计 = *(int*)(pp + p);
						p += 4;
						a.是微信朋友 = Convert.ToBoolean(*(pp + p));
						p += 1;
						// The registration time is not read from the file; it is set to the
						// current network time.
						a.登记时间 = 网络时间.Now;
						p += 4;
						ret.Add(a);
					}
				}
				Fs.Close();
			}
			catch (Exception ex)
			{
			}

			// Any records parsed before an error are still returned.
			return ret;
		}

		public 顾客 wxid查询(String wxid)
		{
			// The wxid is first passed through 关联账号.Get, and only that result is matched. Entries
			// that are null or have a null id are logged and skipped.
			wxid = 顾客.关联账号.Get(wxid);
			for (int i = 0; i < 顾客s.Count; i++)
			{
				顾客 a = 顾客s[i];
				if (a == null)
					公共功能.记录异常(new Exception("wxid查询:顾客 == null!"));
				else if (a.id == null)
					公共功能.记录异常(new Exception("wxid查询:顾客.id == null!"));
				else if (a.id.Equals(wxid))
					return a;
			}
			return null;
		}

		public 顾客 添加(string wxid, string 昵称,string 所属账号)
		{
			顾客 g = new 顾客(wxid);
			// The customer joins the list before Insert, so it stays in memory even if Insert
			// throws.
			顾客s.Add(g);
			g.Set名称(昵称);
			g.所属账号id = 所属账号;
			try
			{
				默认.Insert(g);
			}
			catch (Exception ex)
			{
			}
			return g;
		}

		public 顾客 wxid顾客(String wxid, String 昵称,string 所属账号)
		{
			// Returns null for an empty wxid or a failed lookup. An unknown wxid creates a new
			// customer.
			if (string.IsNullOrEmpty(wxid)) return null;
			顾客 g;
			try
			{
				g = wxid查询(wxid);
			}
			catch (Exception ex)
			{
				if (顾客s == null)
				{
					公共功能.记录异常(new Exception("wxid查询:顾客s==null"));
				}
				else
					公共功能.记录异常(new Exception("wxid" + wxid+":" + 昵称, ex));
				return null;
			}
			if (g == null)
			{
				g = 添加(wxid, 昵称,所属账号);
			}
			return g;
		}

		public bool 删除(顾客 a)
		{
			return 顾客s.Remove(a);
		}

		public bool 存在(int a)
		{
			return a >= 0 && a < 顾客s.Count;
		}
	}


	class 标识
	{
		String wxid;
		String 微信号;
		String 支付宝标识;
		String 身份标识;
		String 电脑标识;
	}


	class MyFileStream : FileStream
	{
		public MyFileStream(String 文件名, System.IO.FileMode fileMode) : base(文件名, fileMode)
		{

		}

		public MyFileStream(String 文件名) : base(文件名, System.IO.FileMode.Open)
		{

		}


		/// <summary>
		/// Scratch buffer shared by the read helpers. 读出Int16 fills only its first 2 bytes.
		/// </summary>
		byte[] b4 = new byte[4];
		public void 写入(Int32 i)
		{
			this.Write(BitConverter.GetBytes(i), 0, 4);
		}

		public void 写入(float i)
		{
			this.Write(BitConverter.GetBytes(i), 0, 4);
		}

		/// <summary>
		/// Writes an Int32 byte count followed by the bytes in Encoding.Default, the same shape
		/// that 读出string reads back.
		/// </summary>
		public void 写入(String s)
		{
			var a = Encoding.Default.GetBytes(s);
			写入(a.Length);
			this.Write(a, 0, a.Length);
		}

		public int 读出int()
		{
			this.Read(b4, 0, 4);
			return BitConverter.ToInt32(b4, 0);
		}

		public Int16 读出Int16()
		{
			this.Read(b4, 0, 2);
			return BitConverter.ToInt16(b4, 0);
		}
		public string 读出string()
		{
			var ret = new byte[读出int()];

			this.Read(ret, 0, ret.Length);
			return Encoding.Default.GetString(ret);
		}
	}

}
