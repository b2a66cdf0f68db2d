using System;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using 收钱快报;
using 收钱快报.窗口;
using 微信支付宝收款语音播报.Properties;
using Xunit;
using static 测试.主程序.窗口操作;

namespace 测试.主程序
{
    /// <summary>
    /// 程序打开的窗口：从主窗口的处理程序（或程序里别的打开者）打开，按输入做事，再关掉
    /// </summary>
    [Collection("主程序")]
    public class 窗口测试
    {
        readonly 程序实例 程序;
        public 窗口测试(程序实例 f)
        {
            程序 = f;
            // 登录后主窗口在空闲时做完初始化（建视图列表，再启用收款监控，可能弹出模态的引导提示）；
            // 等它做完再开窗口，免得引导提示弹在测试开的模态窗口里面，挡住它关掉
            程序实例.等到(() => 程序实例.界面(() => 主.视图列表 != null), 60, "主窗口没有做完登录后的初始化");
        }

        static ToolStripItem 右键菜单项(string 文本) => 主.表格右键菜单.Items.Cast<ToolStripItem>().Single(i => i.Text == 文本);

        [Fact]
        public void 添加收款窗口加的收款列在表格里()
        {
            var 付款者 = "添加收款" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // 表格右键菜单“添加收款”打开模态窗口
            稍后(() => 右键菜单项("添加收款").PerformClick());
            var 窗口 = 等到窗口<添加收款>();
            try
            {
                界面(() =>
                {
                    控件<NumericUpDown>(窗口, "金额框").Value = 23.45m;
                    控件<ComboBox>(窗口, "类型框").SelectedItem = "支付宝收款";
                    控件<TextBox>(窗口, "付款者框").Text = 付款者;
                    控件<TextBox>(窗口, "备注框").Text = "手工记账";
                    控件<Button>(窗口, "确定按钮").PerformClick();
                });
                等到关掉(窗口);
                Assert.Equal(DialogResult.OK, 窗口.DialogResult);

                收款记录类 记录 = null;
                程序实例.等到(() => (记录 = 数据库.默认.查找<收款记录类>("付款方昵称", 付款者)) != null, 30, "没有存下收款");
                Assert.Equal(23.45m, 记录.金额);
                Assert.Equal("支付宝收款", 记录.类型);
                Assert.Equal("支付宝", 记录.付款方式);
                Assert.Equal("手工记账", 记录.备注);
                // 主窗口的表格重新载入后列出这一笔
                程序实例.等到(() => 程序实例.界面(() =>
                {
                    var 表格 = 主.主数据表格;
                    return Enumerable.Range(0, 表格.RowCount).Select(i => 表格.数据[i]).OfType<收款记录类>().Any(r => r.付款方昵称 == 付款者);
                }), 30, "表格里没有列出添加的收款");
            }
            finally
            {
                关掉<添加收款>();
            }
        }

        [Fact]
        public void 按键设置窗口记下按的键_只按修饰键不算_取消不改()
        {
            var 设置 = 主窗口类.软件设置;
            var 原 = new 按键代码(设置.key, 设置.Ctrl, 设置.Shift, 设置.Alt);
            var 原选项卡 = 程序实例.界面(() => 主.选项卡.SelectedTab);
            // 语音页“暂停其它播放的按键”打开按键设置，确定后写进设置并显示在按钮上
            Action 打开 = () => 稍后(() => 点击(主.暂停播放音乐视频快捷键));
            try
            {
                界面(() => 主.选项卡.SelectedTab = 主.tabPage语音);
                打开();
                var 窗口 = 等到窗口<按键设置>();
                界面(() =>
                {
                    var 框 = 控件<TextBox>(窗口, "按键框");
                    Assert.Equal(原.ToString(), 框.Text);
                    // 先只按下 Ctrl：还在等别的键
                    按键(框, Keys.ControlKey | Keys.Control);
                    Assert.Equal(原.ToString(), 框.Text);
                    按键(框, Keys.F8 | Keys.Control);
                    Assert.Equal("Ctrl+F8", 框.Text);
                    控件<Button>(窗口, "确定按钮").PerformClick();
                });
                等到关掉(窗口);
                Assert.Equal(Keys.F8, 设置.key);
                Assert.True(设置.Ctrl);
                Assert.False(设置.Shift || 设置.Alt);
                Assert.Equal("Ctrl+F8", 程序实例.界面(() => 主.暂停播放音乐视频快捷键.Text));

                // 再打开：显示记下的键；按了别的键又取消，设置不变
                打开();
                窗口 = 等到窗口<按键设置>();
                界面(() =>
                {
                    var 框 = 控件<TextBox>(窗口, "按键框");
                    Assert.Equal("Ctrl+F8", 框.Text);
                    按键(框, Keys.F9 | Keys.Shift);
                    控件<Button>(窗口, "取消按钮").PerformClick();
                });
                等到关掉(窗口);
                Assert.Equal(Keys.F8, 设置.key);
                Assert.False(设置.Shift);
                Assert.Equal("Ctrl+F8", 程序实例.界面(() => 主.暂停播放音乐视频快捷键.Text));

                // 复原：同一个窗口按回原来的键
                打开();
                窗口 = 等到窗口<按键设置>();
                界面(() =>
                {
                    按键(控件<TextBox>(窗口, "按键框"), 原.按键);
                    控件<Button>(窗口, "确定按钮").PerformClick();
                });
                等到关掉(窗口);
            }
            finally
            {
                关掉<按键设置>();
                设置.key = 原.KeyCode;
                设置.Ctrl = 原.Ctrl;
                设置.Shift = 原.Shift;
                设置.Alt = 原.Alt;
                界面(() => 主.选项卡.SelectedTab = 原选项卡);
            }
        }

