/*
 * Provides two selectors for the data grid. 时间段视图列表 is a strip of period buttons: hovering or
 * focusing one previews it with a highlight and a queued date refresh, clicking commits it to 选中
 * and the saved setting, and leaving the strip restores the committed button. Its Text and 第几
 * drive the SQL date filter. 查询视图列表 keeps the stored sql查询类 rows in list, adds default queries,
 * runs a one-time upgrade keyed on the old database version, and orders entries by display weight
 * before loading the chosen query into the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace 收钱快报
{
    public class 时间段视图列表 : 自动布局面板
    {
        public static 时间段视图列表 Def;
        按钮 上一时间段按钮;

        public 按钮 选中;
        private 按钮 当前;
        Timer timer = new Timer();
        /// <summary>
        /// Counts how many periods to step back. Each 上一 click lowers it by one, committing a
        /// button resets it to 0, and 生成时间段sql表达式 passes it to 时间段.FromString.
        /// </summary>
        public int 第几 = 0;

        public 时间段视图列表()
        {
            Def = this;
            Margin = new Padding(1);

            上一时间段按钮 = new 按钮()
            {
                Text = "上一",
                Margin = new Padding(1),
                字体大小缩放度 = 0.85f,
            };

            Controls.Add(上一时间段按钮);
           
            上一时间段按钮.Click += (a, b) =>
            {
                // This re-highlights the committed button without committing it, so 第几 keeps its
                // new value while a date refresh is queued.
                第几--;
                选择按钮(选中);
            };


            // Each button's label is a period enum name, and 应用选中按钮 tests these labels by prefix.
            string[] 所有时间段 = Enum.GetNames(typeof(时间段.时间段枚举));
            foreach (var item in 所有时间段)
            {
                var btn = 当前 = new 按钮()
                {
                    TabStop = false,
                    Text = item,
                    Margin = new Padding(1, 1, 1, 2),
                    字体大小缩放度 = 0.85f,
                };
                Controls.Add(btn);
                btn.Click += 时间段按钮_Click;
                // Hovering previews the button and starts the timer. The timer's Tick restores and
                // re-applies 选中 once the mouse is outside the strip.
                btn.MouseEnter += (s, o) =>
                {
                    时间段按钮_Enter(s, o);
                    timer.Start();
                };
                btn.GotFocus += 时间段按钮_Enter;
                btn.LostFocus += 时间段视图列表_MouseLeave;
            }
            // Controls[0] is 上一时间段按钮 because it was added first, so the first 选择按钮 call restyles
            // that button as the previous one.
            当前 = (按钮)Controls[0];

            if (主窗口类.Def != null)
                主窗口类.Def.Shown += (a, b) => 选择(主窗口类.软件设置.时间段);
            MouseLeave += 时间段视图列表_MouseLeave;
            timer.Tick += (s, o) =>
            {
                // No interval is set, so this runs at the Timer's default of 100 ms. 选中 is
                // dereferenced, so a button must be committed before this fires.
                if (!WinControl.IsMouseInsideControlthis(this))
                {
                    timer.Stop();
                    if (当前 != 选中)
                        选择按钮(选中);
                    应用选中按钮(选中);
                }
            };

        }

        private void 时间段视图列表_MouseLeave(object sender, EventArgs e)
        {
            if (当前 != 选中)
                选择按钮(选中);
            应用选中按钮(选中);
            timer.Stop();
        }

        private void 时间段按钮_Enter(object sender, EventArgs e)
        {
            if (数据表格主.def.Focused) return;
            var button = sender as 按钮;
            选择按钮(button);
        }

        private void 时间段按钮_Click(object sender, EventArgs e)
        {
            var button = sender as 按钮;
            应用选中按钮(button);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
        }

        public string 生成时间段sql表达式(string 字段名)
        {
            // Returns null for an empty field name, an empty period or a period that covers all
            // time, so the caller adds no filter. Example: the field 创建时间 yields 创建时间 between
            // 'min' and 'max', both formatted as yyyy-MM-dd HH:mm:ss and computed from network
            // time with 第几 as the offset.
            if (文本.is空(字段名) || 文本.is空(Text)) return null;
            var ts = 时间段.FromString(网络时间.Now, Text, 第几);
            if (ts.IsAll) return null;
            return $"{字段名} between '{ts.Min:yyyy-MM-dd HH:mm:ss}' and '{ts.Max:yyyy-MM-dd HH:mm:ss}'";
        }

        void 应用选中按钮(按钮 按钮)
        {
            // Committing resets the step-back offset, and the period name is saved only when it
            // has changed.
            选中 = 按钮;
            第几 = 0;
            Text = 按钮.Text;
            if (主窗口类.软件设置.时间段 != Text)
                主窗口类.软件设置.时间段 = Text;
            // 显示收款记录 shows only for names that do not start with 今, 近 or 全部. For example, 本月 shows
            // it in red.
            bool 统计收款 = !Text.StartsWith("今") && !Text.StartsWith("近") && !Text.StartsWith("全部");
            主窗口类.Def.显示收款记录.Visible = 统计收款;
            if (统计收款) 主窗口类.Def.显示收款记录.ForeColor = Color.Red;
            int 按钮idx = Controls.GetChildIndex(按钮);
            // Moves the step-back button next to the committed one. When the step-back button is
            // visible and sits before the target, removing it shifts the target down one slot,
            // hence the -1; otherwise the index gets +1. The visibility checked here is still the
            // old value, which is updated just below.
            if (上一时间段按钮.Visible)
            {
                if (Controls.GetChildIndex(上一时间段按钮) < 按钮idx) 按钮idx--;
                else 按钮idx++;
            }
            Controls.SetChildIndex(上一时间段按钮, 按钮idx);
            上一时间段按钮.Visible = !Text.StartsWith("今天") && !Text.StartsWith("全部");
            // The label is 减一 plus the period's last character; for example, 本周 gives 减一周.
            上一时间段按钮.Text = "减一" + Text.Substring(Text.Length - 1);
        }

        public void 选中按钮(按钮 按钮)
        {
            应用选中按钮(按钮);
            选择按钮(按钮);
        }

        private void 选择按钮(按钮 按钮)
        {
            // The previous button first takes the incoming button's colours, which are still the
            // normal ones, and drops to regular weight. The new button then turns blue and bold
            // and holds the tab stop. The refresh goes through 收钱快报窗口类.添加唯一空闲执行 instead of a
            // direct call.
            Text = 按钮.Text;
            当前.Font = new Font(当前.Font, FontStyle.Regular);
            当前.ForeColor = 按钮.ForeColor;
            当前.BaseColor = 按钮.BaseColor;
            按钮.ForeColor = Color.Blue;
            按钮.BaseColor = Color.AntiqueWhite;
            当前.TabStop = false;
            当前 = 按钮;
            当前.TabStop = true;
            当前.Font = new Font(当前.Font, FontStyle.Bold);
            收钱快报窗口类.添加唯一空闲执行(数据表格主.def.刷新日期);
        }

        internal void 选择(string name)
        {
            foreach (按钮 item in Controls)
            {
                if (item.Text == name)
                {
                    选中按钮(item);
                    break;
                }
            }
        }
    }

    public class 查询视图列表 : 列表
    {
        public static 查询视图列表 Def;
        /// <summary>
        /// Holds an in-memory copy of the stored queries. 添加 and 删除 change this list and the
        /// database together.
        /// </summary>
        public List<sql查询类> list;
        sql查询类 选择项;
        bool 已初始化;

        public 查询视图列表()
        {
            Def = this;
            主窗口类.Def.toolTip.SetToolTip(this, "下拉查询列表,可自定义列表");
        }

        private void 删除(string 名称)
        {
            var r = list.FindAll(a => a.名称 == 名称);
            数据库.默认.DeleteRange(r);
            foreach (var item in r)
            {
                list.Remove(item);
            }
        }
        private void 隐藏(string 名称)
        {
            // Only the first entry with this name is hidden, and only its 显示权重 column is written.
            var r = list.Find(a => a.名称 == 名称);
            if (r != null)
            {
                r.显示 = false;
                数据库.默认.Update("sql查询类", "id", r.id, "显示权重", r.显示权重);
            }
        }
        public List<sql查询类> 刷新()
        {
            try
            {
                list = 数据库.默认.恢复ListAll<sql查询类>();
                // The upgrade runs once per instance. An exception inside 初始化 is swallowed before
                // 已初始化 is set, so the next 刷新 retries the upgrade.
                if (!已初始化)
                {
                    try
                    {
                        if (收钱快报数据库.数据库旧版本号 != 0)
                            初始化();
                    }
                    catch (Exception)
                    {
                    }
                }
                // Weights count down from the class count plus 5. Example: with 10 classes, the
                // first shown class gets 15 or -15 and the next gets 14 or -14. The five named
                // queries get positive weights and are shown; all others get negative weights.
                // Existing entries keep their stored weight.
                int i = 数据显示.输出类信息s.Count + 5;
                foreach (var item in 数据显示.输出类信息s)
                {
                    if (item.不显示) continue;
                    PropertyInfo[] Property = item.类型.GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                    var date = Property.FirstOrDefault(p => p.PropertyType == typeof(DateTime));
                    string sql = $@"select * from {item.类名称}";
                    if (date != null) sql += $" order by {date.Name} desc";
                    if (item.名称 == "视图列表" || item.名称 == "顾客"||item.名称=="收益记录" || item.名称 == "收款记录" || item.名称 == "日志记录")
                    {
                        var s = 如果不存在则添加(item.名称, sql, i--);
                        s.显示 = true;
                    }
                    else
                    {
                        var s = 如果不存在则添加(item.名称, sql, -i--);
                    }
                }

                如果不存在则添加("软件用户充值",
                $@"select * from 收益记录类 where" + $" (类型 = {(int)充值消耗记录类.充值原因.使用设备} or" +
                $" 类型 = {(int)充值消耗记录类.充值原因.添加小号奖励} or" +
                $" 类型 = {(int)充值消耗记录类.充值原因.添加跑腿人员奖励} or" +
                $" 类型 = {(int)充值消耗记录类.充值原因.微信每月分润} or" +
                $" 类型 = {(int)充值消耗记录类.充值原因.回退} or" +
                $" 类型 = {(int)充值消耗记录类.充值原因.升级分级代理} or" +
                $" 类型 = {(int)充值消耗记录类.充值原因.跑腿提成}) and" +
                $" 金额>0 order by 日期 desc",
                -5);
                如果不存在则添加("支付宝收款",
                $@"select * from 收款记录类 where 类型 like '%支付宝%' order by 创建时间 desc",
                数据显示.输出类信息s.Count + 5 - 2);
                如果不存在则添加("微信收款",
                $@"select * from 收款记录类 where 类型 like '%微信%' order by 创建时间 desc",
                数据显示.输出类信息s.Count + 5 - 1);
                如果不存在则添加("其它收款",
                $@"select * from 收款记录类 where (类型 like '%微信%'or 类型 like '%支付宝%')==false order by 创建时间 desc",
                数据显示.输出类信息s.Count + 5 - 1);
                // The doubled braces leave a literal {班次起始时间} token in the statement. 刷新选择 shows
                // the hand-over button for statements that contain 班次.
                如果不存在则添加("交接班",
                $@"select * from 收款记录类 where 创建时间 >= datetime('{{班次起始时间}}') order by 创建时间 desc",
                数据显示.输出类信息s.Count + 5 - 3, true);
                刷新视图列表排序();
            }
            catch (Exception ex)
            {
                公共功能.记录异常(ex);
            }

            return list;
        }
        /// <summary>
        /// 数据库升级,初始化视图列表
        /// </summary>
        private void 初始化()
        {
            // The thresholds nest, so an older database runs every step of the newer thresholds it
            // falls under. Example: old version 15 deletes the message tables and the old entries.
            // Old version 7 also hides entries and deletes 软件用户充值, which 刷新 then re-adds. Every
            // version below 27 resets 付款超时, and indexes are created on every run.
            if (收钱快报数据库.数据库旧版本号 < 20)  //数据库升级
            {
                if (收钱快报数据库.数据库旧版本号 < 19)  //数据库升级
                {
                    删除("微信消息记录");
                    删除("收款消息解析管理");
                    数据库.默认.删除表("微信消息记录");
                    数据库.默认.删除表("wxid消息解析");
                    if (收钱快报数据库.数据库旧版本号 < 13)  //数据库升级
                    {
                        if (收钱快报数据库.数据库旧版本号 < 9)  //数据库升级
                        {
                            if (收钱快报数据库.数据库旧版本号 < 5)  //数据库升级
                            {
                                var sql = list.Find(a => a.名称 == "查询语句");
                                if (sql != null)
                                {
                                    sql.名称 = "视图列表";
                                    数据库.默认.Update(sql);
                                }

                                表格属性类 v = 数据显示.预览统计表格属性类;
                                数据表格Base0.表格属性s.Add(v);
                                数据库.默认.Insert(v);
                            }
                            隐藏和删除旧版本();
                        }
                        删除("软件用户充值");
                    }
                    else 删除旧版本();
                }
            }
            if (收钱快报数据库.数据库旧版本号 < 27)
            {
                换回默认行属性("付款超时");
            }
            收款记录类.创建数据库索引();
            已初始化 = true;
        }


        public void 隐藏和删除旧版本()
        {
            隐藏("表格属性");
            隐藏("表格列属性");
            隐藏("表格行属性");
            隐藏("微信消息记录");
            隐藏("异常记录");
            隐藏("天数排行榜");
            删除旧版本();
        }

        private void 删除旧版本()
        {
            删除("本次收款");
            删除("今日收款");
            删除("本周收款");
            删除("本月收款");
            删除("近日收款");
            删除("今日收益");
            删除("本年收款");
            删除("本月收款");
            删除("昨天收款");
            删除("今日微信");
            删除("今日支付宝");
        }

        public void 选择(string 名称, string 语句)
        {
            // An existing entry keeps its weight but gets the new statement and 显示 in memory only.
            // A new entry is inserted with weight 0.
            var sql = 如果不存在则添加(名称, 语句, 0);
            sql.sql语句 = 语句;
            sql.显示 = true;
            刷新视图列表排序();
            SelectedItem = 名称;
        }

        /// <summary>
        /// 名称完全相同才算已有。An existing
        /// entry is returned unchanged, and the given weight and statement are ignored.
        /// </summary>
        private sql查询类 如果不存在则添加(string 名称, string 语句, int 权重, bool 显示 = false)
        {
            foreach (var item in list)
                if (item.名称 == 名称)
                    return item;
            return 添加(new sql查询类(语句, 名称) { 显示权重=权重, 显示 = 显示 });
        }

        public sql查询类 添加(sql查询类 a)
        {
            list.Add(a);
            数据库.默认.Insert(a);
            return a;
        }


        public void 刷新视图列表排序()
        {
            object sel = SelectedItem;
            Items.Clear();
            // Sorts by weight, highest first. Only shown entries and those whose 类名称 is sql查询类
            // reach the dropdown, and the previous selection is restored by name.
            list.Sort((a, b) => b.显示权重 - a.显示权重);
            foreach (var item in list)
            {
                if (item.显示|| item.类名称=="sql查询类")
                    Items.Add(item.名称);
            }
            if (sel!=null)
                SelectedItem = sel;
        }

        public sql查询类 查找或添加(string sql, string 类名 = null)
        {
            // Two passes collapse runs of up to four spaces to one; five spaces become two. The
            // list is reloaded from the database, which drops unsaved in-memory changes. Matching
            // uses exact text, and a new query gets weight 5.
            sql = sql.Replace("  ", " ").Replace("  ", " ");
            list = 数据库.默认.恢复ListAll<sql查询类>();
            foreach (var item in list)
            {
                if (item.sql语句 == sql)
                    return item;
            }
            var r = new sql查询类(sql,类名);
            r.显示权重 = 5;
            list.Add(r);
            数据库.默认.Insert(r);
            刷新视图列表排序();
            return r;
        }

        public void 刷新选择()
        {
            if (SelectedIndex >= 0 && SelectedIndex < list.Count)
            {
                var sel = list.Find(a => a.名称.Equals(SelectedItem));
                if (sel == null)
                    return;
                if (选择项 != sel)
                {
                    // The selected query is lifted above the others by adding 100001 and drops
                    // back by 100000 when another query is chosen, a net +1 per use. Example:
                    // weight 12 becomes 100013 while selected and 13 afterwards. Queries named by
                    // class sql查询类 and those with non-positive weights get no boost.
                    if (选择项 != null && 选择项.显示权重 > 0 && 选择项.显示权重 > 100000)
                    {
                        选择项.显示权重 -= 100000;
                        数据库.默认.Update(选择项);
                    }
                    选择项 = sel;
                    if (选择项.显示权重 > 0 && 选择项.显示权重 < 100000 && 选择项.类名称 != "sql查询类")
                    {
                        选择项.显示权重 += 100001;
                        数据库.默认.Update(选择项);
                    }
                    主窗口类.Def.button交班.Visible = 选择项.sql语句.Contains("班次");
                    // Names containing 收款记录 show white totals with separators; all other names
                    // show red totals without separators.
                    bool 统计收款 = !sel.名称.Contains("收款记录");
                    if (统计收款)
                    {
                        主窗口类.Def.汇总控件容器.全部汇总控件.ForeColor = Color.Red;
                        主窗口类.Def.显示汇总控件金额容器(true);

                        主窗口类.Def.汇总控件容器.隐藏汇总分隔符();
                    }
                    else
                    {
                        主窗口类.Def.汇总控件容器.全部汇总控件.ForeColor = Color.White;
                        主窗口类.Def.汇总控件容器.显示汇总分隔符();
                    }
                    主窗口类.Def.显示全部汇总控件(!is收款记录);
                }
                // The grid reloads on every call, even when the selection has not changed. Lists
                // without 收款 in their text reset the period to 全部.
                数据表格主.def.初始化表(选择项);
                if (!Text.Contains("收款")) 时间段视图列表.Def.选择("全部");
            }
        }
        internal bool is收款记录 => 选择项.sql语句.Contains("收款记录");
        protected override void OnGotFocus(EventArgs e)
        {
            // When editing is forbidden, hiding and reshowing the control moves focus away from
            // it.
            if (主窗口类.软件设置.禁止修改数据)
            {
                主窗口类.提醒("已设置禁止修改设置");
                Hide();
                Show();
            }
            else
                base.OnGotFocus(e);
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // The selection is processed before the base handlers run, so they see the new 选择项. An
            // open dropdown then passes focus to the grid.
            刷新选择();
            base.OnSelectedIndexChanged(e);
            if (DroppedDown)
                数据表格主.def.Focus();
        }

        internal void 选择(string v)
        {
            // Text that is not in the dropdown is added as an item even when no stored query has
            // that name.
            if (!Items.Contains(v))
                Items.Add(v);

            SelectedItem = v;
            主窗口类.Def.显示记录页();
        }

        /// <summary>
        /// Replaces the stored row style named 名称 with its default, puts it first, and copies the
        /// default priorities onto existing styles before re-sorting by priority and then by id.
        /// </summary>
        internal static void 换回默认行属性(string 名称)
        {
            var list = 数据显示.行属性默认值();
            var sp = list.Find(i => (i as 表格行属性类).名称 == 名称) as 表格行属性类;
            // This makes sure the cached row styles are loaded before they are edited. The default
            // priorities are then copied by name onto matching stored styles, and every style is
            // written back.
            表格行属性类.恢复ListAll();
            var sp1 = 数据表格Base0.表格行属性s.Find(i => i.名称 == 名称);
            if (sp1 != null)
            {
                数据表格Base0.表格行属性s.Remove(sp1);
                数据库.默认.Delete(sp1);
            }
            数据表格Base0.表格行属性s.Insert(0, sp);
            数据库.默认.Add(sp);
            foreach (表格行属性类 item in list)
            {
                sp1 = 数据表格Base0.表格行属性s.Find(i => i.名称 == item.名称);
                if (sp1 != null) sp1.优先级 = item.优先级;
            }
            数据库.默认.UpdateAll(数据表格Base0.表格行属性s);
            数据表格Base0.表格行属性s = 数据表格Base0.表格行属性s.OrderByDescending(i => i.优先级).ThenByDescending(i => i.id).ToList();
        }
    }
}
