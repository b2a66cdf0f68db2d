/*
 * Defines the stored display-style records for grids: a base with font and colour settings, a
 * table-level style, and row and column styles that rank by priority. Font and Color values are
 * not stored as such; each is split into plain columns (name, size, style, ARGB ints), and wrapper
 * properties rebuild the value on read. 字体属性修改处理 keeps text and background readable after one of
 * them is edited. Each 恢复ListAll loads its row or column styles once into a static list on
 * 数据表格Base0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace 收钱快报
{
    public class 字体属性
    {
        /// <summary>
        /// A record whose name, size and style are all at their defaults counts as using the
        /// default font.
        /// </summary>
        internal bool 非默认字体 => 文本.is非空(字体名称) || 字体大小 > 0 || 字体风格 != FontStyle.Regular;
        /// <summary>
        /// Takes the name of the property that was just edited. Example: a background with
        /// brightness 0.3 and black text turns the text white; black text chosen over a black
        /// background turns the background white, and white over white turns it black. Any other
        /// property name does nothing.
        /// </summary>
        public static void 字体属性修改处理(字体属性 a字体属性, string name)
        {
            if (a字体属性 == null) return;
            if (name == nameof(背景色))
            {
                // GetBrightness runs from 0 to 1, and 0.55 marks the cut between dark and light
                // backgrounds.
                if (a字体属性.背景色.GetBrightness() < 0.55)
                {
                    if (a字体属性.前景色.ToArgb() == Color.Black.ToArgb() || a字体属性.前景色 == Color.Transparent)
                        a字体属性.前景色 = Color.White;
                }
                else
                {
                    if (a字体属性.前景色.ToArgb() == Color.White.ToArgb())
                        a字体属性.前景色 = Color.Black;
                }
            }
            else if (name == nameof(前景色))
            {
                if (a字体属性.前景色.ToArgb() == Color.Black.ToArgb())
                {
                    if (a字体属性.背景色.ToArgb() == Color.Black.ToArgb())
                        a字体属性.背景色 = Color.White;
                }
                else
                {
                    if (a字体属性.前景色.ToArgb() == Color.White.ToArgb() && a字体属性.背景色.ToArgb() == Color.White.ToArgb())
                        a字体属性.背景色 = Color.Black;
                }
            }
        }
        [SQLite.PrimaryKey()]
        [SQLite.AutoIncrement]
        public int id { get; set; }

        [Description("自定义命名")]
        [Category("")]
        public string 名称 { get; set; }

        [Description("")]
        [Category("界面设计")]
        [SQLite.Ignore()]
        public Font 字体 {
            get
            {
                // A size of zero or less, as on a new record, falls back to 宋体 at 20 points with
                // the stored style. Every read builds a new Font.
                if (字体大小<= 0) return new Font("宋体", 20, 字体风格);
                return new Font(字体名称, 字体大小, 字体风格);
            }
            set
            {
                // Only the three stored parts are kept, because the Font property itself is
                // ignored as a column.
                字体名称 = value.Name;
                字体大小 = value.Size;
                字体风格 = value.Style;
            }
        }

        [Description("")]
        [Category("界面设计")]
        public string 字体名称 { get; set; }
        [Description("")]
        [Category("界面设计")]
        public float 字体大小 { get; set; }
        [Description("")]
        [Category("界面设计")]
        public FontStyle 字体风格 { get; set; }

        [Description("要设置的表")]
        [Category("生效机制")]
        public string 表名 { get; set; }

        [Description("字体颜色,值[1,1,1,1]无效")]
        [Category("界面设计")]
        [SQLite.Ignore]
        public Color 前景色 { get => Color.FromArgb(前景色Argb); set => 前景色Argb = value.ToArgb(); }
        /// <summary>
        /// 前景色 在数据库里存为 ARGB 整数（sqlite-net 不认 Color）
        /// </summary>
        [Browsable(false), 可视(false), SQLite.Column("前景色")]
        public int 前景色Argb { get; set; } = (Color.Transparent).ToArgb();
        [Description("值[1,1,1,1]无效")]
        [Category("界面设计")]
        [SQLite.Ignore]
        public Color 背景色 { get => Color.FromArgb(背景色Argb); set => 背景色Argb = value.ToArgb(); }
        /// <summary>
        /// 背景色 在数据库里存为 ARGB 整数（sqlite-net 不认 Color）
        /// </summary>
        [Browsable(false), 可视(false), SQLite.Column("背景色")]
        public int 背景色Argb { get; set; } = (Color.Transparent).ToArgb();
    }

    public class 表格列属性类 : 表格行属性类
    {
        [Description("列的宽度,-1不起作用")]
        [Category("界面设计")]
        public int 宽度 { get; set; } = 200;
        [Description("列的位置,-1不起作用")]
        [Category("界面设计")]
        public int 显示顺序 { get; set; } = -1;
        /// <summary>
        /// 控制是否可编辑
        /// </summary>
        public bool 可编辑 { get; set; } = true;

        /// <summary>
        /// Loaded once and cached. It is ordered by priority and then by id, so for equal priority newer
        /// rows come first.
        /// </summary>
        internal static List<表格列属性类> 恢复ListAll()
        {
            // Null means the list is not loaded yet. Once it is set, later database changes stay
            // unseen until the static list is reset. Example: priorities 5 (id 2), 5 (id 7) and 9
            // (id 1) sort to ids 1, 7, 2.
            if (数据表格Base0.表格列属性s == null)
            {
                数据表格Base0.表格列属性s = 数据库.默认.恢复ListAll<表格列属性类>(数据显示.列属性默认值);
                数据表格Base0.表格列属性s = 数据表格Base0.表格列属性s.OrderByDescending(i => i.优先级).ThenByDescending(i => i.id).ToList();
            }
            return 数据表格Base0.表格列属性s;
        }
        /// <summary>
        /// 控制不显示
        /// </summary>
        public bool 隐藏 { get; set; }
    }
    public class 表格属性类 : 字体属性
    {

        [Description("如果包含关键")]
        [Category("生效机制")]
        public string 关键词 { get; set; }

        [Description("显示行号")]
        [Category("界面设计")]
        public bool 显示行表头 { get; set; }

        [Description("方便浏览行,值[1,1,1,1]无效")]
        [Category("界面设计")]
        [SQLite.Ignore]
        public Color 间隔行背景色 { get => Color.FromArgb(间隔行背景色Argb); set => 间隔行背景色Argb = value.ToArgb(); }
        /// <summary>
        /// 间隔行背景色 在数据库里存为 ARGB 整数（sqlite-net 不认 Color）
        /// </summary>
        [Browsable(false), 可视(false), SQLite.Column("间隔行背景色")]
        public int 间隔行背景色Argb { get; set; } = (Color.Transparent).ToArgb();

        [Description("选定行的背景色")]
        [Category("界面设计")]
        [SQLite.Ignore]
        public Color 选定背景色 { get => Color.FromArgb(选定背景色Argb); set => 选定背景色Argb = value.ToArgb(); }
        /// <summary>
        /// 选定背景色 在数据库里存为 ARGB 整数（sqlite-net 不认 Color）
        /// </summary>
        [Browsable(false), 可视(false), SQLite.Column("选定背景色")]
        public int 选定背景色Argb { get; set; } = (Color.FromArgb(253, 232, 181)).ToArgb();

    }

    public class 表格行属性类 : 字体属性
    {
        /// <summary>
        /// 自定义html样式用的
        /// </summary>
        public System.Windows.Forms.DataGridViewCellStyle CellStyle;
        public System.Windows.Forms.DataGridViewCellStyle CellStyle隔行;
        /// <summary>
        /// 索引随机到属性用
        /// </summary>
        internal int HashCode;
        [Description("级别越大越优先使用")]
        [Category("生效机制")]
        public int 优先级 { get; set; }

        [Description("相关列的列名")]
        [Category("生效机制")]
        public string 列名 { get; set; }

        [Description("如果包含关键")]
        [Category("生效机制")]
        public string 关键词 { get; set; }

        /// <summary>
        /// Uses the same lazy load and priority-then-id order as the column version. 换回默认行属性 edits
        /// this cached list in place.
        /// </summary>
        internal static List<表格行属性类> 恢复ListAll()
        {
            if (数据表格Base0.表格行属性s == null)
            {
                数据表格Base0.表格行属性s = 数据库.默认.恢复ListAll<表格行属性类>(数据显示.行属性默认值);
                数据表格Base0.表格行属性s = 数据表格Base0.表格行属性s.OrderByDescending(i => i.优先级).ThenByDescending(i => i.id).ToList();
            }
            return 数据表格Base0.表格行属性s;
        }
    }

}
