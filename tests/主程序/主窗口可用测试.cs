using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using 收钱快报;
using Xunit;
using static 测试.主程序.窗口操作;

namespace 测试.主程序
{
    /// <summary>
    /// 主窗口上的控件都用得上：账号充值页的按钮、收款界面收款后的主窗口、文本框里打数字、合并码页、文件数据
    /// </summary>
    [Collection("主程序")]
    public class 主窗口可用测试
    {
        readonly 程序实例 程序;
        public 主窗口可用测试(程序实例 f)
        {
            程序 = f;
            程序实例.等到(() => 程序实例.界面(() => 主.视图列表 != null), 60, "主窗口没有做完登录后的初始化");
        }

        [Fact]
        public void 账号充值页_主页浏览器出来后每个按钮都能滚到并点到()
        {
            var 页 = 主.tabPage账号充值;
            try
            {
                界面(() => { 主.选项卡.SelectedTab = 页; 主.账号信息更新显示(); });
                程序实例.等到(() => 程序实例.界面(() => 页.Controls.OfType<后台监控浏览器>().Any()), 30, "没有打开主页浏览器");
                // 按钮的文字在页打开后才填上（剩余时间、登录/续费），等布局排好
                string 不行的 = null;
                try
                {
                    程序实例.等到(() => (不行的 = 程序实例.界面(() =>
                    {
                        var 浏览器 = 页.Controls.OfType<后台监控浏览器>().Single();
                        foreach (var 按钮 in 主.软件运行容器.Controls.OfType<Button>().Where(b => b.Visible))
                        {
                            页.ScrollControlIntoView(按钮);
                            var 位置 = 页.RectangleToClient(按钮.RectangleToScreen(按钮.ClientRectangle));
                            // 窗口右上角的扩展工具条（启用微信……）也不能盖住它
                            var 在窗口上 = 主.RectangleToClient(按钮.RectangleToScreen(按钮.ClientRectangle));
                            var 工具条 = 主.扩展工具条.Parent == 主 && 主.扩展工具条.Visible ? 主.扩展工具条.Bounds : Rectangle.Empty;
                            if (!页.ClientRectangle.Contains(位置) || 位置.IntersectsWith(浏览器.Bounds) || 在窗口上.IntersectsWith(工具条))
                                return 按钮.Text + " 在 " + 位置 + "，页 " + 页.ClientRectangle + "，浏览器 " + 浏览器.Bounds + "，工具条 " + 工具条;
                        }
                        return "";
                    })) == "", 10, "");
                }
                catch (TimeoutException)
                {
                    Assert.Fail("按钮看不见或被盖住：" + 不行的);
                }
            }
            finally
            {
                界面(() => 主.选项卡.SelectedTab = 主.tabPage记录);
            }
        }

        [Fact]
        public void 收款界面连收两笔_都进表格且主窗口仍能用()
        {
            foreach (var 第二位 in new[] { "1", "2" })
            {
                // 在主表格上按数字键 6 打开收款界面，再按键盘上的第二位，按现金收款
                界面(() => 主.ActiveControl = 主.主数据表格);
                var 按键 = 稍后按键('6');
                var 窗口 = 等到窗口<Form>(f => f.Text == "收款");
                界面(() =>
                {
                    var 键盘 = 所有按钮(窗口);
                    键盘.First(b => b.Text == 第二位).PerformClick();
                    键盘.First(b => b.Text.StartsWith("现金收款")).PerformClick();
                });
                等到返回(按键, "收款后收款界面没有关闭");
                Assert.True(程序实例.界面(() => 主.Enabled), "收款后主窗口不能用");
                var 金额 = decimal.Parse("6" + 第二位);
                程序实例.等到(() => 程序实例.界面(() => Enumerable.Range(0, 主.主数据表格.RowCount).Any(i => 主.主数据表格.数据[i] is 收款记录类 r && r.类型 == "现金收款" && r.金额 == 金额)), 30, "表格里没有 " + 金额 + " 元现金收款");
            }
        }

