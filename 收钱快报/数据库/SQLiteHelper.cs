/*
 * Wraps sqlite-net connections, one per file path, shared through a static cache. The static main
 * and 次要 helpers are opened by 打开, and 主 opens them on first use through 默认.打开数据库. Write methods
 * take one static lock and set a flag, so the next 备份数据库 copies the file. Queries name the table
 * after the C# type; on missing-table or missing-column errors they create the table and can seed
 * it from a delegate. Single-field updates either run at once or are queued per table and key,
 * then flushed as one UPDATE per row.
 */
using SQLite;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace 数据库 {
    public class SQLiteHelper : System.IDisposable
    {
        /// <summary>
        /// Static, so this one lock serialises locked operations across every helper and every
        /// database file, not just one connection.
        /// </summary>
        private static readonly object objForLock = new object();
        /// <summary>
        /// Helpers built for the same path share one connection, so Close on any of them closes it
        /// for all the others.
        /// </summary>
        private static readonly Dictionary<string, SQLiteConnection> ConnDic = new Dictionary<string, SQLiteConnection>();
        /// <summary>
        /// Set by 打开; 打开数据库 combines file names with it, so 打开 must run first.
        /// </summary>
        private static string 数据库目录;

        #region 数据库备份还原
        /// <summary>
        /// 表示需要备份数据库
        /// </summary>
        public bool 需要备份数据库 = false;
        /// <summary>
        /// 立即备份数据库
        /// </summary>
        /// <returns></returns>
        public string 立即备份数据库()
        {
            // Forcing the flag makes 备份数据库 copy even when no write has happened since the last
            // backup.
            需要备份数据库 = true;
            return 备份数据库();
        }
        /// <summary>
        /// 备份数据库
        /// </summary>
        public string 备份数据库()
        {
            // This is a relative path, resolved against the current directory that 默认.设置工作文件夹
            // sets; the copy itself reads from this connection's own path inside Backup.
            var 源文件 = Path.Combine("数据库", "数据库.sqlite");
            if (File.Exists(源文件))
                if (需要备份数据库)
                {
                    var 主文件长度 = 获取文件大小(源文件);
                    var 备份文件 = Path.Combine("数据库", "数据库_备份.sqlite");
                    var sdelen = 获取文件大小(备份文件);//备份库不能更大
                    // A backup larger than the live file is moved aside under a timestamped name
                    // rather than overwritten. For example, with a 5 MB main file and an 8 MB
                    // backup, the old backup is renamed and the new copy goes to 数据库_备份.sqlite;
                    // with a 3 MB backup, the old one is kept and the copy goes to 数据库_备份2.sqlite.
                    if (sdelen > 主文件长度)
                    {
                        try
                        {
                            File.Move(备份文件, $@".\数据库\数据库{DateTime.Now:yy年M月d日H时m分s秒}.sqlite");
                        }
                        catch (Exception) { }
                    }

                    // This also catches a failed move above, since the ignored exception leaves
                    // the larger backup in place.
                    if (File.Exists(备份文件))
                    {//备份库不能更大，所以不能覆盖备份库
                        备份文件 = Path.Combine("数据库", "数据库_备份2.sqlite");
                        if (File.Exists(备份文件)) File.Delete(备份文件);
                    }

                    // Backup returns this connection's path, so the method returns the copied
                    // database path when it copied, and the relative source path otherwise.
                    源文件 = Backup(备份文件);
                    // Cleared only after the copy returns; if File.Copy throws, the flag stays set
                    // and the next call tries again.
                    需要备份数据库 = false;
                }
            return 源文件;
        }
        /// <summary>
        /// Returns 0 for a missing file, so a missing backup never counts as larger.
        /// </summary>
        public static long 获取文件大小(string sFullName)
        {
            long r = 0;
            if (File.Exists(sFullName))
                r = new System.IO.FileInfo(sFullName).Length;
            return r;
        }

        public void 通知备份数据库()
        {
            需要备份数据库 = true;
        }
        #endregion
        /// <summary>
        /// 主 opens lazily, but 删除数据main库文件 and 默认.删除数据库文件 read and write main directly, bypassing
        /// that opening.
        /// </summary>
        public static SQLiteHelper main;
        public static SQLiteHelper 次要;
        public static SQLiteHelper 重要;
        public static SQLiteHelper 主
        {
            get
            {
                // 默认.打开数据库 reaches SQLiteHelper.打开, which assigns main; if it still fails after
                // its retries, the exception propagates out of this getter.
                if (main == null) 默认.打开数据库();
                return main;
            }
            set => main = value;
        }
        public string 路径 { get => cnn.DatabasePath; }
        public string 备份()
        {
            // The name is the database file name plus a timestamp to the second; two calls within
            // the same second write the same file, because Backup overwrites.
            var p = string.Format(@".\数据库\{0}{1:yy年M月d日H时m分s秒}.sqlite", Path.GetFileNameWithoutExtension(路径), DateTime.Now);
            Backup(p);
            return p;
        }
        internal SQLiteConnection cnn = null;
        /// <summary>
        /// 时间按 SQLite 的 datetime() 的格式存，代码里的 datetime('…') 条件才比较得对
        /// </summary>
        const string 时间格式 = "yyyy-MM-dd HH:mm:ss";
        public SQLiteHelper(string dbPath, SQLiteOpenFlags F = SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create)
        {
            lock (ConnDic)
            {
                // When the path is already cached, its connection is reused and this call's flags
                // are ignored. Matching is by exact string, so the same file reached by a
                // differently spelled path gets a separate connection.
                if (!ConnDic.TryGetValue(dbPath, out cnn))
                {
                    cnn = new SQLiteConnection(new SQLiteConnectionString(dbPath, F, false, dateTimeStringFormat: 时间格式));
                    ConnDic.Add(dbPath, cnn);
                }
            }

        }
        #region 数据库连接流
        public void Close()
        {
            // Removing the path first lets a later constructor call open a fresh connection; this
            // instance keeps its closed cnn.
            ConnDic.Remove(cnn.DatabasePath);
            cnn.Close();
        }
        public int CreateTables<T>()
        {
            return (int)cnn.CreateTable<T>(CreateFlags.None);
        }
        public int CreateTables(Type type)
        {
            try
            {
                return (int)cnn.CreateTable(type, CreateFlags.None);
            }
            catch (SQLiteException e) when (e.Result == SQLite3.Result.Corrupt || e.Result == SQLite3.Result.NonDBFile)
            {
            }

            // A damaged database file deletes the whole file and recreates it empty; other failures
            // (such as a locked database or an unsupported column type) are thrown.
            重置数据库();
            return (int)cnn.CreateTable(type, CreateFlags.None);
        }
        //删除数据库文件并重新建立连接
        void 重置数据库()
        {
            Close();//先关闭连接，然后删除文件
            // The closed connection still reports its DatabasePath, so reading the path after
            // Close is fine; the new connection is re-registered in the cache under that path.
            var s = cnn.DatabasePath;
            File.Delete(s);
            cnn = new SQLiteConnection(new SQLiteConnectionString(s, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, false, dateTimeStringFormat: 时间格式));
            ConnDic.Add(s, cnn);
        }
        public int Delete(object obj)
        {            
            // Every write through this helper sets the backup flag before running, even if the
            // write then fails or affects no rows.
            通知备份数据库();
            int r;
            lock (objForLock)
            {                
                r = cnn.Delete(obj);
            }
            return r;
        }
        internal int DeleteRange<T>(IEnumerable<T> list)
        {
            通知备份数据库();
            lock (objForLock)
            {
                int c = 0;
                // One transaction makes all deletes commit or roll back together; c sums the rows
                // affected, so an item that isn't found adds 0.
                cnn.RunInTransaction(() =>
                {
                    foreach (T item in list)
                    {
                        c += cnn.Delete(item);
                    }
                });
                return c;
            }
        }
        /// <summary>
        /// 更高的性能
        /// </summary>
        /// <returns></returns>
        public int DeleteAll<T>()
        {            
            通知备份数据库();
            lock (objForLock)
            {
                return cnn.DeleteAll<T>();
            }
        }
        /// <summary>
        /// Drops the whole table mapped from T, not just its rows; DeleteAll&lt;T&gt; keeps the
        /// table.
        /// </summary>
        public int Delete<T>() => this.删除表<T>();
        public int 删除表(string n) => cnn.DropTable(n);
        public int 删除表(Type type) => cnn.DropTable(type);
        public int 删除表<T>()
        {
            通知备份数据库();
            lock (objForLock)
            {
                return cnn.DropTable<T>();
            }
        }
        public int Add(object data)
        {
            return Insert(data);
        }
        public int Insert(object data)
        {
            通知备份数据库();
            return cnn.Insert(data);
        }
        public int InsertAll(System.Collections.IEnumerable objects)
        {
            通知备份数据库();
            lock (objForLock)
            {
                return cnn.InsertAll(objects);
            }
        }
        internal int TryInsertAll(System.Collections.IEnumerable objects)
        {
            通知备份数据库();
            lock (objForLock)
            {
                return cnn.TryInsertAll(objects);
            }
        }
        public int Update(object obj)
        {
            通知备份数据库();
            lock (objForLock)
            {
                return cnn.Update(obj);
            }
        }
        /// <summary>
        /// A pending change for one row: its table, its key value, and the latest value for each
        /// field. Set queues it and Update() flushes it.
        /// </summary>
        class 记录
        {
            internal class 字段值
            {
                /// <summary>
                /// 没有引号
                /// </summary>
                internal string 字段;
                internal object val;
            }
            /// <summary>
            /// Static, so changes queued through any helper instance share one queue and are
            /// flushed together.
            /// </summary>
            static internal List<记录> list = new List<记录>(10);
            internal string 表名;
            internal object key;
            internal List<字段值> 字段值List = new List<字段值>(3);
            internal void Update()
            {
                // Builds "update T set a=?, b=? where K=?"; the placeholders bind in field order,
                // then key.
                var q = "update " + 表名 + " set ";
                var vals = new List<object>(字段值List.Count + 1);
                foreach (var o in 字段值List)
                {
                    // For a=1 then b=2, the text becomes "update T set a=? ,b=? " and vals holds
                    // 1, 2, before the key clause and key are appended.
                    q += (vals.Count == 0 ? "" : ",") + o.字段 + "=? ";
                    vals.Add(o.val);
                }
                // The key column is the mapped primary key of the table, and the key value is
                // bound last.
                q += string.Format("where {0}=?", 主.cnn.GetMapping(GetTypeByTableName(表名), CreateFlags.None).PK.Name);
                vals.Add(key);
                // Runs on the main helper whichever instance queued the change, so queued changes
                // always target the main database.
                主.Execute(q, vals.ToArray());
            }
        }
        /// <summary>
        /// 添加单个值的修改，多个字段可能会执行多次SQL
        /// </summary>
        /// <param name="表名"></param>
        /// <param name="字段"></param>
        /// <param name="key"></param>
        /// <param name="val"></param>
        internal void Set(string 表名, string 字段, object key, object val)
        {
            // key is an object compared with ==, which is reference equality, so changes merge
            // into one row only when the same key object is passed.
            var lt = 记录.list.Find(item => item.表名 == 表名 && item.key == key);
            if (lt == null)
            {
                lt = new 记录() { key = key, 表名 = 表名 };
                lt.字段值List.Add(new 记录.字段值() { val = val, 字段 = 字段 });
                记录.list.Add(lt);
            }
            else
            {
                // A repeated field keeps its place in the list and takes the newest value: Set
                // a=1, b=2, a=3 flushes as a=3, b=2.
                var f = lt.字段值List.Find(item => item.字段 == 字段);
                if (f == null)
                {
                    f = new 记录.字段值() { 字段 = 字段, };
                    lt.字段值List.Add(f);
                }
                f.val = val;
            }
        }
        /// <summary>
        /// 更新变化的记录，多个字段只执行一次SQL
        /// </summary>
        internal void Update()
        {
            var tb = 记录.list;
            // The queue is swapped before executing, so changes queued during the flush wait for
            // the next Update. If an UPDATE throws, the rest of the taken batch is not put back.
            记录.list = new List<记录>();
            foreach (var item in tb)
            {
                item.Update();
            }
        }
        /// <summary>
        /// 集群中，此方法一定在一个事务中。
        /// </summary>
        /// <param name="对象"></param>
        /// <param name="字段"></param>
        /// <param name="val"></param>
        internal int Update(object 对象, string 字段, object val)
        {
            var tp = 对象.GetType();
            var tm = cnn.GetMapping(tp, CreateFlags.None);
            // First throws when no mapped column has this name, before the object or the database
            // is touched.
            var col = tm.Columns.First(item => item.Name == 字段);
            // The object gets the new value before the SQL runs, so it keeps that value even if
            // the UPDATE fails.
            col.SetValue(对象, val);
            // The table name is the CLR type name and the key comes from the mapped primary key;
            // this path does not set the backup flag.
            return Update(tp.Name, 字段, tm.PK.Name, tm.PK.GetValue(对象), val);
        }
        internal int Update(object 对象, string 字段)
        {
            var tp = 对象.GetType();
            var tm = cnn.GetMapping(tp, CreateFlags.None);
            var col = tm.Columns.First(item => item.Name == 字段);
            var val = col.GetValue(对象);
            return Update(tp.Name, 字段, tm.PK.Name, tm.PK.GetValue(对象), val);
        }
        internal int Update(string 表名, string 要改的字段名, string key字段, object key, object val)
        {
            // Table and column names are concatenated into the SQL text, while the value and the
            // key are bound as parameters, in that order.
            string cmd = "update " + 表名 + " set " + 要改的字段名 + "=? where " + key字段 + "=?";
            return Execute(cmd, val, key);
        }
        internal int UpdateAll(System.Collections.IEnumerable objects)
        {
            通知备份数据库();
            lock (objForLock)
            {
                return cnn.UpdateAll(objects);
            }
        }
        internal int 保存(存储类型 o)
        {
            // 编号 0 marks an object that was never inserted, since the auto-increment key is only
            // assigned on insert.
            if (o.编号 == 0) return Add(o);
            else return Update(o);
        }

        public int Execute(string sql, params object[] args)
        {
            // Execute does not set the backup flag, so raw SQL writes made through it don't
            // trigger 备份数据库.
            lock (objForLock)
            {
                return cnn.Execute(sql, args);
            }
        }

        public string Backup(string destFileName)
        {
            lock (objForLock)
            {
                // Copying under the lock keeps locked writes from running mid-copy; overwrite is
                // on, so an existing target is replaced.
                File.Copy(cnn.DatabasePath, destFileName, true);
            }
            return cnn.DatabasePath;
        }

        #endregion

        #region 数据库管理
        public static void 打开(string 数据库目录, string v)
        {
            SQLiteHelper.数据库目录 = 数据库目录;
            main = new SQLiteHelper(v, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create);
            // The secondary database always lives in 数据库目录 under a fixed file name.
            SQLiteHelper.次要 = new SQLiteHelper(Path.Combine(数据库目录, "次要数据库.sqlite"), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create);
        }
        /// <summary>
        /// 打开数据库
        /// </summary>
        /// <param name="name"></param>
        /// <param name="mm"></param>
        public static SQLiteHelper 打开数据库(string name, string mm)
        {
            SQLiteHelper a;
            var dbPath = Path.Combine(数据库目录, name + ".sqlite");
            try
            {
                // Opening without Create makes a missing file fail with CannotOpen, the only error
                // retried with Create; every other error propagates.
                a = new SQLiteHelper(dbPath, SQLiteOpenFlags.ReadWrite);
            }
            catch (SQLiteException ex)
            {
                if (ex.Result == SQLite.SQLite3.Result.CannotOpen)
                {
                    a = new SQLiteHelper(dbPath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create);
                }
                else throw;
            }
            return a;
        }

        public int 导入(string name, IList<string> 表名s)
        {
            lock (objForLock)
            {
                int r = 0;                
                r = cnn.importData(name, 表名s);
                return r;
            }
        }
        #region 数据格式与SQL语句


        public int 保存数据(object selectedObject)
        {
            // Updates by primary key first; 0 rows affected means no stored row has that key, so
            // the object is inserted instead.
            int cnt = Update(selectedObject);
            if (cnt == 0) cnt = Add(selectedObject);
            return cnt;

        }
        #endregion
        #endregion
        public void 删除数据main库文件()
        {
            删除数据库文件();
            // Clearing main makes the next 主 access reopen through 默认.打开数据库, which creates a new
            // file; main is cleared even when this instance is a different helper.
            main = null;
        }
        void 删除数据库文件()
        {
            // Closing first releases the file before deletion; cnn stays assigned, so its
            // DatabasePath still names the file.
            Close();//先关闭连接，然后删除文件
            File.Delete(cnn.DatabasePath);
        }

        public List<T> ToListAll<T>() where T : new() {
            var tp = typeof(T);
            // Assumes the table is named after the type's simple name.
            string sql = "select * from " + tp.Name;
            return cnn.Query<T>(sql);
        }
        public List<T> 恢复ListAll<T>(Func<IEnumerable<object>> 缺省初始化 = null) where T : new()
        {
            List<T> r;
            try
            {
                r = ToListAll<T>();
                // An empty table falls through to seeding just like a missing one, so seed rows
                // are inserted whenever the table has no rows.
                if (r.Count != 0) return r;
            }
            catch (Exception ex)
            {
                // A malformed file is deleted and the error rethrown, so the caller sees the
                // failure and the next 主 access starts with a new file.
                if (ex.Message.Contains("malformed"))
                {//删数据库
                    删除数据main库文件();
                    throw;
                }

                // Any error other than a missing table or column drops the table, discarding its
                // rows, before it is recreated.
                if (!ex.Message.Contains("no such") && !ex.Message.Contains("no column")) 删除表<T>();//不必存储          

                CreateTables<T>();
                r = new List<T>();
            }
            if (缺省初始化 != null)
            {
                var objs = 缺省初始化().ToList();
                // Each seed object must be a T, or the cast throws before anything is inserted.
                foreach (T item in objs) r.Add(item);
                InsertAll(objs);
            }
            return r;
        }
        /**删除临时数据的空间
        Sqlite的删除小成它的临时数据的空间；但这些磁盘空间不回归操作系统。 为了回收这些空间，清理数据库文件，直接发送SQL命令VACUUM。
        **/
        public void 清理()
        {
            // VACUUM rewrites the file so freed pages go back to the disk; any failure is ignored.
            try { Execute("VACUUM"); }
            catch (Exception) { }
        }
        /// <summary>
        /// 结果集是指定类型的列
        /// </summary>
        public List<T> ToListSql<T>(string sql) where T : new() {
            return cnn.Query<T>(sql);
        }
        /// <summary>
        /// 结果集是指定类型的列
        /// </summary>
        public List<object> ToListSql(Type tp, string sql)
        {
            var tm = cnn.GetMapping(tp, CreateFlags.None);
            return cnn.Query(tm, sql);
        }
        public bool ValidateSQL(string sql)
        {
            return cnn.ValidateSQL(sql);
        }
        public List<T> ToList<T>(string sql) where T : new() {
            try
            {
                return cnn.Query<T>(sql);
            }
            catch (Exception ex)
            {
                // A missing table or column creates the table for T and retries once; a second
                // failure propagates.
                if (ex.Message.Contains("no such") || ex.Message.Contains("no column"))
                {
                    CreateTables(typeof(T));
                    return cnn.Query<T>(sql);
                }
                else throw;
            }
        }
        public T Find<T>(string sql) where T : class, new() {
            try
            {
                var tm = cnn.Query<T>(sql);
                if (tm.Count == 0) return null;
                return tm[0];
            }
            catch (Exception ex)
            {
                // A missing table or column is reported as not found, and nothing is created.
                if (ex.Message.Contains("no such") || ex.Message.Contains("no column"))
                {
                    return null;
                }
                else throw;
            }
        }
        /// <summary>
        /// 通过SQL查询，如果不成功，则创建新的
        /// </summary>
        /// <param name="tp"></param>
        /// <param name="sqlText"></param>
        /// <returns></returns>
        public System.Collections.Generic.IList<object> Query(Type tp, string sqlText, Func<List<object>> 缺省初始化=null) {
            var tm = cnn.GetMapping(tp, CreateFlags.None);
            try
            {
                var r = cnn.Query(tm, sqlText);
                return r;
            }
            catch (Exception ex)
            {
                // Only missing-table and missing-column errors fall through to creating the table;
                // every other error is rethrown.
                if (!ex.Message.Contains("no such ") && !ex.Message.Contains("no column")) throw;
            }
            CreateTables(tp);

            if (缺省初始化 == null) return new List<object>();
            var objs = 缺省初始化();
            InsertAll(objs);
            // Returns the seed objects as given, without rerunning sqlText, so any filter in the
            // query is not applied to them.
            return objs;
        }
        /// <summary>
        /// The value is converted to text with each single quote doubled, so a'b becomes 'a''b';
        /// the property name is inserted as is.
        /// </summary>
        public T 查找<T>(string 属性名称, object 条件值) where T : class, new() => 查找<T>(string.Format("{0} ='{1}'", 属性名称, Convert.ToString(条件值).Replace("'", "''")));

        public T 查找<T>(string 条件) where T : class, new() {
            var tp = typeof(T);
            // limit 0,1 yields at most the first row, which Find turns into the object or null.
            return Find<T>("select * from " + tp.Name + " where " + 条件 + " limit 0,1");
        }
        public object 查找(Type tp, string 条件) {
            // Returns Query's whole list, holding at most one row, not the row itself.
            return Query(tp, "select * from " + tp.Name + " where " + 条件 + " limit 0,1");
        }

        /// <summary>
        /// 查找如果找到指定字段则返回一个值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="表名称"></param>
        /// <param name="条件字段"></param>
        /// <param name="条件值"></param>
        /// <param name="返回字段"></param>
        /// <returns></returns>
        public T 查找值<T>(string 表名称, string 条件字段, object 条件值, string 返回字段)
        {
            // Uses the same quoting as 查找; ExecuteScalar<T> reads the first column of the first
            // row.
            return cnn.CreateCommand(string.Format("select {0} from {1} where {2} ='{3}' limit 0,1",返回字段, 表名称, 条件字段, Convert.ToString(条件值).Replace("'", "''"))).ExecuteScalar<T>();
        }

        public T sqlTo<T>(Type tp, string sql, Func<List<object>> 缺省初始化 = null)
        {
            var tm = cnn.GetMapping(tp, CreateFlags.None);
            try
            {
               var r=cnn.CreateCommand(sql).ExecuteScalar<T>();
                return r;
            }
            catch (Exception ex)
            {
                // A malformed file is deleted and the error rethrown, as in 恢复ListAll.
                if (ex.Message.Contains("malformed"))
                {//删数据库
                    删除数据main库文件();
                    throw;
                }

                if (!ex.Message.Contains("no such") && !ex.Message.Contains("no column")) throw;
            }
            CreateTables(tp);

            // Without a seed delegate, the new table is left empty and default(T) is returned
            // without rerunning sql; with a delegate, sql runs again after seeding.
            if (缺省初始化 == null) return default(T);
            InsertAll(缺省初始化());
            return cnn.CreateCommand(sql).ExecuteScalar<T>();
        }
        /// <summary>
        /// 查找如果结果是一个值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql"></param>
        /// <returns></returns>
        public T To<T>(string sql)
        {
            // No table-creation fallback here, so every error propagates.
            return cnn.CreateCommand(sql).ExecuteScalar<T>();
        }

        #region 同步数据函数
        /// <summary>
        /// 根据数据表名查找整张表
        /// </summary>
        /// <param name="tableName">数据表名</param>
        /// <returns>全表记录</returns>
        public System.Collections.Generic.IList<object> ToListByTableName(string tableName)
        {
            // Returns null when no type has that name, so callers must check before using the
            // list.
            Type ss = GetTypeByTableName(tableName);
            if (ss == null)
                return null;
            var result = this.cnn.GetMapping(ss, CreateFlags.None);
            return cnn.Query(result, "select * from " + tableName);
        }

        /// <summary>
        /// 根据表名创建C#类对象
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static Type GetTypeByTableName(string tableName)
        {
            // Scans every type in the assembly holding this class, nested types included; the
            // first type whose simple name matches wins, and namespaces are ignored.
            Assembly assembly = Assembly.GetExecutingAssembly();
            Type[] types = assembly.GetTypes();
            foreach (Type tp in types)
            {
                if (tp.Name == tableName) return tp;
            }
            return null;
        }

        /// <summary>
        /// 统计表中记录数
        /// </summary>
        /// <param name="tableName"></param>
        public int GetCountOfTable(string tableName)
        {
            // The table name is concatenated without quoting.
            return cnn.CreateCommand("select count(*) from " + tableName).ExecuteScalar<int>();
        }

        #endregion  
        public string SqliteDateTimeStr(DateTime dt)
        {
            // T is literal text here, so the result has a T between date and time, while 时间格式
            // stores a space.
            return dt.ToString("yyyy-MM-ddTHH:mm:ss");
        }
        public string SqliteDateTimeStr_EndDayTime(DateTime dt)
        {
            // Keeps the date and fixes the time at 23:59:59; the begin variant below fixes it at
            // 00:00:00.
            return dt.ToString("yyyy-MM-ddT23:59:59");
        }
        public string SqliteDateTimeStr_BeginDayTime(DateTime dt)
        {
            return dt.ToString("yyyy-MM-ddT00:00:00");
        }
        /// <summary>
        /// Releases nothing: the connection stays open in the shared cache until Close.
        /// </summary>
        public void Dispose()
        {

        }
        #region 格式定义
        /// <summary>
        /// Base for records with an auto-increment key; 编号 stays 0 until the row is inserted, which
        /// is how 保存 chooses between insert and update.
        /// </summary>
        public class 存储类型
        {
            [AutoIncrement, PrimaryKey]
            public int 编号 { get; set; }
        }
        #endregion
    }
}
