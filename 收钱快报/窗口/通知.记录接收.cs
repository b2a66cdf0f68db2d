using System;
using System.Collections.Generic;

namespace 收钱快报.窗口
{
    /// <summary>
    /// 开放接口窗口（编辑 收款通知配置）：这里是它记下 HTTP 接收端收到的通知的部分，界面在窗口的另一部分
    /// </summary>
    public partial class 通知
    {
        /// <summary>接收端收到的一条通知</summary>
        public class 接收记录
        {
            public DateTime 时间 { get; set; }
            public string 网址 { get; set; }
            public string 内容 { get; set; }
        }

        const int 保留条数 = 100;
        static readonly List<接收记录> 接收记录s = new List<接收记录>();

        /// <summary>每收到一条通知触发（在接收端的线程上），打开的窗口用它显示</summary>
        public static event Action<接收记录> 已接收;

        /// <summary>最近收到的通知（最多 100 条，旧的在前）</summary>
        public static List<接收记录> 最近接收
        {
            get { lock (接收记录s) return new List<接收记录>(接收记录s); }
        }

        /// <summary>
        /// 记下接收端收到的通知：放进最近接收、写进日志，再通知打开的窗口
        /// </summary>
        public static void 记录接收(string url, string 内容)
        {
            var 记录 = new 接收记录 { 时间 = DateTime.Now, 网址 = url, 内容 = 内容 };
            lock (接收记录s)
            {
                接收记录s.Add(记录);
                if (接收记录s.Count > 保留条数)
                    接收记录s.RemoveAt(0);
            }
            公共功能.添加日志("接收通知", url + " " + 内容);
            已接收?.Invoke(记录);
        }
    }
}
