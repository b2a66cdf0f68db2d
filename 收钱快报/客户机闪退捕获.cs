using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace 收钱快报
{
    /// <summary>
    /// 客户机闪退捕获：把启动、数据库故障交接、启动失败等生命周期事件逐行追加到工作文件夹里的日志，
    /// 软件闪退或没能启动时，技术人员从这份日志看到它最后走到了哪一步。
    /// 日志在数据库之外，数据库打不开时照样能记。
    /// </summary>
    internal static class 客户机闪退捕获
    {
        private const Int64 日志上限字节数 = 1024 * 1024;
        private static readonly Object 写入锁 = new Object();

        /// <summary>
        /// 日志文件：工作文件夹\日志\闪退捕获.log；工作文件夹都无法确定时为空字符串
        /// </summary>
        internal static String 日志路径
        {
            get
            {
                try
                {
                    return Path.Combine(数据库.默认.工作文件夹, "日志", "闪退捕获.log");
                }
                catch (Exception)
                {
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// 记一条生命周期事件：时间、进程号、阶段、事件，闪退的事件另加标记。
        /// 调用处多在 catch 里，所以这里写不了日志时只放弃这一条，不抛出。
        /// </summary>
        internal static void 记录生命周期事件(String 阶段, String 事件, Boolean 闪退)
        {
            try
            {
                var 文件 = 日志路径;
                if (文件.Length == 0)
                {
                    return;
                }
                var 行 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "\t" +
                    Process.GetCurrentProcess().Id + "\t" +
                    单行(阶段) + "\t" + 单行(事件) +
                    (闪退 ? "\t闪退" : String.Empty) + Environment.NewLine;
                lock (写入锁)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(文件));
                    // 超过上限时留一份旧日志，新的从头记
                    if (File.Exists(文件) && new FileInfo(文件).Length > 日志上限字节数)
                    {
                        var 旧日志 = Path.ChangeExtension(文件, ".旧.log");
                        File.Delete(旧日志);
                        File.Move(文件, 旧日志);
                    }
                    File.AppendAllText(文件, 行, new UTF8Encoding(false));
                }
            }
            catch (Exception)
            {
            }
        }

        private static String 单行(String 文本)
        {
            return (文本 ?? String.Empty).Replace('\r', ' ').Replace('\n', ' ').Replace('\t', ' ');
        }
    }
}