        static 收款记录类 收款(string 类型, decimal 金额, DateTime 时间)
        {
            var 记录 = 收款记录类.创建();
            记录.类型 = 类型;
            记录.金额 = 金额;
            记录.状态 = "成功";
            记录.订单号 = Guid.NewGuid().ToString("N");
            记录.创建时间 = 记录.到账时间 = 时间;
            return 记录;
        }

        /// <summary>
        /// 记下交班数据（数据.Default 里的设置），Dispose 时复原并保存
        /// </summary>
        sealed class 交班数据备份 : IDisposable
        {
            static readonly string[] 名称 = { "起始时间", "值班人", "聚合码微信收款共计", "聚合码微信收款笔数", "聚合码支付宝收款共计", "聚合码支付宝收款笔数", "其它收款码收款共计", "其它收款码收款笔数", "支付宝收款汇总",
                "启用定时记录汇总1", "定时记录汇总时间1", "值班人1" };
            readonly System.Collections.Generic.Dictionary<string, object> 原值 = 名称.ToDictionary(n => n, n => 数据.Default[n]);
            readonly string[] 原汇总记录 = 数据.Default.汇总记录.Cast<string>().ToArray();

            public void Dispose()
            {
                foreach (var 项 in 原值)
                    数据.Default[项.Key] = 项.Value;
                var 记录 = new StringCollection();
                记录.AddRange(原汇总记录);
                数据.Default.汇总记录 = 记录;
                数据.Default.Save();
            }
        }

