using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace 数据库 {
    /// <summary>
    /// 原来内嵌的 SQLite.cs 自带、而 sqlite-net-pcl 没有的成员，交给 sqlite-net 去做
    /// </summary>
    internal static class SQLiteConnection扩展 {
        static string 名(string s) => "\"" + s.Replace("\"", "\"\"") + "\"";
        public static int DropTable(this SQLiteConnection c, string 表名) => c.Execute("drop table if exists " + 名(表名));
        public static int DropTable(this SQLiteConnection c, Type 类型) => c.DropTable(c.GetMapping(类型));
        /// <summary>
        /// 逐条插入，主键冲突的跳过（OR IGNORE），返回插入的行数。
        /// 自增主键已有值的行带着主键插入（sqlite-net 的 Insert 只在 OR REPLACE 时才写自增主键，否则每行都成了新行）
        /// </summary>
        public static int TryInsertAll(this SQLiteConnection c, IEnumerable objects) {
            int n = 0;
            c.RunInTransaction(() => { foreach (var o in objects) if (o != null) n += 插入或跳过(c, o); });
            return n;
        }
        static int 插入或跳过(SQLiteConnection c, object o) {
            var map = c.GetMapping(o.GetType());
            if (map.PK == null || !map.PK.IsAutoInc || Convert.ToInt64(map.PK.GetValue(o)) == 0) return c.Insert(o, "OR IGNORE");
            var 列s = map.InsertOrReplaceColumns;
            return c.Execute("insert or ignore into " + 名(map.TableName) + " (" + string.Join(",", 列s.Select(x => 名(x.Name))) + ") values (" +
                string.Join(",", 列s.Select(x => "?")) + ")", 列s.Select(x => x.GetValue(o)).ToArray());
        }
        public static bool ValidateSQL(this SQLiteConnection c, string sql) {
            try { SQLite3.Finalize(SQLite3.Prepare2(c.Handle, sql)); return true; }
            catch (SQLiteException) { return false; }
        }
        public static bool IndexExists(this SQLiteConnection c, string 表名, string[] 列s) {
            foreach (var 索引 in c.Query<索引行>("PRAGMA index_list(" + 名(表名) + ")"))
                if (c.Query<索引行>("PRAGMA index_info(" + 名(索引.name) + ")").OrderBy(x => x.seqno).Select(x => x.name).SequenceEqual(列s)) return true;
            return false;
        }
        /// <summary>
        /// 索引名与 sqlite-net 的 CreateIndex(表, 列s) 所起的一样：表_列1_列2
        /// </summary>
        public static int DropIndex(this SQLiteConnection c, string 表名, string[] 列s) => c.Execute("drop index if exists " + 名(表名 + "_" + string.Join("_", 列s)));
        /// <summary>
        /// 从另一个数据库文件导入指定的表（ATTACH 后 INSERT OR IGNORE）
        /// </summary>
        public static int importData(this SQLiteConnection c, string 文件, IList<string> 表名s) {
            int n = 0;
            c.Execute("ATTACH DATABASE ? AS src", 文件);
            try { foreach (var t in 表名s) n += c.Execute("INSERT OR IGNORE INTO main." + 名(t) + " SELECT * FROM src." + 名(t)); }
            finally { c.Execute("DETACH DATABASE src"); }
            return n;
        }
        class 索引行 { public string name { get; set; } public int seqno { get; set; } }
    }
}
