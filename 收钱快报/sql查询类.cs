/*
 * Holds one saved view as a SQLite select statement plus display metadata, and reads from that
 * text what the grid needs. The constructor infers the output class: aliased columns get a
 * generated type registered in 数据显示.输出类信息s, otherwise the table after 'from' is used. 添加条件 splices
 * conditions into the where clause, and 语句 uses it to add the time range from 刷新时间段表达式. 列类型信息s
 * must be set before the time-column and sort-info members run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using 数据库;
namespace 收钱快报
{
	public class sql查询类
	{
		[Description("自定义名字")]
		[Category("用户自定义")]
		[SQLite.NotNull]
		public string 名称 { get; set; } = "未命名";

		/// <summary>
		/// Cache behind 排序信息; built once from the order-by text unless assigned directly.
		/// </summary>
		private 排序信息类型 T排序信息;


		public sql查询类()
		{
		}
		/// <summary>
		/// Copies only the persisted fields; 时间段表达式, 列类型信息s, the sort cache and 集合表达式 start empty.
		/// </summary>
		public sql查询类(sql查询类 sql)
		{
			this.sql语句 = sql.sql语句;
			this.名称 = sql.名称;
			this.类名称 = sql.类名称;
			this.显示权重 = sql.显示权重;
			this.id = sql.id;
		}
		/// <summary>
		/// Rewrites sql语句 in place, so each call nests the earlier conditions one level deeper in
		/// parentheses.
		/// </summary>
		public void 添加条件(string 语句, string 连接词 = "and")
		{
			this.sql语句 = 添加条件(this.sql语句, 语句, 连接词);
		}
		class where语句解析器
		{
			const String 关键词 = "()\" <=>";
			public String 解析(String 语句)
			{
				语句 = 语句.Trim();
				if (语句[0] == '(')
				{
					语句 = 解析(语句.Substring(1));
					if (语句[0] != ')') throw new Exception("缺少 ')'");
				}
				else
				{
					语句 = 解析比较语句(语句);
				}
				throw new Exception();
			}
			String 解析比较语句(String 语句)
			{
				Int32 n = 0;
				for (; n < 语句.Length; n++)
				{
					if (!文本.is字字符(语句[n]))
					{
						break;
					}
				}
				String 左词 = 语句.Substring(0, n);
				if (左词 == "") throw new Exception("缺少左词");

				for (; n < 语句.Length; n++)
				{
					if (文本.is字字符(语句[n]))
					{
						break;
					}

				}

				throw new Exception();
			}
		}

		/// <summary>
		/// 根据条件创建表达式
		/// </summary>
		/// <returns></returns>
		数据库.运算生成集合 whereTo集合表达式()
		{
			Int32 p = this.sql语句.IndexOf("where ");
			if (p <= 0) throw new Exception("IndexOf(where?");
			p += 6;
			String 条件 = this.sql语句.Substring(p);
			//一.确定有几个条件
			new where语句解析器().解析(条件);

			throw new Exception();
		}
		public static String 添加条件(String sql语句, String 语句, String 连接词)
		{
			// Returns the statement unchanged when 文本.存在空白分隔符 finds the condition already joined
			// by this connector on either side, or right after 'where'.
			if (文本.存在空白分隔符(sql语句, 语句, 连接词))
				return sql语句;

			if (文本.存在空白分隔符(sql语句, 连接词, 语句))
				return sql语句;
			if (文本.存在空白分隔符(sql语句, "where", 语句))
				return sql语句;

			Int32 p = sql语句.IndexOf("where ");
			if (p > 0)
			{
				p += 6;
				// Example: "select * from t where a=1" with "b=2" gives "select * from t where b=2
				// and (a=1)".
				String 原条件 = sql语句.Substring(p);
				Int32 e = 原条件.Length;
				// The old condition ends at the first group by, order by or limit, so only the
				// condition is parenthesised and the tail follows it.
				foreach (var 尾 in new[] { " group by", " order by", " limit" })
				{
					var k = 原条件.IndexOf(尾);
					if (k >= 0 && k < e) e = k;
				}
				return sql语句.Substring(0, p) + 语句 + " " + 连接词 + " (" + 原条件.Substring(0, e) + ")" + 原条件.Substring(e);
			}
			else
			{
				// Without a where clause the condition goes after the first word following 'from
				// ', e.g. 'select * from t order by a' with 'b=2' gives 'select * from t where b=2
				// order by a'; with nothing after the table it is appended.
				p = sql语句.IndexOf("from ");
				p += 5;
				p = sql语句.IndexOf(' ', p);
				if (p > 0)
				{
					return sql语句.Substring(0, p) + " where " + 语句 + " " + sql语句.Substring(p);
				}
				else return sql语句 + " where " + 语句;
			}
		}
		public sql查询类(String _sql语句, String 名称 = null, string 输出类型 = null)
		{
			this.sql语句 = _sql语句;
			var 来源类型 = 文本.取中间字段容或右空(this.sql语句, "from ", " ");

			if (输出类型 == null)
			{
				// Lower-cased first, so SUM and sum both match in 判断类型 and alias names are kept in
				// lower case.
				var 语句 = 文本.取中间字段(this.sql语句, "select ", " from").Trim().ToLower();

				if (语句.Contains(" as "))
				{
					var r0 = 语句.Split(new char[] { ',' }).ToList();
					//step1.专门处理参数内部含有逗号的情况
					for (int i = 0; i < r0.Count - 1; i++)
					{
						// Rejoins a column split at a comma inside a call: for 'sum(a,b) as x' the
						// piece 'sum(a' has no ')' after its '(' while the next piece does, so
						// both are merged.
						var p = r0[i].IndexOf('(') + 1;

						if (p >= 1 && p < r0[i].Length)
						{
							if (r0[i].IndexOf(')', p) <= 0 && r0[i + 1].Contains(')'))
							{
								r0[i] = r0[i] + "," + r0[i + 1];
								r0.RemoveAt(i + 1);
							}
						}
					}
					var r = new 类成员属性[r0.Count];
					System.String 类型名称 = null;
					for (int i = 0; i < r.Length; i++)
					{
						var key_value = r0[i].Split(new string[] { " as " }, 2, StringSplitOptions.None);
						var item = r[i] = new 类成员属性();
						if (key_value.Length >= 1)
						{
							var 来源表达式 = key_value[0].Trim();
							item.name = key_value[key_value.Length - 1].Trim();
							//判断表达式
							item.Type = 判断类型(来源表达式);
							// Falls back to the same-named property of the source table's
							// registered class, or string when that class or property is missing.
							if (item.Type == null)
							{
								var 类型 = 数据显示.输出类信息s.Find((a) => a.类名称 == 来源类型);
								if (类型 != null)
								{
									try
									{
										var p = 类型.类型.GetProperty(item.name);
										if (p != null)
											item.Type = p.PropertyType;
										else item.Type = typeof(string);
									}
									catch (Exception ex)
									{

									}
								}
								else item.Type = typeof(string);
							}
							// E.g. 'count(*) as n, sum(金额) as s' gives the type name
							// 'n_Int32s_Single'.
							类型名称 += item.name + "_" + item.Type.Name;
						}
					}
					// Identical column sets reuse the type registered earlier; otherwise one is
					// created and added hidden to 数据显示.输出类信息s.
					var 结果类型 = 数据显示.输出类信息s.FirstOrDefault((a) => a.类名称 == 类型名称)?.类型;
					if (结果类型 == null)
					{
						var pis = new ClassHelper.CustPropertyInfo[r.Length];

						for (int j = 0; j < pis.Length; j++)
							pis[j] = new ClassHelper.CustPropertyInfo(r[j].Type, r[j].name);

						结果类型 = ClassHelper.创造Type(类型名称, pis);

						var dep = new 数据显示.类信息类() { 不显示 = true, 隐藏 = true, 类型 = 结果类型 };
						数据显示.输出类信息s.Add(dep);
					}
					输出类型 = 结果类型.Name;
				}
				else
				{
					输出类型 = 来源类型;
				}
			}

			// Strips 'select ', cuts at ' order by', drops '* from ', relabels where and group by,
			// then keeps 5 characters, e.g. 'select * from 收款记录类 where …' gives '收款记录类'.
			if (名称 == null)
			{
				名称 = this.sql语句.Replace("select ", "");
				Int32 q = 名称.IndexOf(" order by");
				if (q > 0)
				{
					名称 = 名称.Substring(0, q);
				}
				名称 = 名称.Replace("* from ", "");
				名称 = 名称.Replace("where ", "筛选:");
				名称 = 名称.Replace("group by", "分组按");
				名称 = 名称.Trim();
				if (名称.Length > 5)
					名称 = 名称.Substring(0, 5);

			}
			this.名称 = 名称;
			this.类名称 = 输出类型;
		}

		/// <summary>
		/// Sum maps to float and count to Int32 when 文本.取中间字段 finds text between the keyword and
		/// ')'; otherwise null, so the caller looks the type up.
		/// </summary>
		private static Type 判断类型(String 来源表达式)
		{

			if (文本.is非空(文本.取中间字段(来源表达式, "sum", ")")))
				return typeof(float);
			else if (文本.is非空(文本.取中间字段(来源表达式, "count", ")")))
				return typeof(Int32);
			else return null;
		}

		/// <summary>
		/// Rebuilds the order-by clause, preferring desc; null when neither direction is found.
		/// </summary>
		public String 排序语句()
		{
			var 语句 = 文本.取中间字段容或右空(this.sql语句, " order by ", " desc");
			if (语句 != "" && this.sql语句.Contains(" desc"))
				return " order by " + 语句 + " desc";
			else
			{
				语句 = 文本.取中间字段容或右空(this.sql语句, " order by ", " asc");
				if (语句 != "") return " order by " + 语句 + " asc";
				else return null;
			}
		}

		public enum 排序方向枚举
		{
			无 = 0,
			从小到大 = 1,
			从大到小 = 2,
		}


		[Browsable(false)]
		public String 语句
		{
			get
			{
				// sql语句 itself is untouched; the time range, and for 收款记录类 the deleted-status
				// filter plus the {班次起始时间} replacement, go into this copy.
				String 结果 = this.sql语句;

				if (this.时间段表达式 != null)
					结果 = 添加条件(结果, this.时间段表达式, "and");
				if (this.类名称 == "收款记录类")
					结果 = 添加条件(结果, "状态!='删除'", "and").Replace("{班次起始时间}", 微信支付宝收款语音播报.Properties.数据.Default.起始时间.ToString("yyyy-MM-dd HH:mm:ss"));
				return 结果;
			}
		}

		[Description("系统自动生成")]
		[Category("")]
		[SQLite.PrimaryKey]
		[SQLite.AutoIncrement]
		[Browsable(false)]
		public Int32 id { get; set; }

		/// <summary>
		/// 显示 lives in the sign of 显示权重: hiding weight 3 makes it -3, showing restores 3, and
		/// showing at weight 0 sets 1.
		/// </summary>
		[Description("在显示视图列表中显示,便于日常切换")]
		[Category("")]
		[SQLite.Ignore]
		public bool 显示 { get { return this.显示权重 > 0; } set { if (this.显示 != value) { if (this.显示权重 == 0) { if (value) this.显示权重 = 1; } else this.显示权重 = -this.显示权重; } } }

		[SQLite.Ignore]
		public string 排序列名称
		{
			get
			{
				String 结果 = null;
				// Takes the word after 'order by'; otherwise the registered class's first DateTime
				// property, else its first property, and null if that lookup throws.
				var p = this.sql语句.IndexOf(" order by");
				if (p > 0)
				{
					结果 = 文本.取中间字段容或右空(this.sql语句.Substring(p), "order by ", " ");
				}
				if (文本.is空(结果))
				{
					try
					{
						var 类 = 数据显示.输出类信息s.Find((a) => a.类名称 == this.类名称);

						var ps = 类.类型.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						var p0 = ps.FirstOrDefault((a) => a.PropertyType == typeof(DateTime));
						if (p0 == null)
							p0 = ps[0];
						结果 = p0.Name;
					}
					catch (Exception ex)
					{

					}
				}
				return 结果;
			}
		}

		[SQLite.Ignore]
		public sql查询类.排序方向枚举 排序方向
		{
			get
			{
				// ' asc' is tested first, so text containing both words reports ascending.
				if (this.sql语句.Contains(" asc")) return 排序方向枚举.从小到大;
				else if (this.sql语句.Contains(" desc")) return 排序方向枚举.从大到小;
				else return 排序方向枚举.无;
			}
		}

		[Description("用于列表排序,为了经常使用的放在前面")]
		[Category("")]
		public int 显示权重 { get; set; }

		[Description("保存的原始查询数据的语句,应符合sqlite的sql语法")]
		[Category("专业自定义")]
		public String sql语句 { get; set; }

		[Description("保存数据的类型名称,一般与表名称相同")]
		[Category("")]
		[SQLite.NotNull]
		public String 类名称 { get; set; }

		internal List<PropertyInfo> 列类型信息s;
		public String 时间段表达式;


		private string 计算默认时间列()
		{
			var ps = 列类型信息s.FirstOrDefault((a) => a.PropertyType == typeof(DateTime));
			if (ps == null) return null;
			return ps.Name;
		}

		[可视(false)]
		[SQLite.Ignore]
		public 排序信息类型 排序信息
		{
			get
			{
				try
				{
					// When building throws, e.g. 列类型信息s unset or the column not in it, the result
					// is null and the next read tries again.
					if (this.T排序信息 == null)
						this.T排序信息 = new 排序信息类型()
						{
							降序排序 = this.排序方向 == 排序方向枚举.从大到小,
							属性名称 = 排序列名称,
							属性类型 = 列类型信息s.FirstOrDefault((a) => a.Name == 排序列名称).PropertyType,
						};
				}
				catch (Exception)
				{
				}

				排序信息类型 结果 = this.T排序信息;
				return 结果;
			}
			set => this.T排序信息 = value;
		}

		internal void 刷新时间段表达式()
		{
			String dateT = 计算默认时间列();
			try
			{
				this.时间段表达式 = null;
				if (this.sql语句 == null)
					return;
				if (this.名称 == "查询结果")
					return;
				// Unless the SQL mentions 班次, no range is added when the time column is already
				// followed by 'between' or by a comparison operator before 'date'.
				if (!this.sql语句.Contains("班次"))
				{
					var key0 = 文本.取中间字符串(this.sql语句, dateT, "between");
					if (key0 != "" && key0.Trim() == "")
						return;
					var key = 文本.取中间字段(this.sql语句, dateT, "date").Trim();
					if (key == "<=" || key == ">=" || key == "=" || key == "!=" || key == "!>" || key == "!<" || key == "==" || key == "<>")
						return;
				}

				this.时间段表达式 = 时间段视图列表.Def.生成时间段sql表达式(dateT);

				// Drops the range when the statement already contains it, so 语句 does not add it
				// twice.
				if (this.时间段表达式 != null && this.sql语句.Contains(this.时间段表达式))
					this.时间段表达式 = null;
			}
			catch (Exception ex)
			{
				公共功能.记录异常(ex);
			}
		}

		/// <summary>
		/// Name and type of one select-list column, used to build the generated type.
		/// </summary>
		private class 类成员属性
		{
			public string name;
			public Type Type;
		}

		public 数据库.运算生成集合 集合表达式;

		internal 数据库.运算生成集合 To集合表达式()
		{
			// Cached after the first call, so the time range stays at that call's network time and
			// view settings.
			if (this.集合表达式 == null)
			{
				this.集合表达式 = new 数据库.筛选("表名称", this.类名称);
				this.集合表达式 = this.集合表达式.附加StringTo时间段表达式(网络时间.Now, 时间段视图列表.Def.Text, 计算默认时间列(), 时间段视图列表.Def.第几);
			}
			return this.集合表达式;
		}
	}
}
