/*
 * Provides the statistics views that sit beside the main data grid, 数据表格主.def. 数据表格分组 takes the
 * main grid's SQL query and rewrites it into a GROUP BY query over one chosen column, with a count
 * and an optional sum. Entering a row of that result narrows the main grid to that group by adding
 * a condition to the saved original query. The column comes from 列列表 or the 下一列 button, and
 * DateTime columns are bucketed by the period chosen in 每时间段. 数据表格预览 loads a statistics query
 * built by the main grid, and 数据表格用户操作 writes user column widths and order to 默认.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using 数据库;
using System.Diagnostics;
using static 收钱快报.数据显示;
using static 收钱快报.功能函数;
using System.Reflection;

namespace 收钱快报
{
    /// <summary>
    /// Panel whose only content is a 数据表格用户操作 grid, added in the constructor.
    /// </summary>
    public class 统计控件 : Panel
    {
        数据表格用户操作 数据表格 = new 数据表格用户操作();
        public 统计控件()
        {
            Controls.Add(数据表格);
        }
    }
    public class 数据表格分组 : 数据表格Base0
    {
        /// <summary>
        /// Single shared instance, created lazily by Def; it stays null until TabControl扩展.Def
        /// exists.
        /// </summary>
        static 数据表格分组 T主;
        /// <summary>
        /// Builds the grid and its selector controls on the statistics tab the first time it is
        /// read after TabControl扩展.Def exists, and returns null before that. The static 列列表, 每时间段
        /// and 下一列 are assigned only here, so the handlers that use them need Def to have been read
        /// first.
        /// </summary>
        public static 数据表格分组 Def
        {
            get
            {
                if (TabControl扩展.Def != null && T主 == null)
                {
                    T主 = new 数据表格分组();
                    TabControl扩展.Def.tabPage统计.Controls.Add(T主);
                    列列表 = new 收钱快报.控件.组合列表框() { Dock = DockStyle.Top };
                    列列表.SelectedIndexChanged += 列列表_SelectedIndexChanged;
                    自动布局面板 ap = new 自动布局面板() { Dock = DockStyle.Top, AutoSizeMode = AutoSizeMode.GrowAndShrink };
                    ap.Controls.Add(new 收钱快报.标签() { TextAlign = System.Drawing.ContentAlignment.MiddleLeft, Text = "列:", Dock = DockStyle.Left });
                    ap.Controls.Add(列列表);
                    下一列 = new 收钱快报.按钮() { Margin = Padding.Empty, Text = "下一列", Dock = DockStyle.Right };
                    下一列.Click += 下一列_Click;
                    ap.Controls.Add(下一列);
                    TabControl扩展.Def.tabPage统计.Controls.Add(创建每时间段());
                    TabControl扩展.Def.tabPage统计.Controls.Add(ap);
                }
                return T主;
            }
        }
        public static 收钱快报.控件.组合列表框 列列表;
        public static 收钱快报.控件.组合列表框 每时间段;
        /// <summary>
        /// Maps each period to a SQLite strftime format for bucketing DateTime columns. 刷新统计视图
        /// looks the format up by the index selected in 每时间段, so the items must be added in the
        /// dictionary's enumeration order, as 创建每时间段 does.
        /// </summary>
        static Dictionary<string, string> 每时间段字典 = new Dictionary<string, string>() { { "天", "%Y-%m-%d" }, { "月", "%Y-%m" }, { "小时", @"%Y-%m-%d %H:00:00" }, { "年", "%Y" } };
        static Control 创建每时间段()
        {
            每时间段 = new 收钱快报.控件.组合列表框() { Dock = DockStyle.Top };
            foreach (string item in 每时间段字典.Keys) {
                每时间段.Items.Add("按" + item + "统计");
            }
            每时间段.SelectedIndex = 0;
            // Shares the column-list handler, so changing the period rebuilds the statistics for
            // the column currently in 列列表.
            每时间段.SelectedIndexChanged += 列列表_SelectedIndexChanged;
            return 每时间段;
        }
        static 收钱快报.按钮 下一列;
        private static void 下一列_Click(object sender, EventArgs e)
        {
            // Advances and wraps around: with 3 items and index 2 selected, i becomes 3, which
            // equals Count, so index 0 is chosen; with nothing selected (-1) it picks 0.
            int i = 列列表.SelectedIndex + 1;
            if (i == 列列表.Items.Count)
                列列表.SelectedIndex = 0;
            else
                列列表.SelectedIndex = i;
        }

        private static void 列列表_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reacts only when the change comes from a focused control, so the programmatic
            // selection in 刷新统计视图 does not start another refresh; the 下一列 check covers clicks
            // where focus stays on the button.
            if ((sender as Control).Focused || 下一列.Focused) {
                string name = 列列表.Text;
                Def.刷新统计视图(数据表格主.def.列类型信息s.Find(a => a.Name == name));
            }
        }

        public Type 选择列类型 = null;

        public string 统计依据字段;
        public string sql语句;

        public void 刷新统计视图(PropertyInfo 选择列信息)
        {
            string name = 选择列信息.Name;
            // Fills 列列表 from the main grid on first use.
            if (列列表.Items.Count == 0)
                数据表格主.def.刷新选择列列表(列列表);
            列列表.SelectedItem = name;
            // If the column can't be selected in the list, the selection is cleared and the grid
            // is emptied instead of running a query.
            if (列列表.SelectedItem != name)
            {
                列列表.SelectedItem = null;
                Rows.Clear();
                return;
            }
            string 统计方式 = null;
            数据表格主 d = 数据表格主.def;
            // DateTime columns are grouped by the strftime period, and 统计方式 stays null so results
            // are ordered by the period. Other columns are ordered by their count, largest first.
            每时间段.Visible = 选择列信息.PropertyType == typeof(DateTime);
            if (每时间段.Visible)
            {
                // Example: with index 1 ("月") and column 时间, the grouping expression becomes
                // strftime('%Y-%m',时间).
                name = "strftime('" + 每时间段字典.ElementAt(每时间段.SelectedIndex).Value + "'," + name + ")";
            }
            else
                统计方式 = "计数";

            选择列类型 = 选择列信息.PropertyType;
            // Keeps the main grid's query text before rewriting it, so OnRowEnter can later filter
            // it down to one group.
            sql语句 = d.sql查询.语句;
            sql查询类 sq2 = 生成统计语句(d.sql查询, d.类信息.类名称, d.可合计的列 == null ? null : d.可合计的列.Name, 选择列信息.Name, name, 统计方式);
            sq2.名称 = "统计";
            统计依据字段 = name;
            // Reloads only when the generated SQL differs from the current one, so choosing the
            // same column and period again issues no new query.
            if (sql查询 == null || sql查询.sql语句 != sq2.sql语句) {
                重置(sq2);
            }
        }

        public 数据表格分组()
        {
            ReadOnly = true;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Loads data only while visible, so a hidden statistics grid issues no query until it is
        /// shown.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            重载数据();
            base.OnVisibleChanged(e);
        }
        public override void 重载数据()
        {
            if (Visible)
                base.重载数据();
        }
        /// <summary>
        /// Keeps the text from the first lowercase "from" through the table name and its trailing
        /// space, so the query must contain " 类名称 " with a space on both sides; any "order by" tail
        /// is replaced. Example: "select * from 订单 where 金额&gt;0 order by id", with sum column 金额,
        /// field and expression 类型 and order 计数, gives "select 类型 as 类型,sum(金额) as 合计金额,count(*) as
        /// 计数 from 订单 where 金额&gt;0  group by 类型 order by 计数 desc".
        /// </summary>
        public static sql查询类 生成统计语句(sql查询类 sq, string 类名称, string 可合计列Name, string 目标字段Name,string 目标字段表达式, string 排序字段)
        {
            string sql = sq.语句;
            int p = sql.IndexOf("from");
            sql = sql.Substring(p);
            p = sql.IndexOf(" " + 类名称 + " ");
            p += 类名称.Length + 2;
            string T = "select " + 目标字段表达式 + " as " + 目标字段Name;
            if (可合计列Name != null)
                T += ",sum(" + 可合计列Name + ") as 合计" + 可合计列Name;
            T += ",count(*) as 计数 " + sql.Substring(0, p);
            string C = sql.Substring(p);
            p = C.IndexOf("order by ");
            if (p >= 0) {
                C = C.Substring(0, p);
            }
            // With no explicit order, groups are sorted by the grouped field, descending.
            if (排序字段 == null)
                排序字段 = 目标字段Name;
            sql = T + C + " group by " + 目标字段表达式 + " order by " + 排序字段 + " desc";
            sql查询类 result = new sql查询类(sql, null, null);
            // The period expression of the source query is carried over unchanged.
            result.时间段表达式 = sq.时间段表达式;
            return result;
        }
        /// <summary>
        /// Sums one property by choosing the generic Sum&lt;T&gt; that matches the runtime type.
        /// Decimal totals are narrowed to float, enums are summed as int, and any type not listed
        /// throws NotSupportedException.
        /// </summary>
        public static float Sum(数值集合 数值List,string 属性, Type type) {
            if (type == typeof(string))
                return 数值List.Sum<string>(属性);
            if (type == typeof(bool))
                return 数值List.Sum<bool>(属性);
            else if (type == typeof(short))
                return 数值List.Sum<short>(属性);
            else if (type == typeof(int))
                return 数值List.Sum<int>(属性);
            else if (type == typeof(long))
                return 数值List.Sum<long>(属性);
            else if (type == typeof(float))
                return 数值List.Sum<float>(属性);
            else if (type == typeof(double))
                return 数值List.Sum<double>(属性);
            else if (type == typeof(decimal))
                return (float)数值List.Sum<decimal>(属性);
            else if (type == typeof(char))
                return 数值List.Sum<char>(属性);
            else if (type == typeof(uint))
                return 数值List.Sum<uint>(属性);
            else if (type == typeof(ushort))
                return 数值List.Sum<ushort>(属性);
            else if (type == typeof(DateTime))
                return 数值List.Sum<DateTime>(属性);
            else if (type.IsEnum)
                return 数值List.Sum<int>(属性);
            else
                throw new NotSupportedException();

        }
        /// <summary>
        /// Row type for in-memory grouping: the group key, the total of the summable column and the
        /// row count.
        /// </summary>
        class 分组类型信息<T>
        {
            public 分组类型信息() { }
            public T 类型 { get; set; }
            public float 合计 { get; set; }
            public int 计数 { get; set; }
        }
        /// <summary>
        /// Needs 数据表格主.def.可合计的列 to be set, because both its type and its name are read for the
        /// total.
        /// </summary>
        分组类型信息<T> to分组类型信息<T>(运算生成集合.分组<T> item) {
            Type type = 数据表格主.def.可合计的列.PropertyType;
            return new 分组类型信息<T> { 类型 = item.nmae, 计数 = item.集合.Count, 合计 = Sum(item.集合, 数据表格主.def.可合计的列.Name, type) };
        }
        /// <summary>
        /// As an iterator, this body runs only when the result is enumerated. It then groups the
        /// main query's collection by Name, switches 类信息 to 分组类型信息&lt;T&gt;, rebuilds the column
        /// info and yields one row per group.
        /// </summary>
        public IEnumerable<object> ToObjectListT<T>(string Name)
        {
            运算生成集合 s = 数据表格主.def.sql查询.To集合表达式();
            List<运算生成集合.分组<T>> r = s.GroupBy<T>(Name);
            类信息 = new 类信息类 { 类型 = typeof(分组类型信息<T>) };
            Get列类型信息s();
            foreach (var item in r) {
                yield return to分组类型信息<T>(item);
            }
        }
        /// <summary>
        /// Picks the generic grouping for the type of the main grid's selected column. Image and
        /// Bitmap columns group as Bitmap and enums as int; other types throw NotSupportedException
        /// at call time, while the grouping itself stays deferred.
        /// </summary>
        public IEnumerable<object> To分组List()
        {
            var selected = 数据表格主.def.列类型信息s[数据表格主.def.选择的列i];
            Type t = selected.PropertyType;
            if (t == typeof(string))
                return ToObjectListT<string>(selected.Name);
            if (t == typeof(bool))
                return ToObjectListT<bool>(selected.Name);
            else if (t == typeof(short))
                return ToObjectListT<short>(selected.Name);
            else if (t == typeof(int))
                return ToObjectListT<int>(selected.Name);
            else if (t == typeof(long))
                return ToObjectListT<long>(selected.Name);
            else if (t == typeof(float))
                return ToObjectListT<float>(selected.Name);
            else if (t == typeof(double))
                return ToObjectListT<double>(selected.Name);
            else if (t == typeof(decimal))
                return ToObjectListT<decimal>(selected.Name);
            else if (t == typeof(char))
                return ToObjectListT<char>(selected.Name);
            else if (t == typeof(uint))
                return ToObjectListT<uint>(selected.Name);
            else if (t == typeof(ushort))
                return ToObjectListT<ushort>(selected.Name);
            else if (t == typeof(DateTime))
                return ToObjectListT<DateTime>(selected.Name);
            else if (t == typeof(TimeSpan))
                return ToObjectListT<TimeSpan>(selected.Name);
            else if (t == typeof(byte[]))
                return ToObjectListT<byte[]>(selected.Name);
            else if (t == typeof(Color))
                return ToObjectListT<Color>(selected.Name);
            else if (t == typeof(Image) || t == typeof(Bitmap))
                return ToObjectListT<Bitmap>(selected.Name);
            else if (t.IsEnum)
                return ToObjectListT<int>(selected.Name);
            else
                throw new NotSupportedException();
        }
        /// <summary>
        /// Keeps 选择的列i in step with the column of the current cell.
        /// </summary>
        protected override void OnSelectionChanged(EventArgs e)
        {
            if (CurrentCell != null) {
                int ti = CurrentCell.ColumnIndex;
                if (ti != 选择的列i) {
                    选择的列i = ti;
                }
            }
            base.OnSelectionChanged(e);
        }
        protected override void OnRowEnter(DataGridViewCellEventArgs e)
        {
            // Errors anywhere in the drill-down are swallowed, and the base row-enter handling
            // still runs.
            try {
                // Acts only when a different row is entered while the grid has focus, so rows
                // entered during loading don't filter the main grid.
                if (选择的行i != e.RowIndex) {
                    if (Focused) {
                        // Starts from the main grid's query saved in 刷新统计视图, not from the grouped
                        // query.
                        sql查询类 sql = new sql查询类(sql语句, null, null);
                        string typeCondition = "";
                        foreach (DataGridViewRow item in new DataGridViewRow[] { Rows[e.RowIndex] }) {
                            // The first cell holds the group key, and each non-null key adds an
                            // or-clause on 统计依据字段.
                            object obj = item.Cells[0].Value;
                            if (obj != null) {
                                typeCondition += " or " + 统计依据字段 + "=";
                                // Enum keys are compared as the int value parsed from the cell
                                // text, and colors as their ARGB int.
                                if (选择列类型.IsEnum)
                                    typeCondition += ((int)Enum.Parse(选择列类型, obj.ToString())).ToString();
                                else if (obj is Color)
                                    typeCondition += (((Color)obj).ToArgb().ToString());
                                else if (obj is DateTime) {
                                    DateTime dt = (DateTime)obj;
                                    // Part of 统计依据字段 is reused through 文本.取中间字段 to build a
                                    // strftime call on the key, which is written as text in
                                    // yyyy-MM-ddTHH:mm:ss form.
                                    string 统计依据字段2 = 文本.取中间字段(统计依据字段, "strftime", ",");
                                    typeCondition += string.Format("strftime{0},'{1:yyyy-MM-ddTHH:mm:ss}')", 统计依据字段2, dt);
                                }
                                else if (obj is string)
                                    typeCondition += (string.Format("'{0}'", ((string)obj).Replace("'", "''")));
                                else
                                    typeCondition += (string.Format("{0}", obj));
                            }
                        }
                        if (typeCondition != "") {
                            // Removes the leading " or" (three characters). The rest is wrapped in
                            // parentheses so the or-list binds as one condition when it is and-ed
                            // to the query.
                            typeCondition = typeCondition.Substring(3);
                            typeCondition = "(" + typeCondition + ")";
                            sql.添加条件(typeCondition, "and");
                            // Reloads the main grid with only the rows of the entered group.
                            数据表格主.def.初始化表(sql);
                        }
                        选择的行i = e.RowIndex;
                    }
                }
            }
            catch (Exception) {
            }
            base.OnRowEnter(e);
        }


    }

    /// <summary>
    /// Grid for statistics previews, with one shared instance built by the static constructor.
    /// </summary>
    class 数据表格预览 : 数据表格Base0
    {
        public static 数据表格预览 统计预览;
        static 数据表格预览()
        {
            统计预览 = new 数据表格预览();
        }
        public 数据表格预览()
        {
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Asks the main grid for a statistics query for the given condition, and changes nothing
        /// when none is produced. Otherwise it switches the main window to show the statistics
        /// view, loads the query and fits the column widths. Returns true on both paths.
        /// </summary>
        internal bool 刷新(string 类型条件)
        {
            sql查询类 sQL = 数据表格主.def.生成统计sql(类型条件);
            if (sQL == null)
                return true;
            sQL.名称 = "预览统计";
            主窗口类.Def.独显统计();
            重置(sQL);
            T适应列宽度();
            return true;
        }
    }
    /// <summary>
    /// Grid that saves user column widths and display order into 默认 as 表格列属性类 records. Records are
    /// matched by column name or caption, and by table name or query name.
    /// </summary>
    public class 数据表格用户操作 : 数据表格Base0
    {
        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            // Only columns with no autosize mode are saved, so widths produced by autosizing are
            // not stored.
            if (e.Column.AutoSizeMode == DataGridViewAutoSizeColumnMode.NotSet) {
                string 列名 = e.Column.Name;
                if (表格列属性s == null) return;
                表格列属性类 p = 表格列属性s.Find(item => (item.名称 == 列名 || item.列名 == 列名) && (item.表名 == 类信息.类名称 || item.表名 == sql查询.名称));
                if (p == null) {
                    // A column with no stored record gets a new one keyed to the query's class
                    // name. It is inserted into storage and also added to the cached list, so
                    // later changes update it.
                    p = new 表格列属性类 { 列名 = 列名, 名称 = 列名, 表名 = sql查询.类名称 };
                    p.宽度 = e.Column.Width;
                    默认.Insert(p);
                    表格列属性s.Add(p);
                }
                else {
                    p.宽度 = e.Column.Width;
                    默认.Update(p);
                }
            }
            base.OnColumnWidthChanged(e);
        }
        protected override void OnColumnDisplayIndexChanged(DataGridViewColumnEventArgs e)
        {
            StackTrace st = new StackTrace();
            // When the call arrives through a stack deeper than 30 frames, the change is ignored
            // entirely, base handling included; only shallower calls are saved.
            if (st.FrameCount > 30)
                return;
            string 列名 = e.Column.Name;
            表格列属性类 p = 表格列属性s.Find(item => (item.名称 == 列名 || item.列名 == 列名) && (item.表名 == 类信息.类名称 || item.表名 == sql查询.名称));
            if (p == null) {
                // A new record is created only for visible columns.
                if (e.Column.Visible) {
                    p = new 表格列属性类 { 列名 = 列名, 名称 = 列名, 表名 = sql查询.类名称 };
                    p.显示顺序 = e.Column.DisplayIndex;
                    默认.Insert(p);
                    表格列属性s.Add(p);
                }
            }
            else {
                p.显示顺序 = e.Column.DisplayIndex;
                默认.Update(p);
            }
            base.OnColumnDisplayIndexChanged(e);
        }
    }
    /// <summary>
    /// Attribute holding a single Browsable flag, set through its constructor.
    /// </summary>
    public class 可视Attribute : Attribute
    {
        public 可视Attribute(bool browsable)
        {
            this.Browsable = browsable;
        }
        public bool Browsable { get; set; }
    }
}
