using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 到账触发按键：收到款时（可要求金额与客显的应收金额相同）依次按下配置的按键，比如让收银软件结账。
    /// 这里是按键列表的存储、执行和日志；窗口界面在它的另一部分。
    /// </summary>
    public partial class 到账触发按键配置 : 收钱快报窗口类
    {
        /// <summary>要按的一个键，存在 到账触发按键 表里，按 编号 的顺序执行</summary>
        public class 到账触发按键 : 数据库.SQLiteHelper.存储类型
        {
            /// <summary>键码，可带 Control、Alt、Shift 修饰位（组合键）</summary>
            public Keys 按键 { get; set; }
            /// <summary>按这个键之前等待的毫秒数</summary>
            public int 延时毫秒 { get; set; }
        }

        static List<到账触发按键> t按键s;
        /// <summary>配置的按键（第一次用时从数据库读出）</summary>
        public static List<到账触发按键> 按键s
        {
            get
            {
                if (t按键s == null)
                    t按键s = 数据库.默认.恢复ListAll<到账触发按键>().OrderBy(a => a.编号).ToList();
                return t按键s;
            }
        }

        /// <summary>在最后添加一个键并保存</summary>
        public static 到账触发按键 添加按键(Keys 按键, int 延时毫秒)
        {
            var a = new 到账触发按键 { 按键 = 按键, 延时毫秒 = 延时毫秒 };
            数据库.默认.Add(a);
            lock (按键s) 按键s.Add(a);
            return a;
        }

        public static void 删除按键(到账触发按键 a)
        {
            数据库.默认.Delete(a);
            lock (按键s) 按键s.Remove(a);
        }

        /// <summary>依次按下配置的键（发给当前前台窗口）</summary>
        public static void 执行()
        {
            到账触发按键[] 要按的;
            lock (按键s) 要按的 = 按键s.ToArray();
            if (要按的.Length == 0)
            {
                log("没有配置到账触发的按键");
                return;
            }
            foreach (var a in 要按的)
            {
                if (a.延时毫秒 > 0)
                    Thread.Sleep(a.延时毫秒);
                Keys 修饰 = a.按键 & Keys.Modifiers;
                if (修饰 == Keys.None)
                    Win32API.模拟按键(a.按键);
                else
                    Win32API.模拟组合按键((修饰 & Keys.Control) != 0, (修饰 & Keys.Alt) != 0, (修饰 & Keys.Shift) != 0, a.按键 & Keys.KeyCode);
                log("按下" + a.按键);
            }
        }

        const int 日志行数 = 200;
        static readonly List<string> 日志行s = new List<string>();

        /// <summary>每记一行日志触发（在串口或收款的线程上），打开的窗口用它显示</summary>
        public static event Action<string> 新日志;

        /// <summary>最近的日志（最多 200 行，旧的在前）</summary>
        public static string[] 日志
        {
            get { lock (日志行s) return 日志行s.ToArray(); }
        }

        /// <summary>记一行日志：串口收到的数据、解析出的客显金额、执行的按键</summary>
        public static void log(string s)
        {
            string 行 = DateTime.Now.ToString("HH:mm:ss.fff ") + s;
            lock (日志行s)
            {
                日志行s.Add(行);
                if (日志行s.Count > 日志行数)
                    日志行s.RemoveAt(0);
            }
            新日志?.Invoke(行);
        }
    }
}
