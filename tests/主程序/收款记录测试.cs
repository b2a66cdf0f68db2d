using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using 收钱快报;
using Xunit;
using static 测试.主程序.窗口操作;

namespace 测试.主程序
{
    [Collection("主程序")]
    public class 收款记录测试
    {
        readonly 程序实例 程序;
        public 收款记录测试(程序实例 f) { 程序 = f; }

        [Fact]
        public void 收款记录保存后按编号和时间段都查得到并能修改()
        {
            var 记录 = 收款记录类.创建();
            记录.类型 = "现金收款";
            记录.金额 = 33.3m;
            记录.付款方昵称 = "李四";
            记录.状态 = "成功";
            记录.创建时间 = 记录.到账时间 = DateTime.Now.AddHours(-1);
            数据库.默认.Insert(记录);
            Assert.NotEqual(0, 记录.id);

            Assert.Equal("李四", 数据库.默认.查找<收款记录类>("id", 记录.id.ToString()).付款方昵称);
            // 表格按时间段查询（数据表格主.查询）用的 datetime(...) 条件
            var sql = string.Format("select * from 收款记录类 where {0} between datetime('{1:yyyy-MM-dd HH:mm:ss}') and datetime('{2:yyyy-MM-dd HH:mm:ss}')", "创建时间", DateTime.Now.AddHours(-2), DateTime.Now);
            Assert.Contains(数据库.默认.ToList<收款记录类>(sql), x => x.id == 记录.id);

            记录.状态 = "已确认";
            记录.保存();
            Assert.Equal("已确认", 数据库.默认.查找<收款记录类>("id", 记录.id.ToString()).状态);

            // 视图的条件带 or：运行时加上的“不列删除的”要管住整个条件
            var 删除的 = 收款记录类.创建();
            删除的.类型 = "或条件乙";
            删除的.状态 = "删除";
            数据库.默认.Insert(删除的);
            var 视图 = new 收钱快报.sql查询类("select * from 收款记录类 where 类型 = '或条件甲' or 类型 = '或条件乙'");
            Assert.DoesNotContain(数据库.默认.ToList<收款记录类>(视图.语句), x => x.id == 删除的.id);

            // 时间段“本周”：星期三查本周，从这个星期一开始七天
            var 本周 = 时间段.From时间段枚举(new DateTime(2026, 12, 16, 10, 0, 0), 时间段.时间段枚举.本周, 0);
            Assert.Equal(new DateTime(2026, 12, 14), 本周.Min);
            Assert.Equal(new DateTime(2026, 12, 21), 本周.Max);
        }

        [Fact]
        public void 表格右键添加_确定后存下选中行的副本并显示_取消不存()
        {
            var 备注 = "添加测试" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var 记录 = 收款记录类.创建();
            记录.类型 = "现金收款";
            记录.金额 = 6.6m;
            记录.状态 = "成功";
            记录.备注 = 备注;
            记录.创建时间 = 记录.到账时间 = DateTime.Now;
            数据库.默认.Insert(记录);
            var 原视图 = 程序实例.界面(() => 主.视图列表.SelectedItem);
            var 添加 = (ToolStripMenuItem)typeof(主窗口类).GetField("添加ToolStripMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(主);
            int 笔数() => 数据库.默认.To<int>("select count(*) from 收款记录类 where 备注 = '" + 备注 + "'");
            try
            {
                foreach (var 按钮 in new[] { "取消", "确定" })
                {
                    // 收款记录视图里选中这一行，右键菜单“添加”：属性窗口里是它的副本
                    界面(() =>
                    {
                        主.视图列表.SelectedItem = "收款记录";
                        主.主数据表格.重载数据();
                        var 表格 = 主.主数据表格;
                        表格.CurrentCell = 表格.Rows[Enumerable.Range(0, 表格.RowCount).First(i => 表格.数据[i] is 收款记录类 r && r.id == 记录.id)].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                    });
                    稍后(() => 添加.PerformClick());
                    var 属性 = 等到窗口<对象属性>();
                    界面(() => 属性.对象属性1.自动排列容器1.Controls.OfType<Button>().Single(b => b.Text == 按钮).PerformClick());
                    等到关掉(属性);
                    Assert.Equal(按钮 == "确定" ? 2 : 1, 笔数());
                }
                程序实例.等到(() => 程序实例.界面(() => Enumerable.Range(0, 主.主数据表格.RowCount).Count(i => 主.主数据表格.数据[i] is 收款记录类 r && r.备注 == 备注)) == 2, 30, "表格里没有添加的一行");
            }
            finally
            {
                关掉<对象属性>();
                数据库.默认.Execute("delete from 收款记录类 where 备注 = '" + 备注 + "'");
                界面(() => 主.视图列表.SelectedItem = 原视图);
            }
        }

        [Fact]
        public void 选中空格子按右键菜单行样式_打开行样式的属性窗口()
        {
            var 记录 = 收款记录类.创建();
            记录.类型 = "现金收款";
            记录.金额 = 1.2m;
            记录.状态 = "成功";
            记录.创建时间 = 记录.到账时间 = DateTime.Now;
            数据库.默认.Insert(记录);
            程序实例.等到(() => 程序实例.界面(() => 主.视图列表 != null), 60, "主窗口没有做完登录后的初始化");
            var 原视图 = 程序实例.界面(() => 主.视图列表.SelectedItem);
            var 行样式 = (ToolStripMenuItem)typeof(主窗口类).GetField("行ToolStripMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(主);
            try
            {
                // 这一行里没有值的格子（如备注）
                界面(() =>
                {
                    主.视图列表.SelectedItem = "收款记录";
                    主.主数据表格.重载数据();
                    var 表格 = 主.主数据表格;
                    表格.CurrentCell = 表格.Rows[Enumerable.Range(0, 表格.RowCount).First(i => 表格.数据[i] is 收款记录类 r && r.id == 记录.id)].Cells.Cast<DataGridViewCell>().First(c => c.Visible && c.Value == null);
                });
                稍后(() => 行样式.PerformClick());
                var 属性 = 等到窗口<对象属性>();
                var 行属性 = 程序实例.界面(() => 属性.对象属性1.propertyGrid1.SelectedObject);
                界面(() => 属性.对象属性1.自动排列容器1.Controls.OfType<Button>().Single(b => b.Text == "取消").PerformClick());
                等到关掉(属性);
                数据库.默认.Delete(行属性);
                数据表格Base0.表格行属性s.Remove((表格行属性类)行属性);
            }
            finally
            {
                关掉<对象属性>();
                数据库.默认.Delete(记录);
                界面(() => 主.视图列表.SelectedItem = 原视图);
            }
        }
    }
}
