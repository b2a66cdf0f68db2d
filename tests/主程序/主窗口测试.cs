using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using 收钱快报;
using Xunit;

namespace 测试.主程序
{
    /// <summary>
    /// 主窗口：数字键打开收款界面、表格右键菜单、设置页的勾选框、空闲队列
    /// </summary>
    [Collection("主程序")]
    public class 主窗口测试
    {
        readonly 程序实例 程序;
        public 主窗口测试(程序实例 f) { 程序 = f; }

        static 主窗口类 主窗口 => 主窗口类.Def;

        /// <summary>
        /// 调用控件受保护的事件方法（OnKeyPress、OnCellMouseUp……），走窗体自己的重写
        /// </summary>
        static void 调用(Control 控件, string 方法, object 参数)
        {
            var m = typeof(Control).GetMethod(方法, BindingFlags.Instance | BindingFlags.NonPublic)
                ?? typeof(DataGridView).GetMethod(方法, BindingFlags.Instance | BindingFlags.NonPublic);
            m.Invoke(控件, new[] { 参数 });
        }

        static Form 等到窗口(string 标题)
        {
            Form f = null;
            程序实例.等到(() => (f = 程序实例.界面(() => Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Text == 标题 && x.Visible && !x.IsDisposed))) != null,
                30, "没有打开窗口 " + 标题);
            return f;
        }

        static IEnumerable<Control> 所有子控件(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(所有子控件(x)));

        /// <summary>
        /// 表格里现在列出的收款记录
        /// </summary>
        static List<收款记录类> 表格里的收款记录() => 程序实例.界面(() =>
        {
            var 表格 = 主窗口.主数据表格;
            var 结果 = new List<收款记录类>();
            for (int i = 0; i < 表格.RowCount; i++)
                if (表格.数据[i] is 收款记录类 r) 结果.Add(r);
            return 结果;
        });

        [Fact]
        public void 数字键打开收款界面_现金收款进入主表格()
        {
            // 主窗口上按数字键 7（KeyPreview：窗体先收到按键），收款界面以模态窗口打开
            var 按键 = 主窗口.BeginInvoke(new Action(() => 调用(主窗口, "OnKeyPress", new KeyPressEventArgs('7'))));
            Form 窗口 = null;
            try
            {
                窗口 = 等到窗口("收款");
                var 金额 = 程序实例.界面(() =>
                {
                    var 界面 = 窗口.Controls.OfType<收款界面>().Single();
                    var 键 = 所有子控件(界面).OfType<Button>().ToList();
                    // 在收款界面的数字键盘上再按 3，再按确认（Enter）
                    键.First(b => b.Text == "3").PerformClick();
                    键.First(b => b.Name == "确认").PerformClick();
                    var 收款金额 = 界面.收款金额;
                    键.First(b => b.Text.StartsWith("现金收款")).PerformClick();
                    return 收款金额;
                });
                Assert.Equal(73, 金额);
                // 收款后收款界面关闭，模态结束
                Assert.True(按键.AsyncWaitHandle.WaitOne(30000), "收款后收款界面没有关闭");
                收款记录类 记录 = null;
                程序实例.等到(() => (记录 = 表格里的收款记录().FirstOrDefault(r => r.金额 == 73m && r.类型 == "现金收款")) != null, 30, "主表格里没有这笔现金收款");
                Assert.True(记录.is成功, 记录.状态);
                Assert.NotNull(数据库.默认.查找<收款记录类>("id", 记录.id.ToString()));
                Assert.Equal("现金", 数据库.默认.查找<收款记录类>("id", 记录.id.ToString()).付款方式);
            }
            finally
            {
                if (窗口 != null)
                    程序实例.界面(() => { if (!窗口.IsDisposed) 窗口.Close(); return 0; });
                按键.AsyncWaitHandle.WaitOne(10000);
            }
        }

        [Fact]
        public void 点开挂单按现金收款_还是这一笔_备注不重复()
        {
            // 表格里左键点挂单行打开的收款界面：金额已有，直接按现金收款
            var 记录 = 收款记录类.创建();
            记录.类型 = 记录.状态 = "挂单";
            记录.金额 = 8.83m;
            记录.备注 = "挂单备注";
            数据库.默认.Insert(记录);
            var 打开 = 主窗口.BeginInvoke(new Action(() => 收款界面.Show(记录)));
            Form 窗口 = null;
            try
            {
                窗口 = 等到窗口("收款");
                程序实例.界面(() => { 所有子控件(窗口).OfType<Button>().First(b => b.Text.StartsWith("现金收款")).PerformClick(); return 0; });
                Assert.True(打开.AsyncWaitHandle.WaitOne(30000), "收款后收款界面没有关闭");
                var 存的 = 数据库.默认.查找<收款记录类>("id", 记录.id.ToString());
                Assert.NotNull(存的);
                Assert.True(存的.is成功, 存的.状态);
                Assert.Equal("挂单备注", 存的.备注);
                // 等这笔的到账播报放完，不留给后面的测试
                程序实例.等到(() => 记录.状态 == "已播报", 30, "没有播报");
                Thread.Sleep(500);
                程序实例.等到(() => 主窗口类.a语音.Queue.IsEmpty && !主窗口类.a语音.正在播放, 120, "播报没有放完");
            }
            finally
            {
                if (窗口 != null)
                    程序实例.界面(() => { if (!窗口.IsDisposed) 窗口.Close(); return 0; });
                打开.AsyncWaitHandle.WaitOne(10000);
            }
        }

