// 替身：代替启动器 Playpay 的运行库 Playpay.ModuleRuntime 里的健康报告（厂商自己的外壳，不在本项目里）。
// 只有被启动器启动时才有会话：命令行参数 --playpay-report=<文件>，或环境变量 PLAYPAY_REPORT_FILE=<文件>。
// 会话记下交给它的每条报告（报告s），并逐行追加到那个文件：时间<TAB>种类<TAB>内容。
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Playpay.ModuleRuntime
{
    /// <summary>怎样认出启动器：参数前缀和环境变量名</summary>
    public sealed class 启动器健康报告配置
    {
        public string 参数前缀 { get; set; } = "--playpay-report=";
        public string 环境变量 { get; set; } = "PLAYPAY_REPORT_FILE";
    }

    /// <summary>一次由启动器启动的运行：把核心就绪、窗口已显示、异常、退出报告给启动器</summary>
    public sealed class 启动器健康报告会话 : IDisposable
    {
        readonly List<string> t报告s = new List<string>();
        bool 已结束;

        /// <summary>启动器给的报告文件</summary>
        public string 报告文件 { get; }

        /// <summary>收到的报告（种类<TAB>内容）</summary>
        public IReadOnlyList<string> 报告s
        {
            get { lock (t报告s) return t报告s.ToArray(); }
        }

        启动器健康报告会话(string 报告文件)
        {
            this.报告文件 = 报告文件;
        }

        /// <summary>参数或环境变量里有报告文件时创建会话，没有（不是启动器启动的）返回 null</summary>
        public static 启动器健康报告会话 尝试创建(string[] 参数, 启动器健康报告配置 配置)
        {
            string 文件 = null;
            if (参数 != null)
                foreach (var a in 参数)
                    if (a != null && a.StartsWith(配置.参数前缀, StringComparison.Ordinal))
                        文件 = a.Substring(配置.参数前缀.Length);
            if (string.IsNullOrEmpty(文件))
                文件 = Environment.GetEnvironmentVariable(配置.环境变量);
            if (string.IsNullOrEmpty(文件))
                return null;
            return new 启动器健康报告会话(Path.GetFullPath(文件));
        }

        public void 报告核心就绪() => 记录("核心就绪", "");
        public void 报告窗口已显示() => 记录("窗口已显示", "");
        public void 报告退出(int 退出码) => 记录("退出", 退出码.ToString());
        public void 报告异常(string 来源, Exception 异常) => 记录("异常", 来源 + ":" + 异常?.GetType().FullName + ":" + 异常?.Message);

        /// <summary>结束会话，之后的报告不再记录</summary>
        public void Dispose()
        {
            lock (t报告s)
                已结束 = true;
        }

        void 记录(string 种类, string 内容)
        {
            string 行 = 种类 + "\t" + (内容 ?? "").Replace('\r', ' ').Replace('\n', ' ');
            lock (t报告s)
            {
                if (已结束)
                    return;
                t报告s.Add(行);
                try
                {
                    File.AppendAllText(报告文件, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "\t" + 行 + "\n", new UTF8Encoding(false));
                }
                catch (Exception)
                {
                    // 启动器的报告文件写不了时只留在内存里，不影响程序运行
                }
            }
        }
    }
}
