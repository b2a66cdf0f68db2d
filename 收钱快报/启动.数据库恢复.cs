using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using SQLite;

namespace 收钱快报
{
    /// <summary>
    /// 启动：数据库启动故障的恢复操作（数据库恢复窗口调用），以及主窗口显示后的通知。
    /// 恢复操作都在出故障的收钱快报退出之后执行；会改动工作库的几项由调用者放进 数据库恢复交接.独占数据库操作，
    /// 这期间收钱快报不能启动。被替换或修复的原工作库连同配套文件都先移进工作库旁的 自动修复 目录，不直接删除。
    /// </summary>
    public partial class 启动
    {
        /// <summary>
        /// 工作库的配套文件：SQLite 的回滚日志和 WAL 文件，是工作库状态的一部分，要和工作库一起搬动
        /// </summary>
        static readonly string[] 配套后缀s = { "", "-journal", "-wal", "-shm" };
        /// <summary>
        /// 收钱快报数据库里的表（sqlite-net 以类名作表名）：收款记录类、收钱快报数据库.数据库信息
        /// </summary>
        const string 收款记录表 = "收款记录类", 版本表 = "数据库信息";

        /// <summary>
        /// 主窗口第一次显示：关掉启动加载窗口，报告启动器，并告诉等着的数据库恢复窗口收钱快报已经打开
        /// </summary>
        internal static void 业务窗口已显示()
        {
            启动加载窗口服务.关闭();
            启动器健康报告.报告窗口已显示();
            if (!string.IsNullOrEmpty(数据库.默认.路径))
                数据库恢复交接.通知业务窗口已显示(Path.GetFullPath(数据库.默认.路径));
        }

        /// <summary>
        /// 重新打开收钱快报：用给定的参数启动程序，工作目录为程序所在目录，不等它打开
        /// （打开后由 业务窗口已显示 通知恢复窗口）
        /// </summary>
        internal static void 启动首选程序入口(string 程序路径, string 参数)
        {
            if (string.IsNullOrWhiteSpace(程序路径)) throw new ArgumentNullException(nameof(程序路径));
            var 启动信息 = new ProcessStartInfo(程序路径, 参数 ?? "")
            {
                UseShellExecute = false,
                WorkingDirectory = Path.GetDirectoryName(Path.GetFullPath(程序路径))
            };
            using (Process.Start(启动信息)) { }
        }