        [Fact]
        public void 搜索框里打数字_字进框里不打开收款界面()
        {
            try
            {
                // 表格右键菜单“搜索”：显示搜索框，焦点放在框里，再打数字
                界面(() => 主.表格右键菜单.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "搜索").PerformClick());
                var 按键 = 稍后按键('5');
                Assert.True(按键.Wait(5000), "打数字打开了收款界面");
            }
            finally
            {
                界面(() =>
                {
                    foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Text == "收款").ToList())
                        f.Close();
                    TabControl扩展.Def?.Hide();
                    主.ActiveControl = 主.主数据表格;
                });
            }
        }

        [Fact]
        public void 勾选显示合并码选项卡_加上选项卡_微信收钱码存为微信的()
        {
            var 设置 = 主窗口类.软件设置;
            var (原显示, 原微信, 原支付宝) = (设置.显示合并码选项卡, 设置.微信收款码文本, 设置.支付宝收款码文本);
            try
            {
                // 设置页的勾选框（启动时读出设置也一样，不管框有没有焦点）
                界面(() => 主.显示合并码选项卡checkBox.Checked = !原显示);
                Assert.Equal(!原显示, 程序实例.界面(() => 主.选项卡.TabPages.Contains(主.tabPage合并码)));
                界面(() => { 主.显示合并码选项卡checkBox.Checked = true; 主.选项卡.SelectedTab = 主.tabPage合并码; });
                // 合并码页的“选择微信收钱码”：收到手机发来的收款码图片
                稍后(() => 点击(主.button微信收款码));
                var 窗口 = 等到窗口<选择文件>();
                Assert.Equal("请选择微信收款码图片", 程序实例.界面(() => 窗口.Text));
                byte[] 图片;
                using (var m = new MemoryStream())
                {
                    BarQrCodeHelper.生成二维码("wxp://f2f0ceshi15", null, 200, 200).Save(m, System.Drawing.Imaging.ImageFormat.Png);
                    图片 = m.ToArray();
                }
                界面(() => 窗口.接收图片(图片));
                等到关掉(窗口);
                程序实例.等到(() => 设置.微信收款码文本 == "wxp://f2f0ceshi15", 10, "没有存下微信收款码");
                Assert.Equal(原支付宝, 设置.支付宝收款码文本);
                // 合并码页上画出了这个收款码
                程序实例.等到(() => 程序实例.界面(() => 屏幕上的码(主.pictureBox微信收款码)) == "wxp://f2f0ceshi15", 20, "合并码页上没有画出微信收款码");
            }
            finally
            {
                关掉<选择文件>();
                界面(() => { 主.显示合并码选项卡checkBox.Checked = 原显示; 主.选项卡.SelectedTab = 主.tabPage记录; });
                设置.微信收款码文本 = 原微信;
            }
        }

        [Fact]
        public void 合并码页选了没有二维码的图片_说未识别后照常返回()
        {
            var 设置 = 主窗口类.软件设置;
            var (原显示, 原微信) = (设置.显示合并码选项卡, 设置.微信收款码文本);
            try
            {
                界面(() => { 主.显示合并码选项卡checkBox.Checked = true; 主.选项卡.SelectedTab = 主.tabPage合并码; });
                var 点了 = new TaskCompletionSource<bool>();
                稍后(() => { try { 点击(主.button微信收款码); } finally { 点了.SetResult(true); } });
                var 窗口 = 等到窗口<选择文件>();
                byte[] 图片;
                using (var 白图 = new System.Drawing.Bitmap(200, 200))
                using (var m = new MemoryStream())
                {
                    using (var g = System.Drawing.Graphics.FromImage(白图)) g.Clear(System.Drawing.Color.White);
                    白图.Save(m, System.Drawing.Imaging.ImageFormat.Png);
                    图片 = m.ToArray();
                }
                界面(() => 窗口.接收图片(图片));
                等到返回(点了.Task, "选了图片后“选择微信收钱码”没有做完");
                Assert.Null(界面异常);
            }
            finally
            {
                关掉<选择文件>();
                界面(() => { 主.显示合并码选项卡checkBox.Checked = 原显示; 主.选项卡.SelectedTab = 主.tabPage记录; });
                设置.微信收款码文本 = 原微信;
            }
        }

        [Fact]
        public void 设置页文件数据_打开数据库窗口_备份数据库()
        {
            var 文件夹 = Path.GetDirectoryName(Path.GetFullPath(数据库.默认.路径));
            var 原有 = Directory.GetFiles(文件夹, "*.sqlite");
            string[] 新文件 = new string[0];
            try
            {
                稍后(() => 点击(控件<Button>(主, "文件数据按钮")));
                var 窗口 = 等到窗口<数据库窗口>();
                界面(() =>
                {
                    // 数据文件夹路径后面的“更改路径”看得见
                    var 路径框 = 控件<FlowLayoutPanel>(窗口, "flowLayoutPanel1");
                    Assert.True(路径框.ClientRectangle.Contains(控件<Button>(窗口, "按钮2").Bounds), "更改路径按钮被挡住");
                    所有按钮(窗口).Single(b => b.Text == "备份数据库").PerformClick();
                });
                新文件 = Directory.GetFiles(文件夹, "*.sqlite").Except(原有).ToArray();
                Assert.Single(新文件);
                var 备份库 = new 数据库.SQLiteHelper(新文件[0], SQLite.SQLiteOpenFlags.ReadOnly);
                Assert.Equal(数据库.默认.To<int>("select count(*) from 收款记录类"), 备份库.To<int>("select count(*) from 收款记录类"));
                备份库.Close();
                界面(() => 窗口.Close());
                等到关掉(窗口);
            }
            finally
            {
                关掉<数据库窗口>();
                foreach (var f in 新文件)
                    File.Delete(f);
            }
        }

        /// <summary>
        /// 在主窗口上按一个字符键（KeyPreview：窗体先收到），不等它：打开的收款界面是模态的
        /// </summary>
        static Task 稍后按键(char 字符)
        {
            var 返回 = new TaskCompletionSource<bool>();
            稍后(() =>
            {
                try { typeof(Control).GetMethod("OnKeyPress", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(主, new object[] { new KeyPressEventArgs(字符) }); }
                finally { 返回.SetResult(true); }
            });
            return 返回.Task;
        }

        static System.Collections.Generic.List<Button> 所有按钮(Control c) => c.Controls.Cast<Control>().SelectMany(x => (x is Button b ? new[] { b } : new Button[0]).Concat(所有按钮(x))).ToList();
    }
}
