/*
 * Static entry point for the database. Its static constructor points native DLL lookup at bin\x64
 * or bin\x86 under the work folder; the work folder comes from a registry value or a default under
 * ApplicationData and becomes the current directory. 打开数据库 opens the main and secondary databases
 * there, with retries, and most other members forward to SQLiteHelper.主, which opens on first use.
 * 添加到保存组 queues objects that a background thread inserts or updates after a ten-second wait.
 */
using SQLite;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace 数据库 {
    /// <summary>
    /// 复合应用默认功能：工作文件夹，数据库操作
    /// </summary>
    public static class 默认 {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetDllDirectory(string lpPathName);

        /// <summary>
        /// 静态构造函数，在第一次访问类之前只自动调用这个代码块一次
        /// </summary>
        static 默认() {
            init();
        }
        static void init() {
            // Pointer size picks the folder: 8 bytes gives x64 and 4 gives x86; any other size
            // leaves Dll目录 null, and Path.Combine then throws.
            if (IntPtr.Size == 8) Dll目录 = "x64";
            else if (IntPtr.Size == 4) Dll目录 = "x86";
            // Reading 工作文件夹 here already sets the process current directory as a side effect.
            Dll目录 = Path.Combine(工作文件夹, "bin", Dll目录);
            // Native libraries loaded later by name are also searched for in this folder.
            SetDllDirectory(Dll目录);
        }
        public static string Dll目录;
        private static string 工作目录缓存;
        public delegate void 提醒函数(string v);
        public static 提醒函数 提醒;
        /// <summary>
        /// 打开数据库 calls 提示 without a null check, so it must be assigned before an opening attempt
        /// can fail.
        /// </summary>
        public static 提醒函数 提示;
        public static string 路径;
        /// <summary>
        /// 工作文件夹。
        /// </summary>
        public static string 默认工作目录 { get => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "收款语音播报"); }

        public static string 工作文件夹 {
            get {
                // Directory.Exists is false for a null cache, so the first read always resolves
                // the folder, and a folder deleted later is resolved again.
                if (!Directory.Exists(工作目录缓存)) {
                    try {
                        // Assigning through the setter creates the folder and makes it current. An
                        // empty value makes 设置工作文件夹 do nothing, so the check below fails and the
                        // default is used; exceptions from reading or creating also fall back to
                        // the default.
                        工作文件夹 = 基础功能.读注册项值("RALVANEX", "工作文件夹");
                        if (Directory.Exists(工作目录缓存)) return 工作目录缓存;
                    }
                    catch (Exception) {
                    }
                    // The default is also assigned through the setter, so it is created and made
                    // current too.
                    工作文件夹 = 默认工作目录;
                }
                return 工作目录缓存;
            }

            set {
                工作目录缓存 = value;
                设置工作文件夹(value);
            }
        }

        public static void 设置工作文件夹(string 文件夹路径) {
            if (string.IsNullOrEmpty(文件夹路径)) return;
            // The folder is created unless a file already has that path, in which case
            // SetCurrentDirectory throws.
            if (!File.Exists(文件夹路径))
                Directory.CreateDirectory(文件夹路径);
            // Relative paths elsewhere, such as the 数据库 folder used by 备份数据库, resolve against this
            // directory.
            Directory.SetCurrentDirectory(文件夹路径);
        }
        #region 数据库管理
        public static void 打开数据库() {
            var dir = Path.Combine(工作文件夹, "数据库");
            Directory.CreateDirectory(dir);
            int tryCount = 0;
            // At most five attempts: failures wait 0, 2, 4 and 6 seconds in turn, and a failure on
            // the fifth attempt is rethrown.
            while (tryCount < 5) {
                try {
                    // 路径 is set before opening, so it holds the path even when the open fails.
                    路径 = Path.Combine(dir, "数据库.sqlite");
                    SQLiteHelper.打开(dir, 路径);
                    return;
                }
                catch (Exception ex) {
                    if (tryCount >= 4) throw;
                    提示(ex.Message);
                }
                Thread.Sleep(2000 * tryCount);
                tryCount++;
            }
        }
        public static SQLiteHelper 次要 { get => SQLiteHelper.次要; }
        public static string 备份() {
            return SQLiteHelper.主.备份();
        }

        /// <summary>
        /// Objects waiting to be inserted; this list, the update list and the thread reference are
        /// all guarded by 保存锁.
        /// </summary>
        static List<object> 需要添加List = new List<object>(5);
        static List<object> 需要保存List = new List<object>(5);
        private static readonly object 保存锁 = new object();
        static Thread 保存工作进行时Thread;
        /// <summary>
        /// 需要Insert的数据，会自动按指定秒数后添加到数据库，不会重复保存
        /// </summary>
        /// <param name="data">需要保存的实体对象，主键自增字段不能有值</param>
        /// <param name="创建">true=新增，false=更新</param>
        public static void 添加到保存组(object data, bool 创建 = true) {
            lock (保存锁) {
                List<object> objs;
                if (创建) objs = 需要添加List;
                else objs = 需要保存List;

                if (!objs.Contains(data)) {
                    objs.Add(data);
                    // At most one saver thread runs: one is started only when a new object was
                    // added and no thread is recorded.
                    if (保存工作进行时Thread == null) {
                        保存工作进行时Thread = new Thread(保存工作进行时);
                        保存工作进行时Thread.Start();
                    }
                }
            }
        }
        public static void 保存工作进行时() {
            while (true) {
                lock (保存锁) {
                    if (需要添加List.Count == 0 && 需要保存List.Count == 0) {
                        // The reference is cleared under the same lock that 添加到保存组 takes, so an
                        // object queued after this check starts a new thread instead of being
                        // missed.
                        保存工作进行时Thread = null;
                        return;
                    }
                }
                // Each round waits ten seconds first, so objects added during the wait are written
                // in the same batch.
                Thread.Sleep(1000 * 10);
                if (需要添加List.Count > 0) {
                    List<object> lt;
                    lock (保存锁) {
                        // The list is swapped under the lock and written outside it, so callers
                        // can keep queuing while the database writes run.
                        lt = 需要添加List;
                        需要添加List = new List<object>(5);
                    }
                    foreach (var item in lt) {
                        // Each item is a separate insert rather than one InsertAll.
                        Insert(item);
                    }
                }

                if (需要保存List.Count > 0) {
                    List<object> lt;
                    lock (保存锁) {
                        lt = 需要保存List;
                        需要保存List = new List<object>(5);
                    }
                    foreach (var item in lt) {
                        Update(item);
                    }
                }
            }
        }
        public static int Insert(object data) {
            return SQLiteHelper.主.Insert(data);
        }
        public static int InsertAll(System.Collections.IEnumerable objects) {
            return SQLiteHelper.主.InsertAll(objects);
        }
        public static int Add(object data) {
            return Insert(data);
        }
        public static int TryInsertAll(System.Collections.IEnumerable objects) {
            return SQLiteHelper.主.TryInsertAll(objects);
        }
        public static int Set(object 对象, string 字段, object val) {
            return SQLiteHelper.主.Update(对象, 字段, val);
        }
        public static int Update(string 表名, string key字段名, object key字段值, string 要改的字段名, object val) {
            return SQLiteHelper.主.Update(表名, 要改的字段名, key字段名, key字段值, val);
        }
        /// <summary>
        /// 改对象所有属性
        /// </summary>
        public static int Update(object data) {
            return SQLiteHelper.主.Update(data);
        }
        public static int UpdateAll(System.Collections.IEnumerable objects) {
            return SQLiteHelper.主.UpdateAll(objects);
        }

        public static int 保存(SQLiteHelper.存储类型 o) {
            // Same rule as SQLiteHelper.保存: a key of 0 means the object has not been inserted yet.
            if (o.编号 == 0) return Add(o);
            else return Update(o);
        }
        public static int 保存数据(object selectedObject) {
            // Updates by key first, then inserts when no row changed.
            int cnt = Update(selectedObject);
            if (cnt == 0) cnt = Add(selectedObject);
            return cnt;
        }

        public static int DeleteRange<T>(IEnumerable<T> objects) {
            return SQLiteHelper.主.DeleteRange<T>(objects);

        }
        public static int Delete(object obj) {
            return SQLiteHelper.主.Delete(obj);
        }
        public static int DeleteAll<T>() {
            return SQLiteHelper.主.DeleteAll<T>();
        }
        public static int 删除表(string n) {
            return SQLiteHelper.主.删除表(n);
        }
        public static int 删除表<T>() {
            return SQLiteHelper.主.删除表<T>();

        }

        public static void Close() {
            SQLiteHelper.主.Close();
        }
        public static string Backup(string destFileName) {
            return SQLiteHelper.主.Backup(destFileName);
        }
        public static void 删除数据库文件() {
            // Uses main directly rather than 主, so it does not open a database just to delete it.
            SQLiteHelper.main.删除数据main库文件();
        }
        public static List<T> ToListAll<T>() where T : new() {
            return SQLiteHelper.主.ToListAll<T>();
        }

        public static List<T> 恢复ListAll<T>(Func<IEnumerable<object>> 缺省初始化 = null) where T : new() {
            return SQLiteHelper.主.恢复ListAll<T>(缺省初始化);
        }

        public static T To<T>(string v) { return SQLiteHelper.主.To<T>(v); }
        public static int CreateTables<T>() {
            return SQLiteHelper.主.CreateTables<T>();
        }
        public static int Execute(string sql) {
            return SQLiteHelper.主.Execute(sql);
        }
        /// <summary>
        /// 结果集是指定类型的列
        /// </summary>
        public static List<T> ToListSql<T>(string sql) where T : new() {
            return SQLiteHelper.主.ToListSql<T>(sql);
        }
        /// <summary>
        /// 结果集是指定类型的列
        /// </summary>
        public static System.Collections.Generic.List<object> ToListSql(Type tp, string sql) {
            return SQLiteHelper.主.ToListSql(tp, sql);
        }
        public static bool ValidateSQL(string sql) {
            return SQLiteHelper.主.ValidateSQL(sql);
        }
        public static List<T> ToList<T>(string sql) where T : new() {
            return SQLiteHelper.主.ToList<T>(sql);
        }
        public static T Find<T>(string sql) where T : class, new() {
            return SQLiteHelper.主.Find<T>(sql);
        }

        public static System.Collections.Generic.IList<object> Query(Type tp, string sqlText, Func<List<object>> 缺省初始化 = null) {
            return SQLiteHelper.主.Query(tp, sqlText, 缺省初始化);
        }
        /// <summary>
        /// A null value is treated as empty text, and quotes are doubled as in SQLiteHelper.查找.
        /// </summary>
        public static T 查找<T>(string 属性名称, string 条件值) where T : class, new() => 查找<T>(属性名称 + " ='" + (条件值 ?? "").Replace("'", "''") + "'");

        public static T 查找<T>(string 条件) where T : class, new() {
            var tp = typeof(T);
            return Find<T>("select * from " + tp.Name + " where " + 条件 + " limit 0,1");
        }
        public static object 查找(Type tp, string 条件) {
            // Returns Query's list, not a single row.
            return Query(tp, "select * from " + tp.Name + " where " + 条件 + " limit 0,1");
        }

        public static T sqlTo<T>(Type tp, string sql, Func<List<object>> 缺省初始化 = null) {
            return SQLiteHelper.主.sqlTo<T>(tp, sql, 缺省初始化);
        }
        public static void 删除表(Type 类型) {
            SQLiteHelper.主.删除表(类型);
        }
        public static void 清理() {
            // Any error from VACUUM is ignored.
            try { Execute("VACUUM"); }
            catch (Exception) {
            }
        }
        public static void 备份数据库(object obj) {
            // Copies only when a write through the main helper has set the backup flag since the
            // last backup.
            SQLiteHelper.主.备份数据库();
        }
        public static string 立即备份数据库() {
            // Copies even when nothing has changed.
            return SQLiteHelper.主.立即备份数据库();
        }
        #endregion
    }

}