        [Fact]
        public void 表格右键菜单隐藏此列_隐藏该列并记进列属性()
        {
            const string 列名 = "付款次数";
            程序实例.等到(() => 程序实例.界面(() => 数据表格Base0.表格列属性s != null), 30, "主表格没有读出列属性");
            var 原隐藏 = 程序实例.界面(() => 数据表格Base0.表格列属性s.First(p => p.列名 == 列名 && p.表名 == "收款记录类").隐藏);
            Assert.False(原隐藏);
            // 表格里至少有一行收款记录
            var 记录 = 收款记录类.创建();
            记录.类型 = "现金收款";
            记录.金额 = 41.2m;
            记录.状态 = "成功";
            记录.到账时间 = 记录.创建时间;
            数据库.默认.Insert(记录);
            主窗口类.刷新数据列表();
            try
            {
                程序实例.等到(() => 表格里的收款记录().Any(r => r.id == 记录.id), 30, "表格里没有列出新记录");
                程序实例.界面(() =>
                {
                    var 表格 = 主窗口.主数据表格;
                    var 列 = 表格.Columns[列名];
                    Assert.True(列.Visible);
                    // 在该列的单元格上点右键，再点菜单的“隐藏此列”
                    调用(表格, "OnCellMouseUp", new DataGridViewCellMouseEventArgs(列.Index, 0, 1, 1, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0)));
                    Assert.Equal(列.Index, 表格.CurrentCell.ColumnIndex);
                    主窗口.表格右键菜单.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "隐藏此列").PerformClick();
                    Assert.False(列.Visible);
                    return 0;
                });
                var 存下的 = 数据库.默认.ToList<表格列属性类>("select * from 表格列属性类").Where(p => p.列名 == 列名 && p.表名 == "收款记录类");
                Assert.True(存下的.Single().隐藏);
            }
            finally
            {
                数据库.默认.Delete(记录);
                主窗口类.刷新数据列表();
                程序实例.界面(() =>
                {
                    var p = 数据表格Base0.表格列属性s.First(x => x.列名 == 列名 && x.表名 == "收款记录类");
                    p.隐藏 = false;
                    数据库.默认.Update("表格列属性类", "id", p.id, "隐藏", false);
                    主窗口.主数据表格.Columns[列名].Visible = true;
                    return 0;
                });
            }
        }

        [Fact]
        public void 勾选窗口标题显示提示_提示显示在窗口标题上()
        {
            var 原提示 = 公共功能.提示;
            var 标题 = 程序实例.界面(() => 主窗口.标题);
            try
            {
                程序实例.界面(() => 主窗口.窗头显示提示选择框.Checked = true);
                公共功能.提示("测试提示一下");
                程序实例.等到(() => 程序实例.界面(() => 主窗口.Text) == "测试提示一下", 10, "提示没有显示在窗口标题上");
                // 标题显示提示时，真正的标题不变
                Assert.Equal(标题, 程序实例.界面(() => 主窗口.标题));
            }
            finally
            {
                程序实例.界面(() => 主窗口.窗头显示提示选择框.Checked = false);
            }
            // 取消勾选：标题恢复，提示不再接到标题上
            Assert.Equal(标题, 程序实例.界面(() => 主窗口.Text));
            Assert.Same(原提示, 公共功能.提示);
        }

        [Fact]
        public void 后台线程排进空闲队列的事在界面线程上做()
        {
            bool? 在界面线程 = null;
            var 做了 = new ManualResetEventSlim();
            收钱快报窗口类.添加唯一空闲执行(() => { 在界面线程 = !主窗口.InvokeRequired; 做了.Set(); });
            Assert.True(做了.Wait(30000), "空闲队列里的事没有做");
            Assert.True(在界面线程);
        }

        class 计数的事
        {
            public readonly List<string> 做过 = new List<string>();
            public void 做() { lock (做过) 做过.Add("甲"); }
        }

        [Fact]
        public void 同一对象同一方法再排一次_只做一次且在原位置()
        {
            var 事 = new 计数的事();
            var 完了 = new ManualResetEventSlim();
            程序实例.界面(() =>
            {
                收钱快报窗口类.添加唯一空闲执行(事.做);
                收钱快报窗口类.添加唯一空闲执行(() => { lock (事.做过) 事.做过.Add("乙"); });
                收钱快报窗口类.添加唯一空闲执行(事.做);
                收钱快报窗口类.添加唯一空闲执行(() => 完了.Set());
                return 0;
            });
            Assert.True(完了.Wait(30000), "空闲队列里的事没有做完");
            Assert.Equal(new[] { "甲", "乙" }, 事.做过);
        }
    }
}
