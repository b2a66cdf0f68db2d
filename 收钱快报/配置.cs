/*
 * Holds the settings row stored through the SQLite helper. The static constructor loads stored 配置
 * rows, creates a default when there are none, and keeps the first as def. 设置 assigns one property
 * by name through reflection and then 保存 uploads it and writes that one column. 重置 replaces def
 * with defaults but keeps its 编号, rebinds every 配置框 and writes the whole row.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using 数据库;
using System.Xml.Serialization;
using 收钱快报.窗口;

namespace 收钱快报
{
	public class 配置 : 数据库.SQLiteHelper.存储类型
	{
		/// <summary>
		/// The table name used by 保存 for single-column updates.
		/// </summary>
		const string 配置类名 = "配置";


		public static 配置 def;
		static 配置()
		{
			var tl=默认.恢复ListAll<配置>(() => new[] { new 配置() });
			def = tl[0];
		}

		public static void 重置()
		{
			def = new 配置() { 编号 = def.编号 };
			配置框.List.ForEach(x => x.重载());
			默认.Update(def);
		}
		public Boolean 启用商家收款 { get; set; }
		public Boolean 禁止自动启用商家收款码 { get; set; }
		public String 获取金额的端口 { get; set; }
		public String 串口端口对之2 { get; set; }
		public String 物理顾显端口 { get; set; }
		public Boolean 转发端口数据 { get; set; }
		public Boolean 到账触发程序_必须与应收金额相同才执行 { get; set; }
		public String 额外COM端口 { get; set; }
		public String 额外COM端口对之2 { get; set; }
		public Boolean 个人微信加商业版样式 { get; set; }
		public Boolean 自动保存设置 { get; set; }
		public Boolean 开启充值活动 { get; set; }

		/// <summary>
		/// True only when the scan prompt is enabled and either merged-code mode is on.
		/// </summary>
		public static bool 开启合并收款码扫码通知() => 主窗口类.软件设置.合并二维码开启扫码提示 && (主窗口类.软件设置.结合版合并收款码 || 主窗口类.软件设置.二次跳转版合并收款码);

		internal static void 设置(string 字段, object val)
		{
			// 字段 must be the exact name of a public property of 配置.
			var prop=def.GetType().GetProperty(字段);
			prop.SetValue(def, val, null);
			保存(字段, val);
		}

		internal static void 保存(string 字段名, object val)
		{
			// When saving is forbidden nothing is uploaded or written, though 设置 has already
			// changed def in memory.
			if (主窗口类.软件设置.禁止保存设置)
			{
				主窗口类.提醒("权限已设置禁止保存设置");
				return;
			}
			// Null is uploaded as null and any other value as its ToString text.
			在线服务.上传设置(字段名, val == null ? null : val.ToString());
			默认.Update(配置类名, "编号", def.编号, 字段名, val);
		}
	}
}
