using System;
using System.IO;
using System.Threading;

namespace 收钱快报
{
    /// <summary>
    /// 微信账号备份：监视一个文件（微信的 All Users\config\config.data，记着登录过的账号），
    /// 开始时和每次它改变后复制到 工作文件夹\微信账号备份\软件账号wxid\ 下（保留原来的相对路径）
    /// </summary>
    public class 监听文件类
    {
        FileSystemWatcher 监视器;
        string 监视目录;

        /// <summary>开始监视 目录 里的 文件名（可含通配符）；目录不存在（没有装微信）时只记日志</summary>
        public void 启动监听处理器(string 目录, string 文件名, bool 包含子目录)
        {
            Sopt();
            if (!Directory.Exists(目录))
            {
                公共功能.添加日志("微信账号备份", "没有目录:" + 目录);
                return;
            }
            监视目录 = 目录;
            foreach (var 文件 in Directory.GetFiles(目录, 文件名, 包含子目录 ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                备份(文件);
            var w = new FileSystemWatcher(目录, 文件名)
            {
                IncludeSubdirectories = 包含子目录,
                NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.Size
            };
            w.Changed += (s, e) => 备份(e.FullPath);
            w.Created += (s, e) => 备份(e.FullPath);
            w.Renamed += (s, e) => 备份(e.FullPath);
            w.EnableRaisingEvents = true;
            监视器 = w;
        }

        /// <summary>备份到的文件夹</summary>
        public static string 备份目录 => Path.Combine(数据库.默认.工作文件夹, "微信账号备份", 文本.is非空(微信.wxid) ? 微信.wxid : "默认");

        void 备份(string 文件)
        {
            string 相对路径 = 文件.Substring(监视目录.Length).TrimStart('\\', '/');
            string 目标 = Path.Combine(备份目录, 相对路径);
            // 微信正在写时文件被占用，稍等再试
            for (int 次 = 0; 次 < 3; 次++)
            {
                try
                {
                    if (!File.Exists(文件))
                        return;
                    Directory.CreateDirectory(Path.GetDirectoryName(目标));
                    File.Copy(文件, 目标, true);
                    return;
                }
                catch (IOException)
                {
                    Thread.Sleep(300);
                }
                catch (Exception ex)
                {
                    公共功能.记录异常(ex, "微信账号备份");
                    return;
                }
            }
            公共功能.添加日志("微信账号备份", "文件被占用,没有备份:" + 文件);
        }

        /// <summary>停止监视</summary>
        public void Sopt()
        {
            var w = 监视器;
            监视器 = null;
            w?.Dispose();
        }
    }
}
