/*
 * A selectable list of saved query views, each a sql查询类 row holding a name, SQL text, visibility
 * flag and display weight. 刷新 reloads the rows from 数据库.默认, applies one-time upgrade steps, and
 * adds any default views that are missing. 刷新排序 then rebuilds Items in weight order. Picking an
 * entry runs 刷新选择, which temporarily raises the entry's weight, sets buttons on the main window
 * and loads the query into 数据表格主.def.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;

namespace renvonix
{
    /// <summary>
    /// 所有可切换查看的表格
    /// </summary>
    public class 视图列表 : 列表
    {
        /// <summary>
        /// Def points to the most recently constructed instance; list mirrors the sql查询类 table and
        /// is replaced whenever 刷新 or 查找或添加 reloads it.
        /// </summary>
        public static 视图列表 Def; public List<sql查询类> list;
        /// <summary>
        /// The entry that currently holds the temporary +100001 weight boost from 刷新选择.
        /// </summary>
        sql查询类 选择项;
        /// <summary>
        /// Stays false if an upgrade step throws, so 刷新 retries the upgrade steps on its next call.
        /// </summary>
        bool 已初始化;

        public 视图列表()
        {
            Def = this;
        }

        void 删除(String 名称)
        {
            // Every row with this name is removed, both from the database and from list.
            var 需要删除 = list.FindAll(a => a.名称 == 名称);
            数据库.默认.DeleteRange(需要删除);
            foreach (var b in 需要删除) list.Remove(b);
        }

        void 隐藏(string 名称)
        {
            var 被隐藏的 = list.Find(a => a.名称 == 名称);
            if (被隐藏的 != null)
            {
                被隐藏的.显示 = false;
                数据库.默认.Update("sql查询类", "id", 被隐藏的.id, "显示权重", 被隐藏的.显示权重);
            }
        }

        public List<sql查询类> 刷新()
        {
            try
            {
                list = 数据库.默认.恢复ListAll<sql查询类>(null);

                // The version checks are nested, so an older database runs every deeper step. For
                // example, version 4 runs all steps down to the rename of 查询语句, then 隐藏和删除旧版本,
                // then removes 软件用户充值. Version 15 stops at the <13 test and takes the else branch,
                // 删除旧版本.
                if (!已初始化)
                    try
                    {
                        if (收钱快报数据库.数据库旧版本号 < 20)
                        {
                            数据库.默认.Add(数据显示.new挂单表格行属性());
                            if (收钱快报数据库.数据库旧版本号 < 19)
                            {
                                删除("微信消息记录");
                                删除("收款消息解析管理");
                                数据库.默认.删除表("微信消息记录");
                                数据库.默认.删除表("wxid消息解析");
                                if (收钱快报数据库.数据库旧版本号 < 13)
                                {
                                    if (收钱快报数据库.数据库旧版本号 < 9)
                                    {
                                        if (收钱快报数据库.数据库旧版本号 < 5)
                                        {
                                            var 旧销售语句 = list.Find(a => a.名称 == "查询语句");
                                            if (旧销售语句 != null)
                                            {
                                                旧销售语句.名称 = "视图列表"; 数据库.默认.Update(旧销售语句);
                                            }
                                            表格属性类 预览统计表格属性S = 数据显示.预览统计表格属性类; 数据表格Base0.表格属性s.Add(预览统计表格属性S); 数据库.默认.Insert(预览统计表格属性S);
                                        }
                                        隐藏和删除旧版本();
                                    }
                                    删除("软件用户充值");
                                } else 删除旧版本();
                            }
                        }

                        if (收钱快报数据库.数据库旧版本号 < 24)
                        {
                            数据库.默认.删除表<表格行属性类>();
                        }

                        已初始化 = true;
                    }
                    catch (Exception) { }

                // The four views named below get positive weights counting down from Count+5, so
                // they sort first. Every other view gets a negative weight, so it sorts last. With
                // 10 class entries the first view gets 15 or -15, the next 14 or -14. Existing
                // rows keep their stored weights.
                var 权重 = 数据显示.输出类信息s.Count + 5;
                foreach (var i in 数据显示.输出类信息s)
                {
                    if (i.不显示) continue;
                    var 所有属性 = i.类型.GetProperties();
                    // The first DateTime property, if there is one, is used to order the rows
                    // newest first.
                    var 日期属性 = 所有属性.FirstOrDefault(i1 => i1.PropertyType == typeof(DateTime));
                    var 排序降序 = 日期属性 != null;
                    string sql = "select * from " + i.类名称;
                    if (排序降序) sql += " order by " + 日期属性.Name + " desc";
                    if (i.名称 != "视图列表" && i.名称 != "顾客" && i.名称 != "收益记录" && i.名称 != "收款记录")
                    {
                        var s = 如果不存在则添加(i.名称, sql, -权重--);
                    }
                    else 如果不存在则添加(i.名称, sql, 权重--);
                }
                if (true)
                {
                    var sql = "select * from 收益记录类 where"
                        + String.Format(" (类型 = {0} or", (int)收益记录类.收益类型.开通用户)
                        + String.Format(" 类型 = {0} or", (int)收益记录类.收益类型.续费用户)
                        + String.Format(" 类型 = {0} or", (int)收益记录类.收益类型.续费软件)
                        + String.Format(" 类型 = {0} or", (int)收益记录类.收益类型.开通软件)
                        + String.Format(" 类型 = {0} or", (int)收益记录类.收益类型.退还用户)
                        + String.Format(" 类型 = {0} or", (int)收益记录类.收益类型.平台赠送)
                        + String.Format(" 类型 = {0}) and", (int)收益记录类.收益类型.入金额外赠送)
                        + " 金额>0 " + "order by 日期 desc";
                    如果不存在则添加("软件用户充值", sql, -5);
                }
                // These weights are Count+3, Count+4 and Count+2. That places the three views just
                // below the top default views.
                var s2 = 如果不存在则添加("支付宝收款", "select * from 收款记录类 where 类型 like '%支付宝%' order by 创建时间 desc", 数据显示.输出类信息s.Count + 5 - 2);
                var s3 = 如果不存在则添加("微信收款", "select * from 收款记录类 where 类型 like '%微信%' order by 创建时间 desc", 数据显示.输出类信息s.Count + 5 - 1);
                // Because this SQL contains 班次, selecting this view makes 刷新选择 show the 交班 button.
                var s4 = 如果不存在则添加("交接班", "select * from 收款记录类 where 创建时间 >= datetime('{班次起始时间}') order by 创建时间 desc", 数据显示.输出类信息s.Count + 5 - 3);

                刷新排序();
            }
            catch (Exception Ex) { 公共功能.记录异常(Ex); }
            return list;
        }

        public void 隐藏和删除旧版本()
        {
            隐藏("表格属性");
            隐藏("表格列属性");
            隐藏("表格行属性");
            隐藏("微信消息记录");
            隐藏("异常记录");
            隐藏("天数排行榜");
            删除("收款记录");
            删除旧版本();
        }

        void 删除旧版本()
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

        public void 选择(String 名称, String 语句)
        {
            var sql项 = 如果不存在则添加(名称, 语句, 0);
            sql项.sql语句 = 语句; sql项.显示 = true;
            刷新排序();
            SelectedItem = 名称;
        }

        sql查询类 如果不存在则添加(String 名称, String 语句, int 权重)
        {
            // The match is by name only, so an existing row keeps its own SQL and weight.
            foreach (var item in list) if (item.名称 == 名称) return item;
            return 添加(new sql查询类(语句, 名称, null) { 显示权重 = 权重 });
        }

        public sql查询类 添加(sql查询类 a)
        {
            list.Add(a);
            数据库.默认.Insert(a);
            return a;
        }

        public void 刷新排序()
        {
            var v = SelectedItem;
            Items.Clear();
            // The comparison sorts by descending weight, so boosted and positive entries come
            // first.
            list.Sort((a, b) => { return b.显示权重 - a.显示权重; });
            foreach (var a in list)
            {
                // Entries of class sql查询类 are listed even when 显示 is false.
                if (a.显示 || a.类名称 == "sql查询类") Items.Add(a.名称);
            }
            if (v != null) SelectedItem = v;
        }

        public sql查询类 查找或添加(String sql, String 类名 = null)
        {
            // Each Replace halves a run of spaces: four spaces become two, then one.
            sql = sql.Replace("  ", " ").Replace("  ", " ");
            // The list is reloaded from the database before matching, so unsaved changes to list
            // entries are dropped.
            list = 数据库.默认.恢复ListAll<sql查询类>(null);
            foreach (var a in list) if (a.sql语句 == sql)
                {
                    return a;
                }
            var val = new sql查询类(sql, 类名, null);
            val.显示权重 = 5;
            list.Add(val);
            数据库.默认.Insert(val);
            刷新排序();
            return val;
        }

        public void 刷新选择()
        {
            if (SelectedIndex >= 0 && SelectedIndex < list.Count)
            {
                var a = list.Find(a1 => a1.名称.Equals(SelectedItem));
                if (a == null) return;
                if (!object.ReferenceEquals(选择项, a))
                {
                    // Undoes the boost on the previous entry. For example, weight 12 becomes
                    // 100013 while selected and 13 afterwards, so each visit moves an entry up by
                    // one.
                    if (选择项 != null && 选择项.显示权重 > 0 && 选择项.显示权重 > 100000)
                    {
                        选择项.显示权重 -= 100000; 数据库.默认.Update(选择项);
                    }

                    选择项 = a;

                    // Only weights between 1 and 99999 are boosted, so entries with zero or
                    // negative weight never change.
                    if (选择项.显示权重 > 0 && 选择项.显示权重 < 100000 && 选择项.类名称 != "sql查询类")
                    { 选择项.显示权重 += 100001; 数据库.默认.Update(选择项); }
                    主窗口类.Def.button交班.Visible = 选择项.sql语句.Contains("班次");

                    // The 收款记录 button is hidden while a view whose name contains 收款记录 is open;
                    // otherwise it is shown in red.
                    var b = !a.名称.Contains("收款记录");

                    主窗口类.Def.收款记录按钮.Visible = b;
                    if (b)
                    {
                        主窗口类.Def.收款记录按钮.ForeColor = Color.Red;
                    }
                }
                // The table is reloaded even when the same entry is selected again.
                数据表格主.def.初始化表(选择项);
                if (!Text.Contains("收款")) 时间段视图列表.Def.选择("全部");
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            if (主窗口类.软件设置.禁止修改数据)
            {
                主窗口类.提醒("已设置禁止修改设置");
                // When editing is forbidden, the base focus handling is skipped and the control is
                // hidden and then shown again.
                Hide(); Show();
            }
            else base.OnGotFocus(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // 刷新选择 runs before the base handler, so subscribers see the table already loaded.
            刷新选择(); base.OnSelectedIndexChanged(e);
        }


        internal void 选择(string v)
        {
            // A name is added to Items even if no entry in list has that name; 刷新选择 then finds
            // nothing and returns.
            if (!Items.Contains(v)) Items.Add(v); SelectedItem = v; 主窗口类.Def.显示记录页();
        }

        internal static void 重新添加行属性(string 名称)
        {
            var v = 数据表格Base0.表格行属性s.Find(i => i.名称 == 名称);
            if (v == null) return;
            数据库.默认.Delete(v);
            // The id is reset to 0 after the delete, and the same object is then added back to the
            // database.
            v.id = 0;
            数据库.默认.Add(v);
        }
    }
}
