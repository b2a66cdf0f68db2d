using System;
using System.Linq;
using System.Threading;
using 收钱快报;
using Xunit;

namespace 测试.主程序
{
    /// <summary>
    /// 第二次启动（启动.运行 的单实例事件 skbb1_Event）：另开一个 收钱快报.exe 进程，它找到本进程里已经在运行的程序，
    /// 把事情交给它然后退出
    /// </summary>
    [Collection("主程序")]
    public class 二次启动测试
    {
        readonly 程序实例 程序;
        public 二次启动测试(程序实例 f) { 程序 = f; }

        static void 运行第二个(string 参数)
        {
            using (var p = 程序实例.启动进程("收钱快报.exe", 参数))
                Assert.True(p.WaitForExit(60000), "第二次启动的程序没有退出（以为自己是第一个）");
        }

        [Fact]
        public void 第二次启动让第一个显示窗口后退出()
        {
            // 窗口藏在托盘里时再点启动图标：第一个程序把窗口显示出来。
            // 离程序启动（或上次激活）不到 1 秒的信号算连点两次，会问是否退出：先等过这 1 秒
            var 上次激活 = 启动.启动激活时间;
            var 已过 = DateTime.Now - 上次激活;
            if (已过 < TimeSpan.FromSeconds(2)) Thread.Sleep(TimeSpan.FromSeconds(2) - 已过);
            程序实例.界面(() => { 主窗口类.Def.Hide(); return 0; });
            try
            {
                运行第二个("");
                程序实例.等到(() => 启动.启动激活时间 != 上次激活, 30, "第一个程序没有收到第二次启动的信号");
                程序实例.等到(() => 程序实例.界面(() => 主窗口类.Def.Visible), 10, "第一个程序的窗口没有显示出来");
            }
            finally
            {
                程序实例.界面(() => { 主窗口类.Def.Show(); return 0; });
            }
        }

        [Fact]
        public void 带t参数的第二次启动把参数发给第一个的隐藏窗口()
        {
            // 第一个参数含 t：用 WM_COPYDATA 23003（后台创建）把参数交给第一个程序，它记进日志并启动微信消息监控
            var 参数 = "t" + Guid.NewGuid().ToString("N");
            运行第二个(参数);
            程序实例.等到(() => 数据库.SQLiteHelper.主.cnn.Query<公共功能.日志记录>(
                "select * from 日志记录 where 类别 = ? and 内容 = ?", "后台创建", 参数).Any(), 40, "第一个程序没有收到后台创建消息");
        }
    }
}
