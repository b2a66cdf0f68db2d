using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 提示提醒、异常与日志记录；提示/提醒/添加唯一空闲执行 由启动时接到主窗口
    /// </summary>
    public static class 公共功能
    {
        public delegate void 提醒函数(string 内容);
        public static 提醒函数 提示 = s => Console.WriteLine(s);
        public static 提醒函数 提醒 = s => Console.WriteLine(s);
        public static Action<Action> 添加唯一空闲执行 = a => a();
        /// <summary>
        /// 嵌在别的程序里运行：不显示托盘和任务栏，不语音提醒
        /// </summary>
        public static bool 静默模式;
        public static bool 授权模式;

        public static void 记录异常(Exception ex) => 记录异常(ex, "");
        public static void 记录异常(this Exception ex, string 说明)
        {
            var r = new 异常记录 { 时间 = DateTime.Now, 类型 = ex.GetType().Name, 信息 = (说明 + " " + ex.Message).Trim(), 堆栈 = ex.ToString() };
            保存(r, 未保存异常, ref 已建异常表);
        }
        public static void 添加日志(string 内容) => 添加日志("", 内容);
        /// <summary>
        /// 日志先放在内存，数据库打开后存进 日志记录 表；不写控制台（控制台输出本身会转到这里）
        /// </summary>
        public static void 添加日志(string 类别, string 内容) => 保存(new 日志记录 { 时间 = DateTime.Now, 类别 = 类别, 内容 = 内容 }, 未保存日志, ref 已建日志表);

        static readonly List<object> 未保存日志 = new List<object>(), 未保存异常 = new List<object>();
        static bool 已建日志表, 已建异常表;
        static void 保存<T>(T 记录, List<object> 未保存, ref bool 已建表)
        {
            object[] 待存;
            lock (未保存)
            {
                未保存.Add(记录);
                if (数据库.SQLiteHelper.main == null) return;
                待存 = 未保存.ToArray();
                未保存.Clear();
            }
            try
            {
                if (!已建表) { 数据库.默认.CreateTables<T>(); 已建表 = true; }
                foreach (var o in 待存) 数据库.默认.添加到保存组(o);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 界面线程和其它线程里没有处理的异常都记下来
        /// </summary>
        public static void 异常设置()
        {
            Application.ThreadException += (s, e) => 记录异常(e.Exception);
            AppDomain.CurrentDomain.UnhandledException += (s, e) => { if (e.ExceptionObject is Exception ex) 记录异常(ex); };
        }
        public class 日志记录 : 数据库.SQLiteHelper.存储类型
        {
            public DateTime 时间 { get; set; }
            public string 类别 { get; set; }
            public string 内容 { get; set; }
        }
        public class 异常记录 : 数据库.SQLiteHelper.存储类型
        {
            public DateTime 时间 { get; set; }
            public string 类型 { get; set; }
            public string 信息 { get; set; }
            public string 堆栈 { get; set; }
        }
        /// <summary>
        /// 列出最近的日志
        /// </summary>
        public class 日志窗口 : Form
        {
            public 日志窗口()
            {
                Text = "日志";
                Size = new System.Drawing.Size(800, 500);
                var 表格 = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
                Controls.Add(表格);
                List<日志记录> 日志;
                lock (未保存日志) 日志 = 未保存日志.Cast<日志记录>().Reverse().ToList();
                if (数据库.SQLiteHelper.main != null)
                    日志.AddRange(数据库.默认.ToList<日志记录>("select * from 日志记录 order by 编号 desc limit 1000"));
                表格.DataSource = 日志;
            }
        }
    }
}
