using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using 收钱快报;
using 收钱快报.窗口.二级窗口;
using 收钱快报.窗口.控件;
using Xunit;
using static 测试.主程序.窗口操作;

namespace 测试.主程序
{
    /// <summary>
    /// 查询保存视图、替换语音、顾客列表的排列、LED 字体、表格行号
    /// </summary>
    [Collection("主程序")]
    public class 查询与显示测试
    {
        readonly 程序实例 程序;
        public 查询与显示测试(程序实例 f)
        {
            程序 = f;
            程序实例.等到(() => 程序实例.界面(() => 主.视图列表 != null), 60, "主窗口没有做完登录后的初始化");
        }

        static sql查询类 视图(string 名称) => 程序实例.界面(() => 主.视图列表.list.SingleOrDefault(s => s.名称 == 名称));

        [Fact]
        public void 查询窗口保存的是一个新视图_收款记录视图不变()
        {
            var 原语句 = 视图("收款记录").sql语句;
            var 名称 = "查询测试" + Guid.NewGuid().ToString("N").Substring(0, 8);
            界面(() => 点击(主.button查询));
            var 窗口 = 等到窗口<收钱快报.窗口.查询>();
            try
            {
                // 改起始时间就按这段时间查询，出现“保存”
                界面(() => 控件<DateTimePicker>(窗口, "dateTimePicker起始").Value = DateTime.Today.AddDays(-1));
                程序实例.等到(() => 程序实例.界面(() => 控件<Button>(窗口, "button1").Visible && 主.主数据表格.sql查询.sql语句.Contains("between")), 30, "没有按时间查询");
                // 保存：在属性窗口里起名字，确定
                稍后(() => 点击(控件<Button>(窗口, "button1")));
                var 属性 = 等到窗口<对象属性>();
                界面(() =>
                {
                    ((sql查询类)属性.对象属性1.propertyGrid1.SelectedObject).名称 = 名称;
                    属性.对象属性1.自动排列容器1.Controls.OfType<Button>().Single(b => b.Text == "确定").PerformClick();
                });
                等到关掉(属性);
                Assert.Contains("between", 视图(名称).sql语句);
                Assert.Contains(名称, 程序实例.界面(() => 主.视图列表.Items.Cast<string>().ToList()));
                Assert.Equal(原语句, 视图("收款记录").sql语句);
            }
            finally
            {
                关掉<收钱快报.窗口.查询>();
            }
        }

        [Fact]
        public void 替换语音添加的规则改掉下一次播报()
        {
            var 被替换 = "替换测试" + Guid.NewGuid().ToString("N").Substring(0, 6);
            var 替换为 = "replaced" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // 语音页“替换语音”，再点“添加”（先读语音统计）
            稍后(() => 点击(主.按钮3));
            var 替换 = 等到窗口<替换语音>();
            try
            {
                稍后(() => 点击(控件<Button>(替换, "按钮1")));
                var 添加 = 等到窗口<添加替换>();
                界面(() =>
                {
                    控件<字段>(添加, "字段被").字段值 = 被替换;
                    控件<字段>(添加, "字段替换为").字段值 = 替换为;
                    点击(控件<Button>(添加, "按钮1"));
                });
                等到关掉(添加);
                // 保存后关窗口
                界面(() => 点击(控件<Button>(替换, "按钮2")));
                等到关掉(替换);
                主窗口类.a语音.添加(被替换);
                程序实例.等到(() => 程序.服务器日志.Any(l => l.Contains("语音合成 " + 替换为)), 60, "播报没有换成替换的话");
            }
            finally
            {
                关掉<替换语音>();
            }
        }

        [Fact]
        public void 横排的面板里有填满的子控件_排列能结束_别的子控件排在它后面()
        {
            // 顾客列表“自动查询付款记录”一行就是这样
            var 面板 = new 自动布局面板 { Size = new Size(400, 60) };
            var 填满 = new CheckBox { Text = "自动查询付款记录", AutoSize = true, Dock = DockStyle.Fill };
            var 按钮 = new Button { Text = "下一位", Size = new Size(80, 30) };
            面板.Controls.Add(填满);
            面板.Controls.Add(按钮);
            var 排列 = Task.Run(() => 面板.LayoutEngine.Layout(面板, new LayoutEventArgs(面板, "Bounds")));
            Assert.True(排列.Wait(10000), "排列没有结束");
            Assert.True(按钮.Left >= 填满.Right, "按钮压在填满的子控件上");
        }

        [Fact]
        public void 二维码充值倒计时的LED字体在垃圾回收后还能画()
        {
            var 字体族 = 资源.LEDfontFamily;
            // 字体集合被回收后，用它的字体族画字会出红叉，甚至让进程崩溃
            for (int i = 0; i < 3; i++)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            // 数码管的 8 亮七段、1 只亮两段：画成方框或别的字体时两者的墨点差不多
            int 墨点(string 字)
            {
                using (var 字体 = new Font(字体族, 15f, FontStyle.Bold))
                using (var 图 = new Bitmap(60, 40))
                {
                    using (var g = Graphics.FromImage(图))
                        g.DrawString(字, 字体, Brushes.Black, 0, 0);
                    return Enumerable.Range(0, 60 * 40).Count(i => 图.GetPixel(i % 60, i / 60).A > 128);
                }
            }
            Assert.True(墨点("8") > 3 * 墨点("1"), $"LED 字体没有画出数码管的字：8 有 {墨点("8")} 点，1 有 {墨点("1")} 点");
            Assert.Equal("DSEG7 Classic", 字体族.Name);
        }

        [Fact]
        public void 表格每一行显示行号()
        {
            var 记录 = 收款记录类.创建();
            记录.类型 = "微信收款";
            记录.金额 = 0.5m;
            记录.状态 = "成功";
            记录.订单号 = Guid.NewGuid().ToString("N");
            记录.创建时间 = 记录.到账时间 = DateTime.Now;
            数据库.默认.Insert(记录);
            // 表格刷新：收款记录视图、全部时间段
            界面(() =>
            {
                主.视图列表.选择("收款记录");
                时间段视图列表.Def.选择("全部");
            });
            程序实例.等到(() => 程序实例.界面(() =>
            {
                var 表格 = 主.主数据表格;
                // 读第一行的数据（表格画出这一行时也这样读），读到的行在空闲时设上样式和行号
                return 表格.RowCount > 0 && 表格.数据[0] != null && "1".Equals(表格.Rows[0].HeaderCell.Value);
            }), 30, "表格第一行没有行号");
        }
    }
}