        [Fact]
        public void 统计汇总按班汇总收款_交班后清零并开始新班()
        {
            var 数 = 数据.Default;
            var 备份 = new 交班数据备份();
            // 这一班从十天后的 8 点开始：别的测试的收款都在它之前
            var 起始 = DateTime.Today.AddDays(10).AddHours(8);
            var 上一班 = 收款("微信收款", 99m, 起始.AddHours(-1));
            var 本班 = new[] { 收款("微信收款", 12.34m, 起始.AddHours(1)), 收款("支付宝收款", 5.5m, 起始.AddHours(1)), 收款("现金收款", 1.01m, 起始.AddHours(2)) };
            本班[1].汇总 = "今日收款5.5元";
            try
            {
                数.聚合码微信收款共计 = 数.聚合码支付宝收款共计 = 数.其它收款码收款共计 = 0;
                数.聚合码微信收款笔数 = 数.聚合码支付宝收款笔数 = 数.其它收款码收款笔数 = 0;
                数据库.默认.Insert(上一班);
                // 本班的收款经收款记录处理队列播报，按渠道记进交班数据
                foreach (var 单 in 本班)
                    Assert.True(收款记录处理队列.def.添加(单));
                程序实例.等到(() => 数.聚合码微信收款笔数 == 1 && 数.聚合码支付宝收款笔数 == 1 && 数.其它收款码收款笔数 == 1, 30, "收款没有记进交班数据");

                // 表格右键菜单“统计此列”打开统计汇总（不是模态窗口）
                界面(() => 右键菜单项("统计此列").PerformClick());
                var 窗口 = 等到窗口<统计汇总>();
                界面(() =>
                {
                    Assert.Equal("收款共计:12.34元,1笔", 控件<TextBox>(窗口, "textBox聚合码微信").Text);
                    Assert.Equal("收款共计:5.5元,1笔", 控件<TextBox>(窗口, "textBox聚合码支付宝").Text);
                    Assert.Equal("收款共计:1.01元,1笔", 控件<TextBox>(窗口, "textBox其它收款码").Text);
                    控件<DateTimePicker>(窗口, "起始时间控件").Value = 起始;
                    控件<TextBox>(窗口, "值班人").Text = "测试值班人";
                });
                Assert.Equal(起始, 数.起始时间);
                Assert.Equal("测试值班人", 数.值班人);

                // 交班：汇总显示在文本窗口里（模态）
                稍后(() => 控件<Button>(窗口, "button交班").PerformClick());
                var 汇总窗口 = 等到窗口<文本框>();
                // 编辑框是 RichTextBox，行尾读出来是 \n
                var 汇总 = 程序实例.界面(() => 汇总窗口.文本编辑器1.编辑框.Text).Split('\n').Select(行 => 行.TrimEnd('\r')).ToArray();
                界面(() => 汇总窗口.Close());
                等到关掉(汇总窗口);
                Assert.Equal("测试值班人", 汇总[0]);
                Assert.Equal("时间：" + 起始.ToString("yyyy-MM-dd HH:mm"), 汇总[1]);
                // 只算起始时间以后的收款，上一班那笔不算
                Assert.Contains("汇总：3笔,18.85元", 汇总);
                Assert.Contains("今日支付宝：今日收款5.5元", 汇总);
                Assert.Contains("聚合码微信收款：收款共计:12.34元,1笔", 汇总);
                Assert.Contains("支付宝收款：收款共计:5.5元,1笔", 汇总);
                Assert.Contains("其它收款：收款共计:1.01元,1笔", 汇总);

                // 汇总记下了，各渠道清零，新的一班从交班时开始
                Assert.Equal(string.Join("；", 汇总) + "；", 数.汇总记录.Cast<string>().Last());
                Assert.Equal(string.Join("；", 汇总), 程序实例.界面(() => (string)控件<ListBox>(窗口, "listBox1").Items[0]));
                Assert.Equal(0, 数.聚合码微信收款笔数 + 数.聚合码支付宝收款笔数 + 数.其它收款码收款笔数);
                Assert.Null(数.支付宝收款汇总);
                Assert.InRange(数.起始时间, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
                程序实例.等到(() => 程序实例.界面(() => 控件<TextBox>(窗口, "textBox其它收款码").Text) == "收款共计:0元,0笔", 30, "交班后窗口没有显示清零");
            }
            finally
            {
                关掉<文本框>();
                关掉<统计汇总>();
                foreach (var 单 in 本班.Append(上一班))
                    数据库.SQLiteHelper.主.Execute("delete from 收款记录类 where 订单号 = ?", 单.订单号);
                备份.Dispose();
            }
        }

        [Fact]
        public void 统计汇总里开定时交班_到点自动交班记下值班人()
        {
            var 数 = 数据.Default;
            var 备份 = new 交班数据备份();
            var 原条数 = 数.汇总记录.Count;
            try
            {
                界面(() => 右键菜单项("统计此列").PerformClick());
                var 窗口 = 等到窗口<统计汇总>();
                // 店员在窗口里填定时 1 的值班人、时间（几秒后），再勾上启用
                var 时间 = DateTime.Now.AddSeconds(3);
                界面(() =>
                {
                    控件<TextBox>(窗口, "值班人1").Text = "早班张三";
                    var 时间控件 = 控件<DateTimePicker>(窗口, "定时记录汇总时间1");
                    时间控件.Focus();
                    时间控件.Value = 时间;
                    var 启用 = 控件<CheckBox>(窗口, "启用定时记录汇总1");
                    启用.Focus();
                    Assert.True(启用.Focused, "启用定时的勾选框没有得到焦点");
                    启用.Checked = true;
                });
                Assert.True(数.启用定时记录汇总1);
                程序实例.等到(() => 数.汇总记录.Count > 原条数, 30, "到点没有自动交班");
                var 汇总 = 数.汇总记录[数.汇总记录.Count - 1];
                Assert.StartsWith("早班张三；时间：", 汇总);
                // 新班从交班时的网络时间算起（与本机时钟可差一两秒）
                Assert.InRange(数.起始时间, 时间.AddSeconds(-2), global::网络时间.Now.AddSeconds(1));
                // 取消勾选：不再定时
                界面(() =>
                {
                    var 启用 = 控件<CheckBox>(窗口, "启用定时记录汇总1");
                    启用.Focus();
                    启用.Checked = false;
                });
                Assert.False(数.启用定时记录汇总1);
            }
            finally
            {
                关掉<统计汇总>();
                备份.Dispose();
                界面(() => 主.删除事件("定时记录汇总时间1"));
            }
        }

        [Fact]
        public void 统计汇总里改正微信的本班汇总()
        {
            var 数 = 数据.Default;
            var 备份 = new 交班数据备份();
            try
            {
                界面(() => 右键菜单项("统计此列").PerformClick());
                var 窗口 = 等到窗口<统计汇总>();
                // 微信一行的“改正”打开矫正汇总（模态），改好确定后窗口显示改正的数
                稍后(() => 控件<Button>(窗口, "button改微信").PerformClick());
                var 改正 = 等到窗口<矫正汇总>();
                界面(() =>
                {
                    控件<NumericUpDown>(改正, "共计框").Value = 88.8m;
                    控件<NumericUpDown>(改正, "笔数框").Value = 3;
                    控件<Button>(改正, "确定按钮").PerformClick();
                });
                等到关掉(改正);
                Assert.Equal(88.8, 数.聚合码微信收款共计, 6);
                Assert.Equal(3, 数.聚合码微信收款笔数);
                程序实例.等到(() => 程序实例.界面(() => 控件<TextBox>(窗口, "textBox聚合码微信").Text) == "收款共计:88.8元,3笔", 30, "改正后窗口没有显示新的汇总");
            }
            finally
            {
                关掉<矫正汇总>();
                关掉<统计汇总>();
                备份.Dispose();
            }
        }

        [Fact]
        public void 充值窗口列出厂商服务器的充值选择表()
        {
            var 表 = ServiceInvoke.Invoke(c => c.充值选择表(在线服务.id));
            Assert.True(表.选项.Length >= 4);
            // 软件运行.充值 是“续费”按钮和到期提醒打开充值窗口的地方，窗口关掉才返回
            var 打开 = Task.Run(() => 软件运行.充值());
            try
            {
                var 窗口 = 等到窗口<充值>();
                string[] 按钮 = { "button1", "button2", "button4", "button5" };
                程序实例.等到(() => 程序实例.界面(() => 控件<Button>(窗口, "button1").Text) == 表.选项[0], 30, "充值窗口没有列出充值选择表");
                界面(() =>
                {
                    Assert.Equal(表.告知[0], 控件<TextBox>(窗口, "label1").Text);
                    for (int i = 0; i < 按钮.Length; i++)
                    {
                        Assert.Equal(表.选项[i], 控件<Button>(窗口, 按钮[i]).Text);
                        Assert.Equal(表.说明[i], 控件<Button>(窗口, 按钮[i]).AccessibleDescription);
                    }
                    窗口.Close();
                });
                等到返回(打开, "充值窗口关掉后 软件运行.充值 没有返回");
            }
            finally
            {
                关掉<充值>();
            }
        }

        [Fact]
        public void 选充值项显示厂商订单的付款二维码_关掉时取消订单_不会到账()
        {
            var 表 = ServiceInvoke.Invoke(c => c.充值选择表(在线服务.id));
            var 打开 = Task.Run(() => 软件运行.充值());
            try
            {
                var 窗口 = 等到窗口<充值>();
                程序实例.等到(() => 程序实例.界面(() => 控件<Button>(窗口, "button1").Text) == 表.选项[0], 30, "充值窗口没有列出充值选择表");
                var 日志条数 = 程序.服务器日志.Count;
                // 选第一项：厂商服务器下单，二维码窗口显示付款码
                稍后(() => 控件<Button>(窗口, "button1").PerformClick());
                var 二维码窗口 = 等到窗口<二维码充值>();
                程序实例.等到(() => 程序实例.界面(() => 控件<PictureBox>(二维码窗口, "pictureBox").Image != null), 30, "没有显示付款二维码");
                var 网址 = 程序实例.界面(() => BarQrCodeHelper.DecodeBarQrCode((System.Drawing.Bitmap)控件<PictureBox>(二维码窗口, "pictureBox").Image));
                Assert.Contains("充值订单/", 网址);
                var 订单号 = 网址.Substring(网址.LastIndexOf('/') + 1);
                Assert.Contains(程序.服务器日志.Skip(日志条数), l => l.Contains("充值订单 " + 订单号 + "：") && l.Contains(表.天数[0] + "天"));
                Assert.Equal(在线服务.实际充值金额 + "元包月", 程序实例.界面(() => 控件<Label>(二维码窗口, "label标题").Text));

                // 不付款关掉二维码窗口：订单取消；充值窗口的“免费获得”变成“完成”，点它关掉充值窗口
                界面(() => 二维码窗口.Close());
                等到关掉(二维码窗口);
                程序实例.等到(() => 程序.服务器日志.Any(l => l.Contains("充值订单 " + 订单号 + " 已取消")), 30, "关掉二维码窗口没有取消订单");
                程序实例.等到(() => 程序实例.界面(() => 控件<Button>(窗口, "button3").Text) == "完成", 30, "二维码窗口关掉后“免费获得”没有变成“完成”");
                界面(() => 控件<Button>(窗口, "button3").PerformClick());
                等到返回(打开, "充值窗口没有关掉");
                Assert.True(在线服务.登陆值.使用期 < TimeSpan.Zero, "没付款却有了会员时长");
            }
            finally
            {
                关掉<二维码充值>();
                关掉<充值>();
            }
        }
    }
}