        /// <summary>
        /// 校验一份备份并给出概况（大小、时间、收款记录笔数与最后一笔的时间、数据库版本）。
        /// 校验的是备份的临时副本，摘要是它内容的 SHA-256，恢复时用来确认用的还是这份内容。
        /// 不是数据库、本身损坏或不是收钱快报的数据库时抛出 InvalidDataException。
        /// </summary>
        internal static string 查看数据库备份(string 主库路径, string 来源, out string 摘要)
        {
            if (string.IsNullOrWhiteSpace(来源)) throw new ArgumentNullException(nameof(来源));
            来源 = Path.GetFullPath(来源);
            if (!string.IsNullOrEmpty(主库路径) && string.Equals(来源, Path.GetFullPath(主库路径), StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException("所选文件就是出故障的工作库，请选择一份备份。");
            var 文件 = new FileInfo(来源);
            var 副本 = Path.Combine(Path.GetTempPath(), "收钱快报备份校验_" + Guid.NewGuid().ToString("N") + ".sqlite");
            File.Copy(来源, 副本);
            try
            {
                var 副本摘要 = 计算摘要(副本);
                var 预览 = new StringBuilder();
                预览.AppendLine("备份大小：" + 文件.Length.ToString("N0") + " 字节，修改于 " + 文件.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss"));
                预览.Append(读取库概况(副本));
                摘要 = 副本摘要;
                return 预览.ToString().TrimEnd();
            }
            finally
            {
                删除文件(副本);
            }
        }

        /// <summary>
        /// 用看过的备份替换工作库：先把备份复制到工作库旁并核对摘要，再把原工作库及配套文件移进自动修复目录，
        /// 最后把副本放到工作库的位置
        /// </summary>
        internal static void 按选择恢复数据库(string 主库路径, string 来源, string 摘要)
        {
            主库路径 = 检查主库路径(主库路径);
            if (string.IsNullOrEmpty(摘要)) throw new ArgumentNullException(nameof(摘要));
            var 新库 = 主库路径 + ".恢复中";
            删除文件(新库);
            File.Copy(来源, 新库);
            try
            {
                if (!string.Equals(计算摘要(新库), 摘要, StringComparison.Ordinal))
                    throw new IOException("备份文件在确认之后被改动过，请重新选择备份。");
                保全工作库(主库路径);
                File.Move(新库, 主库路径);
            }
            catch
            {
                删除文件(新库);
                throw;
            }
        }

        /// <summary>
        /// 备份后修复：把工作库及配套文件复制到 目录 下新建的备份目录，再修复工作库
        /// （完整性检查，REINDEX；还不行就把读得出的表和行抢救到一个新库里替换它，原库移进自动修复目录）。
        /// 返回备份目录。
        /// </summary>
        internal static string 备份启动故障数据库(string 主库路径, string 目录)
        {
            主库路径 = 检查主库路径(主库路径);
            if (string.IsNullOrWhiteSpace(目录)) throw new ArgumentNullException(nameof(目录));
            var 文件s = 配套文件s(主库路径);
            if (!文件s.Any())
                throw new FileNotFoundException("没有找到工作库，无法备份。", 主库路径);
            var 备份目录 = 新建时间目录(目录, "收钱快报工作库备份_");
            foreach (var 文件 in 文件s)
                File.Copy(文件, Path.Combine(备份目录, Path.GetFileName(文件)));
            try
            {
                修复工作库(主库路径);
            }
            catch (Exception 异常)
            {
                throw new IOException("工作库已备份到\r\n" + 备份目录 + "\r\n但无法修复：" + 异常.Message +
                    "\r\n可以从已有备份恢复。", 异常);
            }
            return 备份目录;
        }

        /// <summary>
        /// 新建空库：工作库及配套文件移进工作库旁的自动修复目录，下次启动时 打开数据库 建立新的空库
        /// </summary>
        internal static void 新建启动数据库(string 主库路径)
        {
            保全工作库(检查主库路径(主库路径));
        }

        #region 数据库恢复的帮助函数
        static string 检查主库路径(string 主库路径)
        {
            if (string.IsNullOrWhiteSpace(主库路径)) throw new ArgumentException("当前工作库路径尚未确定。", nameof(主库路径));
            return Path.GetFullPath(主库路径);
        }

        static IEnumerable<string> 配套文件s(string 主库路径)
        {
            return 配套后缀s.Select(后缀 => 主库路径 + 后缀).Where(File.Exists).ToList();
        }

        /// <summary>
        /// 把工作库及配套文件移进 工作库目录\自动修复\时间 目录，返回那个目录；没有文件时返回 null
        /// </summary>
        static string 保全工作库(string 主库路径)
        {
            var 文件s = 配套文件s(主库路径);
            if (!文件s.Any()) return null;
            var 目录 = 新建时间目录(Path.Combine(Path.GetDirectoryName(主库路径), "自动修复"), "");
            foreach (var 文件 in 文件s)
                File.Move(文件, Path.Combine(目录, Path.GetFileName(文件)));
            return 目录;
        }

        static string 新建时间目录(string 上级目录, string 前缀)
        {
            var 名称 = 前缀 + DateTime.Now.ToString("yyyyMMdd_HHmmss");
            var 目录 = Path.Combine(上级目录, 名称);
            for (var 序号 = 2; Directory.Exists(目录); 序号++)
                目录 = Path.Combine(上级目录, 名称 + "_" + 序号);
            Directory.CreateDirectory(目录);
            return 目录;
        }

        static string 计算摘要(string 文件)
        {
            using (var 流 = File.OpenRead(文件))
            using (var 哈希 = SHA256.Create())
                return BitConverter.ToString(哈希.ComputeHash(流)).Replace("-", "");
        }

        static void 删除文件(string 文件)
        {
            foreach (var 后缀 in 配套后缀s)
            {
                try { File.Delete(文件 + 后缀); }
                catch (Exception) { }
            }
        }

        static string 表名(string 名称) => "\"" + 名称.Replace("\"", "\"\"") + "\"";

        static bool 有表(数据库.SQLiteHelper 库, string 名称)
        {
            return 库.cnn.ExecuteScalar<int>("select count(*) from sqlite_master where type='table' and name=?", 名称) > 0;
        }

        /// <summary>
        /// 只读打开，快速检查完整性，读出收款记录笔数、最后一笔的时间和数据库版本
        /// </summary>
        static string 读取库概况(string 文件)
        {
            var 库 = new 数据库.SQLiteHelper(文件, SQLiteOpenFlags.ReadOnly);
            try
            {
                string 检查;
                try
                {
                    检查 = 库.cnn.ExecuteScalar<string>("PRAGMA quick_check");
                }
                catch (SQLiteException 异常)
                {
                    throw new InvalidDataException("所选文件不是可用的数据库：" + 异常.Message, 异常);
                }
                if (检查 != "ok")
                    throw new InvalidDataException("所选备份本身已经损坏，不能用于恢复：" + 检查);
                var 有收款记录 = 有表(库, 收款记录表);
                var 有版本 = 有表(库, 版本表);
                if (!有收款记录 && !有版本)
                    throw new InvalidDataException("所选文件不是收钱快报的数据库。");
                var 概况 = new StringBuilder();
                if (有收款记录)
                {
                    var 笔数 = 库.cnn.ExecuteScalar<int>("select count(*) from " + 表名(收款记录表));
                    var 最后 = 库.cnn.ExecuteScalar<string>("select max(创建时间) from " + 表名(收款记录表));
                    概况.AppendLine("收款记录：" + 笔数 + " 笔" + (笔数 == 0 ? "" : "，最后一笔 " + 显示时间(最后)));
                }
                else
                    概况.AppendLine("收款记录：没有");
                if (有版本)
                    概况.AppendLine("数据库版本：" + 库.cnn.ExecuteScalar<int>("select max(版本) from " + 表名(版本表)));
                return 概况.ToString();
            }
            finally
            {
                库.Close();
            }
        }

        /// <summary>
        /// 时间列按文本存（yyyy-MM-dd HH:mm:ss）；老库里可能是 Ticks
        /// </summary>
        static string 显示时间(string 值)
        {
            return long.TryParse(值, out var 刻度) && 刻度 > DateTime.MinValue.Ticks && 刻度 <= DateTime.MaxValue.Ticks
                ? new DateTime(刻度).ToString("yyyy-MM-dd HH:mm:ss")
                : 值;
        }

        static string 完整性(数据库.SQLiteHelper 库)
        {
            return 库.cnn.ExecuteScalar<string>("PRAGMA integrity_check");
        }

        /// <summary>
        /// 读写打开（留下的回滚日志在这时回滚），完整性没问题就不动；索引坏了 REINDEX；再不行就重建
        /// </summary>
        static void 修复工作库(string 主库路径)
        {
            var 库 = new 数据库.SQLiteHelper(主库路径, SQLiteOpenFlags.ReadWrite);
            try
            {
                if (完整性(库) == "ok") return;
                库.Execute("REINDEX");
                if (完整性(库) == "ok") return;
            }
            catch (SQLiteException)
            {
                // 检查或 REINDEX 本身失败：交给重建，重建读不出结构时再报错
            }
            finally
            {
                库.Close();
            }
            重建工作库(主库路径);
        }

        class 结构行
        {
            public string type { get; set; }
            public string name { get; set; }
            public string sql { get; set; }
        }

        /// <summary>
        /// 按原库的结构建一个新库，逐表逐行复制读得出的行（读到坏页就停在那张表），
        /// 再建索引、触发器和视图；然后原库移进自动修复目录，新库放到工作库的位置
        /// </summary>
        static void 重建工作库(string 主库路径)
        {
            var 新库路径 = 主库路径 + ".修复中";
            删除文件(新库路径);
            var 原库 = new 数据库.SQLiteHelper(主库路径, SQLiteOpenFlags.ReadOnly);
            try
            {
                var 结构s = 原库.cnn.Query<结构行>("select type, name, sql from sqlite_master where sql is not null and name not like 'sqlite_%'");
                var 有自增 = 有表(原库, "sqlite_sequence");
                var 新库 = new 数据库.SQLiteHelper(新库路径, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create);
                try
                {
                    新库.cnn.RunInTransaction(() =>
                    {
                        foreach (var 表 in 结构s.Where(结构 => 结构.type == "table"))
                        {
                            新库.cnn.Execute(表.sql);
                            抢救行(原库, 新库, 表.name);
                        }
                        if (有自增 && 有表(新库, "sqlite_sequence"))
                        {
                            新库.cnn.Execute("delete from sqlite_sequence");
                            抢救行(原库, 新库, "sqlite_sequence");
                        }
                        foreach (var 结构 in 结构s.Where(结构 => 结构.type != "table"))
                        {
                            // 例如唯一索引遇到抢救出的重复行：少一个索引不影响启动
                            try { 新库.cnn.Execute(结构.sql); }
                            catch (SQLiteException) { }
                        }
                    });
                }
                finally
                {
                    新库.Close();
                }
            }
            catch
            {
                删除文件(新库路径);
                throw;
            }
            finally
            {
                原库.Close();
            }
            保全工作库(主库路径);
            File.Move(新库路径, 主库路径);
        }

        /// <summary>
        /// 把原库一张表里读得出的行照原值插进新库的同名表：先从头往后读，读到坏页就停，
        /// 再从尾往前读到坏页，两头的行都救回来；插不进的行跳过
        /// </summary>
        static void 抢救行(数据库.SQLiteHelper 原库, 数据库.SQLiteHelper 新库, string 表)
        {
            var 已读到 = long.MinValue;
            if (复制行(原库, 新库, 表, "select rowid, * from " + 表名(表), ref 已读到) != SQLite3.Result.Done)
                复制行(原库, 新库, 表, "select rowid, * from " + 表名(表) + " where rowid > " + 已读到 + " order by rowid desc", ref 已读到);
        }

        /// <summary>
        /// 逐行执行 查询（第一列是 rowid，其余是表的各列），插进新库；返回读停下时的结果（Done 为读完）
        /// </summary>
        static SQLite3.Result 复制行(数据库.SQLiteHelper 原库, 数据库.SQLiteHelper 新库, string 表, string 查询, ref long 已读到)
        {
            var 读 = SQLite3.Prepare2(原库.cnn.Handle, 查询);
            try
            {
                var 列数 = SQLite3.ColumnCount(读) - 1;
                var 写 = SQLite3.Prepare2(新库.cnn.Handle, "insert into " + 表名(表) + " values (" + string.Join(",", Enumerable.Repeat("?", 列数)) + ")");
                try
                {
                    SQLite3.Result 结果;
                    while ((结果 = SQLite3.Step(读)) == SQLite3.Result.Row)
                    {
                        已读到 = Math.Max(已读到, SQLite3.ColumnInt64(读, 0));
                        for (var i = 1; i <= 列数; i++)
                        {
                            switch (SQLite3.ColumnType(读, i))
                            {
                                case SQLite3.ColType.Integer: SQLite3.BindInt64(写, i, SQLite3.ColumnInt64(读, i)); break;
                                case SQLite3.ColType.Float: SQLite3.BindDouble(写, i, SQLite3.ColumnDouble(读, i)); break;
                                case SQLite3.ColType.Text: SQLite3.BindText(写, i, SQLite3.ColumnString(读, i), -1, new IntPtr(-1)); break;
                                case SQLite3.ColType.Blob:
                                    var 值 = SQLite3.ColumnByteArray(读, i);
                                    SQLite3.BindBlob(写, i, 值, 值.Length, new IntPtr(-1));
                                    break;
                                default: SQLite3.BindNull(写, i); break;
                            }
                        }
                        SQLite3.Step(写);
                        SQLite3.Reset(写);
                    }
                    return 结果;
                }
                finally
                {
                    SQLite3.Finalize(写);
                }
            }
            finally
            {
                SQLite3.Finalize(读);
            }
        }
        #endregion
    }
}
