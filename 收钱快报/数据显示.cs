/*
 * Central registry of the data classes the program can show, plus built-in default display
 * settings for rows, tables and columns. The static constructor fills 输出类信息s, which sql查询类
 * searches by class name and extends with generated types. Each entry's 构造函数 yields default rows,
 * and 变动 clears a cached setting list or refreshes the view list. The default lists colour payment
 * rows by keyword, set table fonts, and fix column widths, visibility and editability.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
namespace 收钱快报
{
    public class 数据显示
    {
		/// <summary>
		/// One saved UI property value, keyed by window, control and property name.
		/// </summary>
		public class 界面设置
		{
			/// <summary>
			/// 窗口类的类名，如“自定义登录录入窗口”
			/// </summary>
			public String 窗口名称 { get; set; }
			/// <summary>
			/// 控件实例的名字，如“登录刷卡框”
			/// </summary>
			public String 控件名称 { get; set; }
			/// <summary>
			/// 属性的名称，一般指数据相关的属性值会被保存在本地,
			/// 比如boolConverter类型的属性，Checked的值true与false
			/// </summary>
			public String 属性名称 { get; set; }
			/// <summary>
			/// 通常使用string，而具体值将被类型转换器转换到此typeConv类型
			/// </summary>
			public String 属性值 { get; set; }
		}
        public class 类信息类
        {
            public string 名称 { get; set; }

            /// <summary>
            /// Returns default objects for the class; null where the class has none.
            /// </summary>
            public Func<List<object>> 构造函数;
            public Type 类型;
            
            /// <summary>
            /// In the registrations below this clears the matching cached list in 数据表格Base0 or
            /// refreshes the main view list.
            /// </summary>
            public Action 变动;
            public bool 不显示;
            public bool 隐藏;

            /// <summary>
            /// Short runtime type name, the key sql查询类 compares with table and output class names.
            /// </summary>
            public string 类名称 => 类型 == null ? null : 类型.Name;
        }
        /// <summary>
        /// The same instance is the first element of 表格属性默认值, so changes to its fields show through
        /// both.
        /// </summary>
        public static 表格属性类 预览统计表格属性类 = new 表格属性类()
        {
            名称 = "预览统计",
            表名 = "统计类",
            字体名称 = "宋体",
            字体大小 = 30.0f,
        };

        public static List<数据显示.类信息类> 输出类信息s;

        /// <summary>
        /// Each entry pairs a keyword with the column it is checked against, 类型 or 状态, plus colours
        /// and font; 付款超时 has the highest 优先级 at 10000, several others 1000, the rest none set.
        /// </summary>
        public static List<object> 行属性默认值()
        {
            return new List<object>
            {
                new 表格行属性类 { 名称 = "微信", 关键词 = "微信", 列名 = "类型" },
                new 表格行属性类 { 名称 = "支付宝", 关键词 = "支付宝", 列名 = "类型", 前景色 = Color.Blue },
				
				new 表格行属性类 { 名称 = "新用户", 关键词 = "新用户", 列名 = "类型", 前景色 = Color.Red },
                new 表格行属性类 { 名称 = "消费", 关键词 = "消费", 列名 = "类型", 前景色 = Color.SteelBlue },
                new 表格行属性类 { 名称 = "升级软件", 关键词 = "升级", 列名 = "类型", 前景色 = Color.DimGray },
                new 表格行属性类 { 名称 = "充值", 关键词 = "充值", 列名 = "类型", 前景色 = Color.DarkGreen, 优先级 = 1000 },
                new 表格行属性类 { 名称 = "挂单", 关键词 = "挂单", 列名 = "状态", 前景色 = Color.White, 优先级 = 1000, 背景色 = 收款界面.挂单颜色, 字体风格=FontStyle.Bold },
                new 表格行属性类 { 名称 = "微信转账", 关键词 = "微信转账", 列名 = "类型", 前景色 = Color.Chocolate, 优先级 = 1000 },
                new 表格行属性类 { 名称 = "微信红包", 关键词 = "微信红包", 列名 = "类型", 前景色 = Color.Red, 优先级 = 1000 },
				
                new 表格行属性类 { 名称 = "付款暂停", 关键词 = "暂停", 列名 = "状态", 前景色 = Color.White, 背景色 = Color.DarkGreen, 优先级 = 1000 },
                new 表格行属性类 { 名称 = "付款超时", 关键词 = "超时", 列名 = "状态", 前景色 = Color.White, 背景色 = Color.Red, 优先级 = 10000 },
                new 表格行属性类 { 名称 = "付款取消", 关键词 = "取消", 列名 = "状态", 前景色 = Color.White, 背景色 = Color.Red, 优先级 = 1000 },

				
                new 表格行属性类 { 名称 = "付款扫码", 关键词 = "扫码", 列名 = "状态", 前景色 = Color.Green, 字体风格 = FontStyle.Bold, 优先级 = 1000 },
            };
        }
        public static List<object> 表格属性默认值()
        {
            // 默认设置 has no 表名, unlike the two 统计类 entries.
            return new List<object>
            {
                预览统计表格属性类,
                new 表格属性类 {名称 = "统计", 表名 = "统计类", 字体名称 = "宋体" , 字体大小 = 22.0f},
                new 表格属性类 {名称 = "默认设置", 字体名称 = "宋体" , 字体大小 = 19.0f}
            };
        }
        public static List<object> 列属性默认值()
        {
            var 结果 = new List<object>();
            // 名称 may repeat with a different 列名 or 表名, such as the two hidden wxid columns for
            // 收益记录类 and 收款记录类; entries without 表名 leave it unset.
            结果.Add(new 表格列属性类 { 名称 = "收益类型", 列名 = "类型", 宽度 = 260, 可编辑 = false, 表名 = "收益记录类" });
            结果.Add(new 表格列属性类 { 名称 = "收益来源", 列名 = "来源人", 宽度 = 384, 可编辑 = false, 表名 = "收益记录类" });
            结果.Add(new 表格列属性类 { 名称 = "wxid", 列名 = "wxid", 隐藏 = true, 表名 = "收益记录类" });
            结果.Add(new 表格列属性类 { 名称 = "wxid", 列名 = "wxid", 隐藏 = true, 表名 = "收款记录类" });

            结果.Add(new 表格列属性类 { 名称 = "序号", 列名 = "序号", 隐藏 = true });
            结果.Add(new 表格列属性类 { 名称 = "留言", 列名 = "留言", 隐藏 = true, 表名 = "收款记录类" });
            结果.Add(new 表格列属性类 { 名称 = "收款码备注", 列名 = "备注", 隐藏 = true, 表名 = "收款记录类" });
            结果.Add(new 表格列属性类 { 名称 = "备注", 列名 = "备注或留言或汇总", 宽度 = 210, 表名 = typeof(收款记录类).Name, 字体大小 = 13f });
            结果.Add(new 表格列属性类 { 名称 = "收款记录列", 表名 = "收款记录类", 隐藏=true});

            结果.Add(new 表格列属性类 { 名称 = "属性", 列名 = "字体名称", 隐藏 = true });
            结果.Add(new 表格列属性类 { 名称 = "属性", 列名 = "字体大小", 隐藏 = true });
            结果.Add(new 表格列属性类 { 名称 = "属性", 列名 = "字体风格", 隐藏 = true });
            结果.Add(new 表格列属性类 { 名称 = "语句", 列名 = "语句", 隐藏 = true });
            结果.Add(new 表格列属性类 { 名称 = "语句", 列名 = "sql语句", 宽度 = 800 });
            结果.Add(new 表格列属性类 { 名称 = "提示内容", 列名 = "显示文本", 宽度 = 600 });
            
            结果.Add(new 表格列属性类 { 名称 = "金额", 列名 = "金额", 宽度 = 125, 可编辑 = false, 字体名称 = "宋体", 表名 = "收款记录类", 字体大小 = 26.25f, 字体风格 = FontStyle.Bold });
            结果.Add(new 表格列属性类 { 名称 = "类型", 列名 = "类型", 宽度 = 130, 可编辑 = false, 字体名称 = "宋体", 表名 = "收款记录类", 字体大小 = 13f });
            结果.Add(new 表格列属性类 { 名称 = "付款者", 列名 = "昵称", 宽度 = 100, 可编辑 = false, 表名 = "收款记录类", 字体名称 = "宋体", 字体大小 = 14f });
            结果.Add(new 表格列属性类 { 名称 = "次数", 列名 = "付款次数", 宽度 = 45, 可编辑 = false, 表名 = "收款记录类", 字体名称 = "宋体", 字体大小 = 15f });
            
            // 显示顺序 is set only on these settings-editor columns, ranging from 0 to 3.
            结果.Add(new 表格列属性类 { 名称 = "名称", 列名 = "名称", 宽度 = 160 , 显示顺序=0});
            结果.Add(new 表格列属性类 { 名称 = "列名", 列名 = "列名", 宽度 = 160, 显示顺序 = 0 });
            结果.Add(new 表格列属性类 { 名称 = "字体", 列名 = "字体", 显示顺序 = 1 });
            结果.Add(new 表格列属性类 { 名称 = "字体颜色", 列名 = "前景色", 显示顺序 = 2 });
            结果.Add(new 表格列属性类 { 名称 = "关键词", 列名 = "关键词", 显示顺序 = 3 });
            结果.Add(new 表格列属性类 { 名称 = "顾客", 列名 = "名称", 显示顺序 = 0, 宽度=150, 可编辑 = false });
            
            结果.Add(new 表格列属性类 { 名称 = "计数", 列名 = "计数", 宽度 = 65, 可编辑 = false });
            
            
            结果.Add(new 表格列属性类 { 名称 = "时间", 列名 = "创建时间", 宽度 = 196, 可编辑 = false, 表名 = "收款记录类", 字体名称 = "宋体", 字体大小 = 15.0f, 前景色 = Color.DimGray });

            return 结果;
        }

        /// <summary>
        /// 收益记录类型 is converted from the service-reference class first because the 收益记录 registration
        /// below reads it.
        /// </summary>
        static 数据显示()
        {
            收益记录类型 = ClassHelper.WPC类型转换为sql类型<收钱快报.ServiceReference2.收益记录类>();
            // A class becomes findable by 类名称 only once listed here; 不显示 and 隐藏 stay false unless
            // set.
            输出类信息s = new List<数据显示.类信息类>()
            {
                new 数据显示.类信息类(){名称= "收款记录",构造函数=收款记录类.缺省创建 , 类型=typeof(收款记录类)},
                new 数据显示.类信息类(){名称= "收款通道列表",构造函数=null , 类型=typeof(收款播报.收款通道列表)},
                
                new 数据显示.类信息类(){名称= "顾客",构造函数=顾客管理.加载顾客旧 ,类型=typeof(顾客)},
                new 数据显示.类信息类(){名称= "视图列表",构造函数=null , 类型=typeof(sql查询类), 变动=()=> 主窗口类.Def.视图列表.刷新() },
                new 数据显示.类信息类(){名称= "表格行属性",构造函数= 行属性默认值 , 类型=typeof(表格行属性类), 变动=()=>数据表格Base0.表格行属性s=null },
                new 数据显示.类信息类(){名称= "表格列属性",构造函数= 列属性默认值 , 类型=typeof(表格列属性类), 变动=()=>数据表格Base0.表格列属性s=null },
                new 数据显示.类信息类(){名称= "表格属性",构造函数= 表格属性默认值 , 类型=typeof(表格属性类), 变动=()=>数据表格Base0.表格属性s=null },
                new 数据显示.类信息类(){名称= "收益记录", 构造函数=null , 类型=收益记录类型},
                new 数据显示.类信息类(){名称= "异常记录", 构造函数=null , 类型=typeof(公共功能.异常记录)},
                new 数据显示.类信息类(){名称= "天数排行榜" , 构造函数=在线服务.天数排行榜 , 类型=typeof(在线服务.天数排行榜class)},
                new 数据显示.类信息类(){名称= "提示记录" , 类型=typeof(悬浮窗口.提示记录)},
                new 数据显示.类信息类(){名称= "日志记录" , 类型=typeof(公共功能.日志记录) , 不显示=false},
            };
        }

        /// <summary>
        /// 显示列表
        /// </summary>
        public static List<sql查询类> sql查询列表s;

        /// <summary>
        /// Scans every type in the executing assembly and returns the first whose short Name equals
        /// tableName, ignoring namespace; null when none matches.
        /// </summary>
        public static Type GetTypeByTableName(string tableName)
        {
            Assembly assembly = Assembly.GetExecutingAssembly(); //从指定程序集加载指定类名的类型
            Type[] types = assembly.GetTypes();
            foreach (Type t in types)
            {
                if (t.Name == tableName) return t;
            }
            return null;
        }

        /// <summary>
        /// 数据源，直接乱写的类名称。
        /// </summary>
        public static Type 收益记录类型;
    }


}
