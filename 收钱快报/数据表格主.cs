/*
 * Shows the rows of the current saved query (sql查询) from the local SQLite database in a grid and
 * drives the main window around it. A reload counts the rows with a "select count(*)" built from
 * the query's from-clause and adds that many rows. It also starts a background thread whose
 * sum/count queries fill the total controls, splitting payment records into WeChat, Alipay and the
 * rest. Column initialisation pushes each query onto a history list that back and forward walk,
 * and syncs online data for two table names. Selection events feed the side panel, the
 * selected-rows sum and the visible buttons, while delete, paste, add and property dialogs write
 * to the database before reloading or editing the bound data.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using 收钱快报;
using 收钱快报.ServiceReference2;

namespace 收钱快报
{
    public class 数据表格主 : 数据表格用户操作
    {
        /// <summary>
        /// Set by the constructor to the most recently built instance, so other classes can reach
        /// the grid statically.
        /// </summary>
        public static 数据表格主 def;
        /// <summary>
        /// Starts as an empty, unstarted thread, so the first 刷新汇总 call has a thread object to
        /// abort before it replaces it.
        /// </summary>
        Thread 用于刷新汇总的线程 = new Thread(() => { });
        /// <summary>
        /// Snapshots of visited queries; 历史i points at the current one. The 10 is only the starting
        /// capacity, not a limit.
        /// </summary>
        List<sql查询类> 历史 = new List<sql查询类>(10);
        /// <summary>
        /// Cleared by 历史后退/历史前进 so that the next 初始化列头 does not push a revisited query again; 初始化列头
        /// sets it back to true.
        /// </summary>
        bool 记录历史 = true;


        public 数据表格主()
        {
            def = this;
            Controls.Add(创建起始引导控件());
        }

        /// <summary>
        /// Totals go first because they run on their own thread. The base reload runs next, then
        /// the row count decides how many rows to add and whether the start guide shows. Both a
        /// null query and null class info mean nothing is loaded yet.
        /// </summary>
        public override void 重载数据()
        {
            if (sql查询 == null) return;
            if (类信息 == null) return;

            try
            {
                // For payment records the totals are skipped while the main window hides totals
                // and counts; every other table always refreshes them.
                if (sql查询.类名称 == typeof(收款记录类).Name)
                {
                    if (!主窗口类.隐藏汇总及笔数) 刷新汇总();
                }
                else 刷新汇总();
            }
            catch (Exception) { }

            base.重载数据();

            try
            {
                int 总行数;

                try
                {
                    // The ranking table is dropped from the local database on every reload of that
                    // type, before its rows are counted. Any failure here is ignored.
                    if (类信息.类型.Name == "天数排行榜class")
                        数据库.默认.删除表<在线服务.天数排行榜class>();
                }
                catch (Exception) { }

                try
                {
                    // The count reuses the query's from-part without its ordering. For example,
                    // "select * from 收款记录类 where 状态!='删除' order by 到账时间 desc" gives "select
                    // count(*) from  收款记录类 where 状态!='删除'".
                    string t = 文本.取中间字段容或右空(sql查询.语句, "from", " order by");
                    总行数 = 数据库.默认.sqlTo<int>(类信息.类型, "select count(*) from " + t, 类信息.构造函数);
                }
                catch (Exception e)
                {
                    // If the count query fails, the saved query record itself is deleted from the
                    // database and the reload stops.
                    if (sql查询 != null && 数据库.默认.Delete(sql查询) > 0)
                    {
                    }
                    return;
                }

                if (总行数 > 0)
                {
                    // Adds 总行数 rows in one call; the row contents are not filled here.
                    this.Rows.Add(总行数);
                }

                // UI changes are queued through 添加唯一空闲执行 rather than done inline.
                收钱快报窗口类.添加唯一空闲执行(() =>
                {
                    // The statistics button only makes sense with at least two rows. The guide
                    // panel appears only when the result is empty.
                    主窗口类.Def.统计button.Visible = 总行数 > 1;
                    起始引导控件.Visible = 总行数 == 0;

                    if (起始引导控件.Visible)
                    {
                        // With a time range other than 全部 active, the rows are counted again using
                        // a shorter cut of the statement. When that count is non-zero, the guide
                        // offers a "查看全部N条记录" button that switches to 全部.
                        if (时间段视图列表.Def.Text != "全部")
                        {
                            int 计数 = 数据库.默认.sqlTo<int>
                              (类信息.类型, "select count(*) from " + 文本.取中间字段容或右空(sql查询.语句, "from", " "), 类信息.构造函数);
                            if (计数 != 0)
                            {
                                起始引导控件.Controls.Add(控件查看全部);
                                控件查看全部.Text = string.Format("查看全部{0}条记录", 计数);
                            }
                        }
                    }
                });
            }
            catch (Exception e)
            {
                公共功能.记录异常(e);
            }
        }

        Panel 起始引导控件;
        
        /// <summary>
        /// Builds the guide panel once and returns the cached panel on later calls. The constructor
        /// adds it to the grid's controls.
        /// </summary>
        Panel 创建起始引导控件()
        {
            if (起始引导控件 != null) return 起始引导控件;

            起始引导控件 = new FlowLayoutPanel
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Top = 50,
                Left = 30,
                FlowDirection = FlowDirection.TopDown,
            };


            // Matches the grid's cell background so the button blends into the empty grid.
            控件查看全部 = new 按钮()
            {
                BackColor = DefaultCellStyle.BackColor,
            };
            控件查看全部.Click += 查看全部按钮_Click;
            起始引导控件.Controls.Add(控件查看全部);

            return 起始引导控件;
        }
        按钮 控件查看全部;
        /// <summary>
        /// Selecting 全部 in the time-range list widens the view to every record.
        /// </summary>
        private void 查看全部按钮_Click(object sender, EventArgs e)
        {
            时间段视图列表.Def.选择("全部");
        }
        /// <summary>
        /// Static and written from the background summary thread by 刷新合计汇总.
        /// </summary>
        public static string 时间段名称;

        
        /// <summary>
        /// Runs one "sum as 合计, count as 计数" query and hands the result to a summary control on the
        /// UI thread. Returns null, leaving the control untouched, when the query yields nothing.
        /// While the main grid shows payment records, rows in 创建, 取消 or 超时 status are excluded, so
        /// only settled payments are totalled.
        /// </summary>
        static 分组类 刷新合计汇总(string sql, string 名称, I汇总控件 control)
        {

            if (主窗口类.Def.主数据表格.类信息.类型 == typeof(收款记录类))
                sql = sql查询类.添加条件(sql, "状态<>'创建' and 状态<>'取消' and 状态<>'超时'", "and");
            var 统计数据 = 数据库.默认.Find<分组类>(sql);

            if (统计数据 == null) return null;

            //获取时间段名字
            时间段名称 = (string)主窗口类.Def.Invoke(new Func<object>(() => 时间段视图列表.Def.Text));
            // Builds a label suffix from the range name and its offset 第几. For a name starting
            // with 昨天 and 第几 = 3 the result is "(今天2)". Any other name X with 第几 = 2 gives "(X2)".
            // 今天, or an offset of 0, keeps the plain name.
            if (时间段名称 != "今天")
            {
                if (时间段视图列表.Def.第几 != 0)
                {
                    if (时间段名称.StartsWith("昨天"))
                        时间段名称 = string.Format("(今天{0})", 时间段视图列表.Def.第几 - 1);
                    else
                        时间段名称 = string.Format("({0}{1})", 时间段名称, 时间段视图列表.Def.第几);
                }
            }

            // Shortens the label, for example "收款记录" becomes "收款".
            名称 = 名称.Replace("记录", "");
            收钱快报窗口类.添加唯一空闲执行(() => control.set(名称 ?? "", 统计数据.计数, 统计数据.合计));
            return 统计数据;

        }

        /// <summary>
        /// Does nothing when the table has no numeric column to sum. Otherwise it aborts any
        /// summary still running and starts a fresh thread, so only the latest request updates the
        /// controls.
        /// </summary>
        public void 刷新汇总()
        {
            if (可合计的列 == null) return;
            用于刷新汇总的线程.Abort();
            用于刷新汇总的线程 = new Thread(刷新汇总_内部方法);
            用于刷新汇总的线程.Start();

        }

        /// <summary>
        /// Runs the totals for the current query first. For payment records it then runs the
        /// all-records total, plus Alipay and WeChat totals filtered on 类型, and derives the 其它
        /// figures from those.
        /// </summary>
        void 刷新汇总_内部方法()
        {
            生成sql(out string 汇总sql, out string t, out string 名称);
            // 全部汇总控件 covers every non-deleted payment record, limited only by the time-range
            // expression and not by the view's other conditions. For example: "select sum(金额) as
            // 合计,count(*) as 计数 from 收款记录类 where 状态!='删除' and <time expression>".
            string sql汇总全部 = t + "from 收款记录类 where 状态!='删除'";
            if (sql查询.时间段表达式 != null)
            {
                sql汇总全部 += " and " + sql查询.时间段表达式;
                名称 = 名称.Replace("记录", "");
            }

            // 全部 holds the totals of the current view's own query. The all-records result below
            // only feeds its control and is not kept.
            var 全部 = 刷新合计汇总(汇总sql, 名称, 主窗口类.Def.汇总累计标签);



            // Only payment records get the per-channel breakdown.
            if (主窗口类.Def.主数据表格.类信息.类型 != typeof(收款记录类)) return;

            刷新合计汇总(sql汇总全部, 名称, 主窗口类.Def.汇总控件容器.全部汇总控件);



            var 支付宝统计 = 刷新支付宝汇总(汇总sql);
            string sql微信统计 = sql查询类.添加条件(汇总sql, "类型 like '%微信%'", "and");
            var 微信 = 刷新合计汇总(sql微信统计, "微信", 主窗口类.Def.汇总控件容器.微信汇总控件);

            收钱快报窗口类.添加唯一空闲执行(() =>
            {
                // 其它 is the view total minus WeChat minus Alipay, for both count and sum. Example:
                // view 10 rows / 500, WeChat 6 / 300, Alipay 3 / 150 gives 其它 1 row / 50.
                主窗口类.Def.汇总控件容器.其它收款汇总控件.set("其它", 全部.计数 - 微信.计数 - 支付宝统计.计数, 全部.合计 - 微信.合计 - 支付宝统计.合计);



                // Alipay totals are shown or hidden by the main Alipay account's login result,
                // which is null when there is no such account.
                主窗口类.Def.汇总控件容器.支付宝汇总控件.调整隐藏(支付宝账号.主?.登录成功);
                主窗口类.Def.汇总控件容器.其它收款汇总控件.调整隐藏();
            });
        }

        /// <summary>
        /// Turns the view's select into a sum/count over 可合计的列. 表 returns the select prefix and 名称
        /// returns the query's display name. Example with 字段 金额: "select * from T where x order by
        /// y" is cut at " order", keeps the text from " from", and becomes "select sum(金额) as
        /// 合计,count(*) as 计数  from T where x".
        /// </summary>
        private void 生成sql(out string sql, out string 表, out string 名称)
        {

            string 字段 = 可合计的列.Name;
            sql = sql查询.语句;

            int i = sql.IndexOf(" order");
            if (i > 0)
                sql = sql.Substring(0, i);
            i = sql.IndexOf(" from");
            sql = sql.Substring(i);

            表 = "select sum(" + 字段 + ") as 合计,count(*) as 计数 ";
            sql = 表 + sql;
            名称 = sql查询.名称;
        }

        /// <summary>
        /// Alipay totals are the given query narrowed to rows whose 类型 contains 支付宝.
        /// </summary>
        private static 分组类 刷新支付宝汇总(string sql)
        {
            string 蚂蚁sql = sql查询类.添加条件(sql, "类型 like '%支付宝%'", "and");

            var 数据 = 刷新合计汇总(蚂蚁sql, "支付宝", 主窗口类.Def.汇总控件容器.支付宝汇总控件);

            return 数据;
        }

        /// <summary>
        /// Null or empty input is ignored. Otherwise every item goes to TryInsertAll and the main
        /// list is refreshed; any exception is logged rather than thrown.
        /// </summary>
        private void 添加数据<T>(T[] o)
        {
            try
            {
                if (o == null || o.Length == 0) return;
                数据库.默认.TryInsertAll(o);

                主窗口类.刷新数据列表();
            }
            catch (Exception e)
            {
                公共功能.记录异常(e);
            }
        }

        /// <summary>
        /// Index into 历史 of the entry on screen.
        /// </summary>
        int 历史i;
        /// <summary>
        /// Steps back one entry and loads it without recording it again. At the first entry the
        /// whole navigator is hidden; the forward button is always re-shown, since there is now
        /// something ahead.
        /// </summary>
        public void 历史后退()
        {
            if (历史导航.Def == null) return;

            if (历史i < 1) return;
            历史i--;
            记录历史 = false;
            初始化表(历史[历史i]);
            if (历史i <= 0)
            {
                历史导航.Def.Visible = false;
                历史导航.Def.返回.Visible = false;
            }
            历史导航.Def.前进.Visible = true;
        }
        /// <summary>
        /// Mirror of 历史后退: forward is hidden on reaching the newest entry and back is re-shown.
        /// </summary>
        public void 历史前进()
        {
            if (历史导航.Def == null) return;

            if (历史i >= 历史.Count - 1) return;
            历史i++;
            记录历史 = false;
            初始化表(历史[历史i]);
            if (历史i >= 历史.Count - 1)
            {
                历史导航.Def.前进.Visible = false;
            }
            历史导航.Def.返回.Visible = true;
        }

        public void 查询顾客付款记录(顾客 顾客)
        {
            // Single quotes in the customer id are doubled so it stays inside the SQL literal, and
            // a null id matches an empty wxid. The view is named after the customer's nickname or
            // remark plus 付款.
            sql查询类 s = new sql查询类("select * from 收款记录类 where wxid='" + (顾客.id ?? "").Replace("'", "''") + "' order by 到账时间 desc", 顾客.昵称或备注 + "付款", null);
            初始化表(s);
        }

        public void 查询(DateTime 起始时间, DateTime 结束时间, string 字段)
        {
            // Both bounds are formatted as "yyyy-MM-dd HH:mm:ss" inside SQLite datetime() and
            // compared with BETWEEN, so both ends are inclusive. 字段 is inserted into the statement
            // as given.
            string sql = string.Format("select * from 收款记录类 where {0} between datetime('{1:yyyy-MM-dd HH:mm:ss}') and datetime('{2:yyyy-MM-dd HH:mm:ss}')", 字段, 起始时间, 结束时间);
            收钱快报窗口类.添加唯一空闲执行(() =>
            {
                // 查询结果 是一个临时视图（不加时间段条件）；保存时用户在属性里改了名字，它就成了新视图
                主窗口类.Def.视图列表.选择("查询结果", sql);
                主窗口类.Def.显示收款记录.Show();
            });

        }

        /// <summary>
        /// Cache behind 可合计的列. It is reset in 初始化列头 so that a new table picks its own column.
        /// </summary>
        PropertyInfo t可合计的列;

        public override void 初始化列头()
        {
            if (记录历史)
            {
                // i counts the entries from the current one to the end. When the user went back
                // and then opened a new query, everything after the current entry is dropped
                // first. Example: 5 entries with 历史i = 2 gives i = 3, and RemoveRange(3, 2) leaves
                // entries 0–2; the new entry becomes index 3.
                int i = 历史.Count - 历史i;
                //删除记录
                if (i > 1)
                {
                    历史.RemoveRange(历史i + 1, i - 1);
                }

                历史.Add(new sql查询类(sql查询));
                // The navigator only appears once there are at least two entries to move between.
                if (历史.Count >= 2 && 历史导航.Def != null)
                {
                    历史导航.Def.Visible = true;
                    历史导航.Def.返回.Visible = true;
                }

                历史i = 历史.Count - 1;
            }
            else 记录历史 = true;


            t可合计的列 = null;

            // Columns are only built when the grid has none. When the query targets Control, Name,
            // Text and the state/colour/accessibility columns are moved to the front, Object-typed
            // columns are hidden, and headers are translated through 关键词翻译.
            if (this.Columns.Count == 0)
            {


                base.初始化列头();
                if (类信息 == null) return;

                if (sql查询.类名称 == typeof(Control).Name)
                {
                    foreach (DataGridViewColumn column in this.Columns)
                    {
                        if (column.Name.Equals("Text"))
                        {
                            column.DisplayIndex = 1;
                        }
                        else if (column.Name.Equals("Name"))
                        {
                            column.DisplayIndex = 0;
                        }
                        else if (column.Name.Equals("Enabled"))
                            column.DisplayIndex = 2;
                        else if (column.Name.Equals("Visible"))
                            column.DisplayIndex = 2;
                        else if (column.Name.Contains("Accessible"))
                            column.DisplayIndex = 3;
                        else if (column.Name.Contains("Color"))
                            column.DisplayIndex = 2;
                        else if (column.Name.Contains("Object"))
                            column.Visible = false;

                        if (关键词翻译.TryGetValue(column.Name, out string value))
                        {
                            column.HeaderText = value;
                        }

                    }
                }


                // The search and grouping column pickers are rebuilt only when the side tab
                // control exists.
                if (TabControl扩展.def != null)
                {
                    刷新选择列列表(TabControl扩展.Def.搜索选择列列表);
                    刷新选择列列表(数据表格分组.列列表);
                }
            }

            // These two tables mirror online data. When not yet logged in, a background thread
            // waits for login before syncing, so the UI thread never blocks.
            if (sql查询.类名称 == "收益记录类" || sql查询.类名称 == "用户类")
            {
                if (在线服务.已登陆)
                    同步在线数据();
                else 功能函数.唯一后台线程(() =>
                {
                    在线服务.等待登陆();
                    同步在线数据();
                });
            }

            if (列类型信息s == null) return;

            // The query gets the column types before it recomputes its time-range expression.
            sql查询.列类型信息s = 列类型信息s;

            sql查询.刷新时间段表达式();
        }


        /// <summary>
        /// Lists every column property except those marked Ignore or PrimaryKey. When a column is
        /// selected, it is then re-selected in the list by its grid column name.
        /// </summary>
        public void 刷新选择列列表(ComboBox 列列表)
        {
            列列表.Items.Clear();
            foreach (PropertyInfo info in 列类型信息s)
            {
                if (info.GetCustomAttributes(typeof(IgnoreAttribute), true).Length != 0) continue;
                if (info.GetCustomAttributes(typeof(PrimaryKeyAttribute), true).Length != 0)
                    continue;

                列列表.Items.Add(info.Name);

            }

            if (选择的列i == -1) return;

            列列表.SelectedItem = Columns[选择的列i].Name;
        }

        /// <summary>
        /// Recomputes the time-range expression for the current query and reloads the main list;
        /// does nothing with no query.
        /// </summary>
        public void 刷新日期()
        {
            if (sql查询 == null) return;
            sql查询.刷新时间段表达式();
            主窗口类.刷新数据列表();
        }

        /// <summary>
        /// Fetches only records newer than the latest one stored locally. 用户类 uses the max 注册日期
        /// over the whole table, and 收益记录类 uses the max 日期 of this account's wxid. If that query
        /// throws, a fixed start time is used instead.
        /// </summary>
        private void 同步在线数据()
        {
            //获取时间段
            DateTime 起始时间;
            string where条件 = "";
            string 日期字段;
            if (sql查询.类名称 == "用户类")
            {
                日期字段 = "注册日期";
            }
            else
            {
                日期字段 = "日期";
                where条件 = " where wxid='" + 在线服务.id + "'";
            }
            try
            {
                起始时间 = 数据库.默认.sqlTo<DateTime>(类信息.类型, "select max(" + 日期字段 + ") from " + 类信息.类名称 + where条件, null);
            }
            catch (Exception e)
            {
                起始时间 = DateTime.Parse("2019-5-8 16:00");
            }

            //从在线服务获取数据
            if (sql查询.类名称 == "用户类")
                在线服务.执行(a => ((ServerClient)a).取用户s(在线服务.id, 起始时间), 添加数据<ServiceReference2.用户类>);
            else
                在线服务.执行(a => ((ServerClient)a).取收益记录(在线服务.id, 起始时间), 添加数据);
        }

        /// <summary>
        /// Converts each online-service record to the local record type with CloneObject, then
        /// inserts them through the generic 添加数据 as an object array. An empty array does nothing.
        /// </summary>
        void 添加数据(ServiceReference2.收益记录类[] os)
        {

            if (os.Length == 0) return;


            object[] objects = new object[os.Length];
            for (int i = 0; i < os.Length; i++)
            {
                objects[i] = os[i].CloneObject(数据显示.收益记录类型);
            }

            添加数据(objects);
        }

        /// <summary>
        /// Makes a new TChild and copies into it every readable and writable instance property that
        /// TParent exposes to reflection, public or not. Only references are copied, so
        /// reference-typed values are shared between parent and child.
        /// </summary>
        public static TChild AutoCopy<TParent, TChild>(TParent parent) where TChild : TParent, new()
        {
            TChild child = new TChild();

            Type _Parent = typeof(TParent);
            PropertyInfo[] properties = _Parent.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (PropertyInfo prop in properties)
            {
                //过滤只读
                if (prop.CanRead && prop.CanWrite)
                {
                    prop.SetValue(child, prop.GetValue(parent, null), null);
                }
            }
            return child;
        }


        internal void 粘贴(string pasteText)
        {
            if (SelectedCells.Count == 0) return;

            // Picks the paste anchor among visible selected cells by the smallest (row+1)*(display
            // index+1). Example: cells at row 2, display 0 (score 3) and row 0, display 3 (score
            // 4) give an anchor of row 2, display 0.
            int i = Int32.MaxValue;
            int 起始列号 = 0;
            int 起始行号 = SelectedCells[0].RowIndex;

            foreach (DataGridViewCell x in SelectedCells)
            {
                if (!x.Visible) continue;
                int a = x.OwningColumn.DisplayIndex;
                int b = (x.RowIndex + 1) * (a + 1);
                if (b < i)
                {
                    起始行号 = x.RowIndex;
                    起始列号 = a;
                    i = b;
                }
            }

            //全部可见列
            List<DataGridViewColumn> 所有可见列 = new List<DataGridViewColumn>();
            // Paste targets are the visible columns from the anchor's display position rightwards,
            // sorted by on-screen order rather than by Columns index.
            foreach (DataGridViewColumn column in this.Columns)
            {
                //排除前
                if (column.Visible && column.DisplayIndex >= 起始列号)
                    所有可见列.Add(column);
            }
            //按显示顺序排序
            所有可见列 = 所有可见列.OrderBy(a => a.DisplayIndex).ToList();


            // Splitting on both \r and \n while dropping empty entries treats CRLF as one break
            // and skips blank lines. Each line is a row and tabs separate its cells.
            String[] rows = pasteText.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (String s in rows)
            {
                var cell = s.Split('\t');
                int c = 0;
                foreach (string column in cell)
                {
                    try
                    {
                        // Cells beyond the last visible column are dropped. Any exception ends the
                        // whole paste at that point.
                        if (c >= 所有可见列.Count) break;
                        var cell1 = Rows[起始行号].Cells[所有可见列[c].Index];
                        c++;
                        // Only cells whose text actually changes are written and turned red, so
                        // the user can see what the paste altered.
                        if (cell1.Value == null || !column.Equals(cell1.Value.ToString()))
                        {
                            cell1.Value = column;
                            cell1.Style.ForeColor = Color.Red;
                        }
                    }
                    catch (Exception e) { return; }
                }

                起始行号++;
                // Once the rows run out, a new instance of the table's type is appended to 数据 and
                // its row is shown in red.
                if (起始行号 >= Rows.Count)
                {
                    int idx = 数据.Add(Activator.CreateInstance(类信息.类型));
                    Rows[idx].DefaultCellStyle.ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// 数据表格操作细节
        /// </summary>

        public void 删除全部()
        {
            // Asks for confirmation showing the number of displayed rows.
            if (!主窗口类.信息框(string.Format("是否删除所显示的{0}条记录?", RowCount))) return;

            //删除对应sql的数据
            int r = 0;
            // Deletes with one DELETE built from the view's from-part. When that fails or removes
            // nothing, each bound object is deleted individually, with a notice beyond 300 rows.
            // The grid data is cleared only when something was deleted.
            string sql = "delete from " + 文本.取中间字段容或右空(sql查询.语句, "from", "order by ");
            try
            {
                r = 数据库.默认.Execute(sql);
            }
            catch (Exception e)
            {
                公共功能.记录异常(e);
            }
            if (r <= 0)
            {
                if (数据.行索引对象.Values.Count > 300)
                    公共功能.提醒(string.Format("正在删除{0}条记录,请稍后...", 数据.行索引对象.Values.Count));
                r = 数据库.默认.DeleteRange(数据.行索引对象.Values.ToArray());
            }
            if (r > 0) 数据.Clear();

        }

        //自动清理两天前要清理的数据
        public void 删除两天前要删除的数据()
        {
            try
            {
                // Only for tables with a 状态 property. Rows soft-deleted with 状态='删除' whose 创建时间 is
                // more than two days before SQLite's now are removed for good; errors are ignored.
                if (类信息.类型.GetProperty("状态") == null) return;
                string sql = "delete from " + 类信息.类名称 + " where 状态='删除' and 创建时间 < datetime('now', '-2 days')";
                数据库.默认.Execute(sql);
            }
            catch { }
        }

        /// <summary>
        /// Selecting every row goes through 删除全部. Otherwise rows are deleted one at a time and the
        /// loop stops at the first failure. Afterwards listeners, buttons and totals are refreshed,
        /// and the old-row cleanup runs on a task.
        /// </summary>
        public void 删除选中行s()
        {


            try
            {

                if (SelectedRows.Count > 0)
                {
                    if (SelectedRows.Count >= RowCount)
                    {
                        删除全部();
                    }
                    else
                    {
                        删除列信息 o;
                        // The two column lookups are done once and passed by ref to 删除 for every
                        // row.
                        o.状态列PropertyInfo = 取状态列PropertyInfo();
                        o.创建时间列PropertyInfo = 取创建时间列PropertyInfo();



                        if (SelectedRows.Count > 0)
                        {
                           foreach (DataGridViewRow row in SelectedRows)
                            {
                                if (row.IsNewRow) continue;
                                int index = row.Index;
                                // Rows whose index lies outside the table's row count are skipped.
                                if (index < 数据.a数据表格.RowCount)
                                {
                                    if (!删除(index, ref o))
                                        break;
                                }
                            }
                        }
                        else
                        {
                            if (选择的行i >= 0)
                                删除(选择的行i, ref o);
                            else return;
                        }


                    }
                    类信息.变动?.Invoke();
                    行变动();
                    刷新汇总();

                    Task.Factory.StartNew(删除两天前要删除的数据);

                }
            }

            catch (Exception e)
            {
                公共功能.记录异常(e);
            }
        }




        /// <summary>
        /// Rows created more than two days ago are deleted outright. Otherwise, tables without a
        /// string 状态 column also delete outright, and the rest are soft-deleted by setting 状态 to 删除
        /// and updating. Example: a row created three days ago is hard-deleted even though it has
        /// 状态.
        /// </summary>
        private bool 删除(int index, ref 删除列信息 o)
        {
            try
            {
                var o1 = 数据[index];

                if (o.创建时间列PropertyInfo != null && (DateTime)o.创建时间列PropertyInfo.GetValue(o1, null) < DateTime.Now.AddDays(-2))
                {
                    if (!(数据库.默认.Delete(o1) > 0)) return false;
                }
                else if (o.状态列PropertyInfo == null)
                {
                    if (!(数据库.默认.Delete(o1) > 0)) return false;
                }
                else
                {
                    o.状态列PropertyInfo.SetValue(o1, "删除", null);
                    if (!(数据库.默认.Update(o1) > 0)) return false;
                }

            }
            catch (Exception)
            {
                // Any failure leaves the bound row in place and returns false, which stops the
                // caller's loop.
                return false;
            }

            // The row leaves the grid data only after the database call succeeded.
            数据.RemoveAt(index);


            return true;
        }



        /// <summary>
        /// Soft delete needs a string-typed 状态 column; anything else yields null and means hard
        /// delete.
        /// </summary>
        PropertyInfo 取状态列PropertyInfo()
        {
            foreach (PropertyInfo item in 列类型信息s)
            {
                if (item.Name == "状态" && item.PropertyType == typeof(string))
                {
                    return item;
                };
            }
            return null;
        }

        /// <summary>
        /// Matches by name alone; 删除 casts the value to DateTime.
        /// </summary>
        PropertyInfo 取创建时间列PropertyInfo()
        {
            foreach (PropertyInfo item in 列类型信息s)
            {
                if (item.Name == "创建时间")
                {
                    return item;
                }
            }
            return null;
        }


        /// <summary>
        /// -1 means no column; other negative values are ignored and the old value is kept, for
        /// example setting -2 leaves it unchanged.
        /// </summary>
        int 选择的列i
        {
            set
            {
                if (value < 0 && value != -1) return;
                _选择的列i = value;
            }
            get
            {
                return _选择的列i;
            }
        }
        int _选择的列i = -1;

        /// <summary>
        /// Same rule as 选择的列i, applied to the current row.
        /// </summary>
        int 选择的行i
        {
            set
            {
                if (value < 0 && value != -1) return;
                _选择的行i = value;
            }
            get
            {
                return _选择的行i;
            }
        }
        int _选择的行i = -1;

        protected override void OnCellEnter(DataGridViewCellEventArgs e)
        {
            // Buttons are refreshed only when the row actually changes, not on every cell move
            // within a row.
            if (选择的行i != e.RowIndex)
            {
                选择的行i = e.RowIndex;
                行变动();
            }

            base.OnCellEnter(e);
            // The cell text goes to the summary label only for a focused grid with fewer than two
            // rows selected, so it doesn't overwrite a multi-row sum.
            if (SelectedRows.Count < 2 && Focused)
                行信息();

        }

        /// <summary>
        /// Forces whole-row selection, then recomputes the action buttons on the UI thread. The
        /// delete and contact buttons start hidden. For each selected payment record, delete shows
        /// for a non-successful record and confirm for "待收微信转账"; the last record decides both. The
        /// contact button shows if any record was cancelled or timed out.
        /// </summary>
        public void 行变动()
        {
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            收钱快报窗口类.添加唯一空闲执行(() =>
            {
                主窗口类.Def.SuspendLayout();

                主窗口类.Def.删除按钮.Visible = false;
                主窗口类.Def.按钮联系顾客.Hide();


                foreach (var item in Get选择的收款记录s())
                {
                    if (item == null) continue;

                    主窗口类.Def.删除按钮.Visible = !item.is成功;
                    主窗口类.Def.确认收钱按钮.Visible = item.类型 == "待收微信转账";

                    if (item.状态.Contains("取消") || item.状态.Contains("超时")) 主窗口类.Def.按钮联系顾客.Show();
                }


                // With several rows selected and editing allowed, delete is shown whatever the
                // records' states.
                if (SelectedRows.Count > 1 && !主窗口类.软件设置.禁止修改数据)
                    主窗口类.Def.删除按钮.Show();

                主窗口类.Def.ResumeLayout();
            });
        }

        /// <summary>
        /// Yields only when the grid shows payment records: the selected, visible, non-new rows, or
        /// the current row when nothing is selected. The else belongs to the inner if. Items come
        /// from an as cast and may be null.
        /// </summary>
        private IEnumerable<收款记录类> Get选择的收款记录s()
        {
            if (类信息.类型 == typeof(收款记录类))
                if (SelectedRows.Count > 0)
                    foreach (DataGridViewRow item in SelectedRows)
                    {
                        if (item.IsNewRow || !item.Visible) continue;
                        yield return 数据[item.Index] as 收款记录类;
                    }
                else if (选择的行i >= 0)
                {
                    yield return 数据[选择的行i] as 收款记录类;
                }
        }

        public void 改为成功()
        {
            foreach (var item2 in Get选择的收款记录s())
            {
                // Only records with an empty status, or one containing 过期, change. They become 成功,
                // have 过期 removed from 类型, record the customer's payment when a customer exists,
                // and are saved.
                if (文本.is非空(item2.状态) && !item2.状态.Contains("过期")) continue;
                item2.状态 = "成功";
                item2.类型 = item2.类型.Replace("过期", null);
                if (item2.顾客 != null)
                    item2.记录顾客付款();

                item2.保存();
            }
            行变动();
        }

        /// <summary>
        /// Handles only the first selected record. The account comes from the customer first, then
        /// from the WeChat account whose wxid equals the payee id; when neither exists nothing
        /// happens.
        /// </summary>
        internal void 确认收款()
        {
            foreach (var 收款记录 in Get选择的收款记录s())
            {
                var a = 收款记录.顾客?.所属账号实体;
                if (a == null) a = 微信.微信账号信息s.Find(a1 => a1.wxid == 收款记录.收款方id);
                a?.确认微信转账(收款记录);
                break;
            }
        }
        /// <summary>
        /// Shows the selected row objects together in the property grid. The grid is cleared when
        /// the list is empty or the first object is null.
        /// </summary>
        private void 更新属性显示(IList<int> 选择的行)
        {
            try
            {
                if (选择的行.Count > 0)
                {
                    object[] os = new object[选择的行.Count];
                    for (int i = 0; i < os.Length; i++)
                    {
                        os[i] = 数据[选择的行[i]];
                    }
                    if (os[0] != null)
                    {
                        TabControl扩展.Def.propertyGrid属性列表.SelectedObjects = os;
                        return;
                    }


                }

                //普通的
                TabControl扩展.Def.propertyGrid属性列表.SelectedObjects = null;
            }
            catch (Exception e)
            {
                公共功能.记录异常(e);
            }
        }

        /// <summary>
        /// Distinct row indexes of the selected cells, in the order the cells are enumerated, so
        /// not necessarily sorted.
        /// </summary>
        private IList<int> 取选择的行is()
        {
            List<int> 选择的行s = new List<int>();

            foreach (DataGridViewCell item in SelectedCells)
            {
                if (!选择的行s.Contains(item.RowIndex))
                    选择的行s.Add(item.RowIndex);
            }

            return 选择的行s;
        }


        protected override void OnCurrentCellChanged(EventArgs e)
        {
            选择改变了();
            base.OnCurrentCellChanged(e);
        }
        /// <summary>
        /// The selected column comes from the current cell, or from the first displayed cell when
        /// there is none. It indexes both Columns and 列类型信息s, so the two lists are read as lined
        /// up. The operations tab gets a column description, the property tab gets the selected
        /// rows, and the detail box always shows the current cell's text.
        /// </summary>
        public void 选择改变了()
        {
            try
            {
                if (列类型信息s.Count == 0) return;
                int a;

                if (CurrentCell != null)
                    a = CurrentCell.ColumnIndex;
                else
                {
                    if (FirstDisplayedCell == null) return;
                    a = FirstDisplayedCell.ColumnIndex;
                }

                if (a != 选择的列i)
                {
                    选择的列i = a;
                }

                if (TabControl扩展.def != null && TabControl扩展.Def.Visible)
                {
                    if (选择的列i >= 0 && TabControl扩展.Def.SelectedTab == TabControl扩展.Def.tabPage操作)
                    {


                        try
                        {
                            string 插 = null;
                            // The property name is appended in brackets only when the header was
                            // translated. Category becomes a "用途" line and Description a further
                            // line.
                            if (Columns[选择的列i].HeaderText != Columns[选择的列i].Name)
                                插 = "(" + Columns[选择的列i].Name + ")";

                            var 标签文本 = Columns[选择的列i].HeaderText + 插;

                            object[] categoryAttributes = 列类型信息s[选择的列i].GetCustomAttributes(typeof(CategoryAttribute), false);
                            if (categoryAttributes.Length != 0) 标签文本 += "\r\n用途:" + ((CategoryAttribute)categoryAttributes[0]).Category;

                            categoryAttributes = 列类型信息s[选择的列i].GetCustomAttributes(typeof(DescriptionAttribute), false);
                            if (categoryAttributes.Length != 0) 标签文本 += "\r\n" + ((DescriptionAttribute)categoryAttributes[0]).Description;


                            TabControl扩展.Def.标签说明.AccessibleDescription = 标签文本;
                            TabControl扩展.Def.标签说明.Text = 标签文本;

                            TabControl扩展.Def.搜索选择列列表.SelectedItem = Columns[选择的列i].Name;
                        }
                        catch (Exception ) { }


                    }
                    else if (TabControl扩展.Def.SelectedTab == TabControl扩展.Def.tabPage属性)
                    {
                        var 属性列表 = 取选择的行is();
                        // With no selected cells, the current row is used; with neither, the
                        // property grid is left as it was.
                        if (属性列表.Count == 0)
                        {
                            if (选择的行i == -1) return;
                            属性列表.Add(选择的行i);
                        }

                        更新属性显示(属性列表);
                    }

                    if (CurrentCell == null || CurrentCell.Value == null)
                        TabControl扩展.Def.详细文本框.Text = null;

                    else
                        TabControl扩展.Def.详细文本框.Text = CurrentCell.Value.ToString();
                }

            }
            catch (Exception err)
            {
                公共功能.记录异常(err);
            }
        }

        /// <summary>
        /// Computed lazily on first read after 初始化列头 reset it; stays null for tables with no
        /// numeric column.
        /// </summary>
        public PropertyInfo 可合计的列
        {
            get
            {
                if (t可合计的列 == null) t可合计的列 = 取可合计的列();
                return t可合计的列;
            }
        }

        /// <summary>
        /// Non-ignored decimal, float and double columns are listed first, then non-key,
        /// non-ignored int and long. An exact 金额 is preferred, then the last name containing 金额,
        /// then the last visible candidate, then the first candidate. Example: key 编号 (int), 实收金额
        /// (decimal), 数量 (int) gives [实收金额, 数量], and 实收金额 is picked.
        /// </summary>
        private PropertyInfo 取可合计的列()
        {
            List<PropertyInfo> 可合计的列 = new List<PropertyInfo>();

            PropertyInfo r = null;
            foreach (PropertyInfo item in 列类型信息s)
            {
                if (item.GetCustomAttributes(typeof(IgnoreAttribute), true).Length != 0) continue;

                Type 列类型 = item.PropertyType;

                if (列类型 == typeof(decimal) || 列类型 == typeof(float) || 列类型 == typeof(double))
                {
                    可合计的列.Add(item);
                }
            }

            foreach (PropertyInfo item in 列类型信息s)
            {
                if (item.GetCustomAttributes(typeof(PrimaryKeyAttribute), true).Length != 0)
                    continue;
                if (item.GetCustomAttributes(typeof(IgnoreAttribute), true).Length != 0) continue;

                if (item.PropertyType == typeof(int) || item.PropertyType == typeof(long))
                {
                    可合计的列.Add(item);
                }
            }

            foreach (PropertyInfo item in 可合计的列)
            {
                if (item.Name == "金额") r = item;
            }
            if (r == null)
            {
                foreach (PropertyInfo item in 可合计的列)
                {
                    if (item.Name.Contains("金额")) r = item;
                }
            }
            if (r == null)
            {
                foreach (PropertyInfo item in 可合计的列)
                {
                    if (Columns[item.Name].Visible) r = item;
                }
            }

            if (r == null && 可合计的列.Count > 0) r = 可合计的列[0];
            return r;
        }


        protected override void OnSelectionChanged(EventArgs ev)
        {
            try
            {

                // Only runs once the table has column types.
                if (列类型信息s.Count > 0)
                {
                    IList<int> 选择的行 = 取选择的行is();
                    更新选择合计汇总(选择的行);
                }
            }
            catch (Exception e)
            {
                公共功能.记录异常(e);
            }
            base.OnSelectionChanged(ev);
        }

        private void 更新选择合计汇总(IList<int> 选择的行)
        {
            // Needs at least two distinct rows; a single row shows its cell value through 行信息
            // instead.
            if (选择的行.Count > 1)
            {
                PropertyInfo 合计PropertyInfo = 可合计的列;

                if (选择的列i != -1)
                {
                    Type 选中列的类型 = 列类型信息s[选择的列i].PropertyType;
                    // A selected floating or decimal column is summed instead of the default
                    // column.
                    if (选中列的类型 == typeof(decimal) || 选中列的类型 == typeof(float) || 选中列的类型 == typeof(double))
                    {
                        合计PropertyInfo = 列类型信息s[选择的列i];
                    }
                    else if (选中列的类型 == typeof(DateTime))
                    {
                        PropertyInfo p = 列类型信息s[选择的列i];
                        TimeSpan t = (DateTime)p.GetValue(数据[选择的行.Last()], null) - (DateTime)p.GetValue(数据[选择的行[0]], null);

                        主窗口类.Def.汇总累计标签.Text = p.Name + "列相差:" + 时间.到文本(t);
                        return;
                    }
                }


                double 合计值 = 0;
                int 计数 = 0;
                foreach (int 行所在索引 in 选择的行)
                {
                    object o = 数据[行所在索引];
                    double d = Convert.ToDouble(合计PropertyInfo.GetValue(o, null));
                    合计值 += d;
                    计数++;
                }
                // "#.##" drops trailing zeros, so 12.50 shows as "12.5" and a zero sum shows as an
                // empty string.
                主窗口类.Def.汇总累计标签.Text = string.Format("选择了{0}行,{1}合计{2:#.##}元", 计数, 合计PropertyInfo.Name, 合计值);
            }

        }

        private void 行信息()
        {
            // "没有数据" appears when no row or column is selected; otherwise the current cell's text,
            // or nothing for a null value.
            if (选择的行i < 0 || 选择的列i < 0)
                主窗口类.Def.汇总累计标签.Text = "没有数据";
            else
                主窗口类.Def.汇总累计标签.Text = Rows[选择的行i].Cells[选择的列i].Value?.ToString();
        }




        /// <summary>
        /// Only for payment records with a query. Builds a statistics query over 金额 and 类型 with a
        /// 计数 column. An optional 类型 filter uses LIKE, with quotes doubled.
        /// </summary>
        public sql查询类 生成统计sql(string 类型条件)
        {
            if (类信息 == null || 类信息.类型 != typeof(收款记录类)) return null;

            if (sql查询 == null) return null;


            var sql = 数据表格分组.生成统计语句(sql查询, 类信息.类名称, "金额", "类型", "类型", "计数");
            if (类型条件 != null)
                sql.添加条件("类型 like '%" + 类型条件.Replace("'", "''") + "%'", "and");


            return sql;
        }

        internal void 复制()
        {
            try
            {
                var c = this.GetClipboardContent();
                // Puts only the plain-text form of the selection on the clipboard; failures are
                // ignored.
                Clipboard.SetData(DataFormats.Text, c.GetData("Text"));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Starts from a new instance and, when a row is selected, copies its settable non-key,
        /// non-ignored properties. 汇总 and 订单号 are skipped and 名称 gets "(副本)". In views whose name
        /// contains 今日, DateTime values become the network time instead. Any exception returns the
        /// object as filled so far.
        /// </summary>
        private object 拷贝对象()
        {
            object o1 = Activator.CreateInstance(类信息.类型);
            try
            {
                if (选择的行i >= 0)
                {
                    var o2 = 数据[选择的行i];

                    foreach (PropertyInfo item in 列类型信息s)
                    {
                        if (item.GetCustomAttributes(typeof(PrimaryKeyAttribute), false).Length != 0) continue;
                        if (item.GetCustomAttributes(typeof(IgnoreAttribute), false).Length != 0) continue;

                        // GetSetMethod() without arguments returns only public setters, so
                        // properties with non-public setters are not copied.
                        if (item.GetSetMethod() != null)
                        {
                            if (item.Name == "汇总" || item.Name == "订单号") continue;

                            object o3;
                            if (item.PropertyType == typeof(DateTime) && sql查询.名称.Contains("今日"))
                            {
                                o3 = 网络时间.Now;
                            }
                            else
                                o3 = item.GetValue(o2, null);

                            if (item.Name == "名称") o3 = o3?.ToString() + "(副本)";

                            item.SetValue(o1, o3, null);
                        }
                    }
                }
            }
            catch (Exception) { }
            return o1;
        }

        /// <summary>
        /// Opens the prefilled copy with internal fields editable, and inserts and reloads only on
        /// OK.
        /// </summary>
        internal void 用户添加()
        {
            object o1 = 拷贝对象();
            var f = new 对象属性(o1);
            f.SetInternalFieldEditable();
            if (f.ShowDialog(主窗口类.Def) == DialogResult.OK)
            {
                数据库.默认.Insert(o1);
                重载数据();
            }
        }

        /// <summary>
        /// Hides the selected column and persists 隐藏 = true in its column settings row, so the
        /// column stays hidden later.
        /// </summary>
        internal void 隐藏列()
        {
            if (选择的列i < 0) return;
            var a = Columns[选择的列i];
            var b = To属性(a);
            b.隐藏 = true;
            数据库.默认.Update("表格列属性类", "id", b.id, "隐藏", true);
            a.Visible = false;
        }

        /// <summary>
        /// Finds the stored settings for a column, or creates one named after the column for this
        /// table, puts it first in 表格列属性s and adds it to the database.
        /// </summary>
        private 表格列属性类 To属性(DataGridViewColumn C)
        {
            var 列属性 = 查找列属性(C.Name);
            if (列属性 == null)
            {
                列属性 = new 表格列属性类()
                {
                    列名 = C.Name,
                    名称 = C.Name,
                    表名 = sql查询.类名称
                };
                表格列属性s.Insert(0, 列属性);
                数据库.默认.Add(列属性);
            }

            return 列属性;
        }

        internal void 设置列属性()
        {
            if (选择的列i < 0) return;
            var c = Columns[选择的列i];

            var 列属性 = To属性(c);
            var f = new 对象属性(列属性);
            // On OK the settings are saved, then applied to the column.
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                数据库.默认.Update(列属性);

                设置属性(c, 列属性);

                应用列属性(列属性, c);
            }
        }

        internal void 设置行属性()
        {
            //设置选中行属性
            if (!(选择的行i < 0 && 选择的行i < RowCount))
            {
                // A new row setting is keyed on the current cell's text, and its name is the view
                // name followed by that text.
                var 行属性 = 查找行属性(数据[选择的行i]);

                if (行属性 == null)
                {
                    行属性 = new 表格行属性类()
                    {
                        名称 = sql查询.名称 + Rows[选择的行i].Cells[选择的列i].Value?.ToString(),
                        表名 = sql查询.类名称,
                        列名 = 列类型信息s[选择的列i].Name,
                        关键词 = Rows[选择的行i].Cells[选择的列i].Value?.ToString()
                    };
                    表格行属性s.Add(行属性);
                    数据库.默认.Add(行属性);
                }

                var fff = new 对象属性(行属性);
                if (fff.ShowDialog(this) == DialogResult.OK)
                {
                    重载数据();
                }
            }
        }

        /// <summary>
        /// On OK the table settings are reapplied and the data reloaded.
        /// </summary>
        internal void 设置表格属性()
        {
            //设置表格属性
            if (new 对象属性(表格属性).ShowDialog(this) == DialogResult.OK)
            {
                刷新表格属性();
                重载数据();
            }
        }

        internal void 行详细数据()
        {
            // Editing is refused with a notice when 禁止修改数据 is set.
            if (主窗口类.软件设置.禁止修改数据)
            {
                主窗口类.提醒("已设置禁止修改数据");
                return;
            }

            if (!(选择的行i < 0 && 选择的行i < RowCount))
            {
                var o = 数据[选择的行i];
                var detial = new 对象属性(o);
                if (detial.ShowDialog(this) == DialogResult.OK)
                {
                    // Only the edited row is repainted; nothing is reloaded.
                    InvalidateRow(选择的行i);
                }
            }

        }

        /// <summary>
        /// Header clicks (-1) are ignored. Clicking 金额 or 类型 on a payment record in 挂单, 创建 or 扫码
        /// status reopens the payment screen for it.
        /// </summary>
        internal void 左键点击(int ColumnIndex, int RowIndex)
        {
            if (RowIndex == -1 || ColumnIndex == -1) return;
            DataGridViewColumn column = Columns[ColumnIndex];

            if (类信息.类型 == typeof(收款记录类) && (column.Name == "金额" || column.Name == "类型"))
            {
                var r = 数据[RowIndex] as 收款记录类;
                if (r == null) return;
                if (r.状态=="挂单" || r.状态 == "创建" || r.状态 == "扫码")
                {
                    收款界面.Show(r);
                    return;
                }
            }
        }

        /// <summary>
        /// Ignored while several rows are selected, so a right click does not collapse the
        /// selection. Header positions (-1) map to the first displayed row or column before the
        /// current cell moves there.
        /// </summary>
        internal void 右键点击(int ColumnIndex, int RowIndex)
        {
            if (SelectedRows.Count > 1) return;
            if (RowIndex == -1) RowIndex = FirstDisplayedScrollingRowIndex;
            if (ColumnIndex == -1) ColumnIndex = FirstDisplayedScrollingColumnIndex;
            if (RowIndex != -1) CurrentCell = Rows[RowIndex].Cells[ColumnIndex];
        }

        internal bool 保存sql()
        {
            // Editing the query's properties and pressing OK marks it shown, re-sorts the view
            // list and reloads.
            var form = new 对象属性(sql查询);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                sql查询.显示 = true;
                主窗口类.Def.视图列表.刷新视图列表排序();
                重载数据();
                return true;
            }

            return false;
        }

        internal void 显示更多列()
        {
            var clt = new CheckedListBox()
            {
                Dock = DockStyle.Fill,
                CheckOnClick = true,
            };
            foreach (DataGridViewColumn column in this.Columns)
            {
                clt.Items.Add(column.Name);
                clt.SetItemChecked(clt.Items.Count - 1, column.Visible);
            }

            // ItemCheck fires before the check state changes, so the new visibility is read from
            // e.NewValue, not from the list.
            clt.ItemCheck += (sender, e) =>
            {
                设置列显示(clt.Items[e.Index] as string, e.NewValue == CheckState.Checked);
            };


            var x = new 收钱快报窗口类
            {
                Width = 300,
                Height = 600,
            };
            x.Controls.Add(clt);
            主窗口类.Def.切换窗口(x);
        }

        internal void 应用列改变()
        {
            if (CurrentCell != null)
            {
                // The statistics view is refreshed for the selected column only when the grouping
                // grid isn't focused and the query has no group by of its own.
                if (!数据表格分组.Def.Focused && sql查询 != null && !sql查询.sql语句.Contains("group by"))
                    收钱快报窗口类.添加唯一空闲执行(() => 数据表格分组.Def.刷新统计视图(列类型信息s[选择的列i]));
            }
        }

        /// <summary>
        /// The two column lookups 删除选中行s does once and passes to 删除.
        /// </summary>
        private struct 删除列信息
        {
            public PropertyInfo 创建时间列PropertyInfo;
            public PropertyInfo 状态列PropertyInfo;
        }
    }
}
