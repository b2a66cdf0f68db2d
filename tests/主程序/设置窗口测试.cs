using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using 收钱快报;
using 收钱快报.会员营销;
using 收钱快报.窗口;
using 微信支付宝收款语音播报;
using Xunit;
using static 测试.主程序.窗口操作;
using 设置类 = 微信支付宝收款语音播报.Properties.Settings;

namespace 测试.主程序
{
    /// <summary>
    /// 设置类的窗口：充值活动、到账触发按键、收款通道管理、会员权益、店主设置、日志、下载进度、支付宝首次设置。
    /// 每个从程序里打开它的地方打开，按输入做事，看存下的数据、设置和别的控件，最后关掉并复原
    /// </summary>
    [Collection("主程序")]
    public class 设置窗口测试
    {
        readonly 程序实例 程序;
        public 设置窗口测试(程序实例 f)
        {
            程序 = f;
            // 等主窗口做完登录后的初始化（建视图列表），再开窗口
            程序实例.等到(() => 程序实例.界面(() => 主.视图列表 != null), 60, "主窗口没有做完登录后的初始化");
        }

        static 设置类 设置 => 设置类.Default;

        [Fact]
        public void 充值活动设置_开关活动_加删档位后按充值金额存下()
        {
            var 原开启 = 配置.def.开启充值活动;
            var 原档位 = 充值活动配置.清单.Select(a => new 充值活动配置 { 充值金额 = a.充值金额, 赠送金额比例 = a.赠送金额比例 }).ToList();
            try
            {
                // 账号充值页的“充值活动设置”按钮打开它（模态）
                稍后(() => 点击(主.充值设置按钮));
                var 窗口 = 等到窗口<充值活动设置>();
                界面(() =>
                {
                    var 开启 = 控件<CheckBox>(窗口, "开启选择框");
                    Assert.Equal(原开启, 开启.Checked);
                    开启.Checked = !原开启;
                    var 表格 = 控件<DataGridView>(窗口, "dataGridView1");
                    Assert.Equal(原档位.Count, 表格.Rows.Count);
                    // 加三档（先加大的），再删掉中间那档
                    foreach (var (金额, 比例) in new[] { (9876f, 0.15f), (555f, 0.5f), (123f, 0.05f) })
                    {
                        控件<Button>(窗口, "添加按钮").PerformClick();
                        var 行 = 表格.Rows[表格.Rows.Count - 1];
                        行.Cells["充值金额列"].Value = 金额;
                        行.Cells["赠送金额比例列"].Value = 比例;
                    }
                    表格.CurrentCell = 表格.Rows.Cast<DataGridViewRow>().Single(r => (float)r.Cells["充值金额列"].Value == 555f).Cells[0];
                    控件<Button>(窗口, "删除按钮").PerformClick();
                    Assert.Equal(原档位.Count + 2, 表格.Rows.Count);
                    控件<Button>(窗口, "保存按钮").PerformClick();
                });
                等到关掉(窗口);
                Assert.Equal(DialogResult.OK, 窗口.DialogResult);

                // 清单（账户类.活动充值 用它）按充值金额从小到大，和表里的一样
                var 清单 = 充值活动配置.清单;
                Assert.Equal(清单.OrderBy(a => a.充值金额).Select(a => a.充值金额), 清单.Select(a => a.充值金额));
                Assert.DoesNotContain(清单, a => a.充值金额 == 555f);
                Assert.Equal(0.05f, 清单.Single(a => a.充值金额 == 123f).赠送金额比例);
                Assert.Equal(0.15f, 清单.Single(a => a.充值金额 == 9876f).赠送金额比例);
                var 表 = 数据库.默认.ToList<充值活动配置>("select * from 充值活动配置");
                Assert.Equal(清单.Select(a => (a.充值金额, a.赠送金额比例)).OrderBy(a => a.充值金额),
                    表.Select(a => (a.充值金额, a.赠送金额比例)).OrderBy(a => a.充值金额));
                // 开关记进配置和它的表
                Assert.Equal(!原开启, 配置.def.开启充值活动);
                Assert.Equal(!原开启, 数据库.默认.ToList<配置>("select * from 配置").Single(c => c.编号 == 配置.def.编号).开启充值活动);
            }
            finally
            {
                关掉<充值活动设置>();
                数据库.默认.DeleteAll<充值活动配置>();
                数据库.默认.InsertAll(原档位);
                充值活动配置.清单.Clear();
                充值活动配置.清单.AddRange(原档位);
                if (配置.def.开启充值活动 != 原开启)
                    配置.设置("开启充值活动", 原开启);
            }
        }

        [Fact]
        public void 到账触发按键配置_添加的键连同等待存下_日志显示_删除()
        {
            var 原按键s = 到账触发按键配置.按键s.ToList();
            到账触发按键配置.到账触发按键 新键 = null;
            try
            {
                // 设置页的“到账触发按键”按钮打开它（模态）
                稍后(() => 点击(主.按钮到账触发按键));
                var 窗口 = 等到窗口<到账触发按键配置>();
                var 列表 = 控件<ListBox>(窗口, "按键列表");
                界面(() =>
                {
                    Assert.Equal(原按键s.Count, 列表.Items.Count);
                    控件<NumericUpDown>(窗口, "延时框").Value = 300;
                });
                // 添加按键：先在按键设置里按下要用的键
                稍后(() => 控件<Button>(窗口, "添加按钮").PerformClick());
                var 按键窗口 = 等到窗口<按键设置>();
                界面(() =>
                {
                    按键(控件<TextBox>(按键窗口, "按键框"), Keys.F7 | Keys.Control);
                    控件<Button>(按键窗口, "确定按钮").PerformClick();
                });
                等到关掉(按键窗口);
                程序实例.等到(() => 程序实例.界面(() => 列表.Items.Count) == 原按键s.Count + 1, 10, "列表里没有添加的键");
                新键 = 到账触发按键配置.按键s.Last();
                Assert.Equal(Keys.F7 | Keys.Control, 新键.按键);
                Assert.Equal(300, 新键.延时毫秒);
                Assert.Equal("等300毫秒后按 Ctrl+F7", 程序实例.界面(() => 列表.GetItemText(列表.Items[列表.Items.Count - 1])));
                var 存下的 = 数据库.默认.ToList<到账触发按键配置.到账触发按键>("select * from 到账触发按键").Single(a => a.编号 == 新键.编号);
                Assert.Equal(Keys.F7 | Keys.Control, 存下的.按键);
                Assert.Equal(300, 存下的.延时毫秒);

                // 串口或收款线程上记的日志显示在窗口下面
                var 日志 = "测试日志" + Guid.NewGuid().ToString("N");
                Task.Run(() => 到账触发按键配置.log(日志)).Wait();
                程序实例.等到(() => 程序实例.界面(() => 控件<TextBox>(窗口, "日志框").Text).Contains(日志), 10, "日志框里没有新记的日志");

                // 选中它删除：列表、清单和表里都没有了
                界面(() =>
                {
                    列表.SelectedIndex = 列表.Items.Count - 1;
                    控件<Button>(窗口, "删除按钮").PerformClick();
                    Assert.Equal(原按键s.Count, 列表.Items.Count);
                });
                Assert.DoesNotContain(新键, 到账触发按键配置.按键s);
                Assert.DoesNotContain(数据库.默认.ToList<到账触发按键配置.到账触发按键>("select * from 到账触发按键"), a => a.编号 == 新键.编号);
                新键 = null;
                界面(() => 窗口.Close());
                等到关掉(窗口);
            }
            finally
            {
                关掉<按键设置>();
                关掉<到账触发按键配置>();
                if (新键 != null && 到账触发按键配置.按键s.Contains(新键))
                    到账触发按键配置.删除按键(新键);
            }
        }

        [Fact]
        public void 收款通道管理_列出微信收款通知的通道_改自定义类型名称和监控存进数据库()
        {
            const string 通道id = "收款到账通知@gh_f0a92aa7146c";
            var 微信 = 收钱快报.微信.默认微信;
            var wxid = string.IsNullOrEmpty(微信.wxid) ? "wxid_shoptest01" : 微信.wxid;
            // 管理收款通道要先连上微信
            Assert.Equal(0, 程序实例.运行("微信钩子.exe", "登录 " + wxid));
            程序实例.等到(() => 收钱快报.微信.默认微信.已连接微信, 30, "默认微信没有连上");
            微信 = 收钱快报.微信.默认微信;
            var 原监控收款 = 微信.监控收款;
            var 原有通道 = 收款播报.收款通道列表.List.Any(a => a.消息标题_wxid == 通道id);
            收款播报.收款通道列表 通道 = null;
            string 原名称 = null;
            bool 原开启 = true;
            try
            {
                // 微信支付发来收款通知：程序记下发通知的通道（存进数据库，传给厂商服务器）
                微信.监控收款 = true;
                Assert.Equal(0, 程序实例.运行("微信钩子.exe", "--账号=" + wxid + " 收款 6.78"));
                程序实例.等到(() => (通道 = 收款播报.收款通道列表.List.ToArray().FirstOrDefault(a => a.消息标题_wxid == 通道id)) != null, 30, "没有记下收款通道");
                程序实例.等到(() => ServiceInvoke.Invoke(c => c.下载收款通道(在线服务.id)).Any(a => a.消息标题_wxid == 通道id), 30, "厂商服务器上没有这个通道");
                原名称 = 通道.自定义类型名称;
                原开启 = 通道.开启监控并记录;

                // 账号充值页的“收款通道管理”按钮打开它（模态）
                稍后(() => 点击(主.打开收款通道管理按钮));
                var 窗口 = 等到窗口<收款通道管理窗口>();
                界面(() =>
                {
                    var 表格 = 控件<DataGridView>(窗口, "dataGridView1");
                    var 行 = 表格.Rows.Cast<DataGridViewRow>().Single(r => ReferenceEquals(r.DataBoundItem, 通道));
                    Assert.Equal("微信支付", 行.Cells["来源昵称列"].Value);
                    Assert.Equal("收款到账通知", 行.Cells["消息标题列"].Value);
                    Assert.Equal(原开启, 行.Cells["开启监控并记录列"].Value);
                    // 起个自定义类型名称，再点掉“播报并记录”
                    行.Cells["自定义类型名称列"].Value = "测试通道收款";
                    表格.CurrentCell = 行.Cells["开启监控并记录列"];
                    行.Cells["开启监控并记录列"].Value = !原开启;
                });
                var 存下的 = 数据库.默认.ToList<收款播报.收款通道列表>("select * from 收款通道列表").Single(a => a.消息标题_wxid == 通道id);
                Assert.Equal("测试通道收款", 存下的.自定义类型名称);
                Assert.Equal(!原开启, 存下的.开启监控并记录);
                // 收款处理用的就是这个通道
                Assert.Equal("测试通道收款", 通道.自定义类型名称);
                Assert.Equal(!原开启, 通道.开启监控并记录);
                界面(() => 窗口.Close());
                等到关掉(窗口);
            }
            finally
            {
                关掉<收款通道管理窗口>();
                微信.监控收款 = 原监控收款;
                数据库.SQLiteHelper.主.Execute("delete from 收款记录类 where 金额 = ? and 类型 like ?", 6.78m, "%微信%");
                if (通道 != null)
                {
                    if (原有通道)
                    {
                        通道.自定义类型名称 = 原名称;
                        通道.开启监控并记录 = 原开启;
                        数据库.默认.Update(通道);
                    }
                    else
                    {
                        收款播报.收款通道列表.List.Remove(通道);
                        收款播报.收款通道列表.通道保存时间s.Remove(通道);
                        数据库.默认.Delete(通道);
                    }
                }
            }
        }

        [Fact]
        public void 会员权益窗口从充值窗口打开_免费版勾不上会员功能()
        {
            Assert.True(软件运行.到期(), "测试夹具应是免费版");
            var 原 = 设置.禁止自动更新;
            var 打开 = Task.Run(() => 软件运行.充值());
            try
            {
                var 充值窗口 = 等到窗口<充值>();
                // 充值窗口的“权益”按钮打开会员权益（模态）
                稍后(() => 控件<Button>(充值窗口, "权益").PerformClick());
                var 窗口 = 等到窗口<设置类.选择设置配置窗口类>();
                界面(() =>
                {
                    var 勾选框s = 窗口.Controls.Find("设置列表", true).Single().Controls.OfType<CheckBox>().ToList();
                    Assert.Equal(设置类.会员设置s, 勾选框s.Select(c => c.Text));
                    Assert.All(勾选框s, c => Assert.Equal((bool)设置[c.Text], c.Checked));
                    // 店员勾“禁止自动更新”：会员到期，勾不上，设置不变
                    var 勾选框 = 勾选框s.Single(c => c.Text == "禁止自动更新");
                    勾选框.Focus();
                    Assert.True(勾选框.Focused, "勾选框没有得到焦点");
                    勾选框.Checked = true;
                    Assert.False(勾选框.Checked);
                    控件<Button>(窗口, "关闭按钮").PerformClick();
                });
                等到关掉(窗口);
                Assert.False(设置.禁止自动更新);
                界面(() => 充值窗口.Close());
                等到返回(打开, "充值窗口没有关掉");
            }
            finally
            {
                关掉<设置类.选择设置配置窗口类>();
                关掉<充值>();
                设置.禁止自动更新 = 原;
            }
        }

        [Fact]
        public void 店主设置_勾禁止保存设置后主窗口不再保存设置_保存后关闭()
        {
            Assert.False(设置.只能扫收款二维码打开店主设置);
            var 原禁止保存 = 设置.禁止保存设置;
            var 原禁止修改 = 设置.禁止修改数据;
            try
            {
                // 账号充值页的“店主设置”按钮打开唯一的店主设置（不是模态）
                界面(() => 点击(主.店主设置按钮));
                var 窗口 = 等到窗口<安全设置>();
                Assert.Same(窗口, 功能函数.唯一控件<安全设置>());
                界面(() =>
                {
                    控件<CheckBox>(窗口, "禁止保存设置选择框").Checked = true;
                    控件<CheckBox>(窗口, "禁止修改数据选择框").Checked = true;
                });
                Assert.True(设置.禁止保存设置);
                Assert.True(设置.禁止修改数据);
                // 改了的设置记在主窗口上，但主窗口保存设置时被拒绝
                Assert.Contains("禁止保存设置", 程序实例.界面(() => 主.设置已更改内容.Keys.ToList()));
                Assert.False(程序实例.界面(() => 主窗口类.保存设置()));
                Assert.Contains("禁止保存设置", 程序实例.界面(() => 主.设置已更改内容.Keys.ToList()));

                // 店主设置自己的“保存”照样存盘（主窗口不再有没保存的更改），然后关掉
                界面(() => 控件<Button>(窗口, "保存按钮").PerformClick());
                程序实例.等到(() => 程序实例.界面(() => 窗口.IsDisposed), 10, "保存后店主设置没有关掉");
                Assert.Empty(程序实例.界面(() => 主.设置已更改内容.Keys.ToList()));
                Assert.Null(功能函数.唯一控件<安全设置>());
            }
            finally
            {
                关掉<安全设置>();
                设置.禁止保存设置 = 原禁止保存;
                设置.禁止修改数据 = 原禁止修改;
                // 像店主在主窗口上点“保存设置”那样把复原的设置存盘
                if (!程序实例.界面(() => 主窗口类.保存设置()))
                    设置.Save();
            }
        }

        [Fact]
        public void 日志按钮打开日志窗口_最新的日志在最前()
        {
            var 原视图 = 程序实例.界面(() => 主.视图列表.SelectedItem);
            var 前 = "测试日志甲" + Guid.NewGuid().ToString("N");
            var 后 = "测试日志乙" + Guid.NewGuid().ToString("N");
            公共功能.添加日志("测试", 前);
            公共功能.添加日志("测试", 后);
            // 日志成批地存进数据库（约十秒一批）
            程序实例.等到(() => 数据库.默认.查找<公共功能.日志记录>("内容", 后) != null, 30, "日志没有存进数据库");
            try
            {
                // 记录页工具条的“日志”按钮：表格换成日志记录视图，再打开日志窗口
                界面(() => 点击(主.button日志));
                var 窗口 = 等到窗口<公共功能.日志窗口>();
                var 内容s = 程序实例.界面(() => 窗口.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>()
                    .Select(r => ((公共功能.日志记录)r.DataBoundItem).内容).ToList());
                Assert.Contains(前, 内容s);
                Assert.True(内容s.IndexOf(后) < 内容s.IndexOf(前), "后记的日志没有排在前面");
                Assert.Equal("日志记录", 程序实例.界面(() => 主.视图列表.SelectedItem));
            }
            finally
            {
                关掉<公共功能.日志窗口>();
                界面(() => 主.视图列表.SelectedItem = 原视图);
            }
        }

        [Fact]
        public void 更新下载用进度条从文件网站下载安装包()
        {
            // 厂商服务器替身的文件网站给出数据目录“文件”文件夹里的文件
            var 名称 = "测试安装包" + Guid.NewGuid().ToString("N") + ".exe";
            var 服务器文件 = Path.Combine(程序.声音目录, "服务器", "文件", "安装包", 名称);
            Directory.CreateDirectory(Path.GetDirectoryName(服务器文件));
            var 内容 = new byte[3 * 1024 * 1024];
            new Random(7).NextBytes(内容);
            File.WriteAllBytes(服务器文件, 内容);
            var 原信息 = 软件运行.最新版本信息;
            var 原路径 = 软件运行.当前安装包路径;
            var 安装包目录 = Path.Combine(Directory.GetCurrentDirectory(), "软件安装包");
            var 原有安装包目录 = Directory.Exists(安装包目录);
            string 路径 = null;
            var 完了 = new ManualResetEventSlim();
            try
            {
                软件运行.最新版本信息 = new 最新版本信息类 { 版本号 = 在线服务.版本号 + 1, 信息 = "测试版本", 类型 = "", 安装包路径 = "http://127.0.0.1:8735/安装包/" + 名称 };
                // 分享安装包等处用 更新下载：没有下载过的安装包，用进度条下载（模态）再给出路径
                稍后(() => { 路径 = 软件运行.更新下载(); 完了.Set(); });
                Assert.True(完了.Wait(60000), "更新下载没有返回");
                Assert.Null(界面异常);
                Assert.True(File.Exists(路径), "没有下载到 " + 路径);
                Assert.Equal(内容, File.ReadAllBytes(路径));
                Assert.Empty(程序实例.界面(() => Application.OpenForms.OfType<进度条>().ToList()));
            }
            finally
            {
                关掉<进度条>();
                软件运行.最新版本信息 = 原信息;
                软件运行.当前安装包路径 = 原路径;
                if (路径 != null && File.Exists(路径))
                    File.Delete(路径);
                if (!原有安装包目录 && Directory.Exists(安装包目录))
                    Directory.Delete(安装包目录, true);
                File.Delete(服务器文件);
            }
        }

        [Fact]
        public void 支付宝首次设置_勾选写进设置_取消引导后不启动支付宝()
        {
            Assert.Null(支付宝账号.List);
            Assert.False(支付宝账号.已打开());
            var 原自动化 = 设置.支付宝自动化;
            var 原隐藏 = 设置.隐藏支付宝及旺旺;
            var 原引导 = 设置.支付宝引导提示;
            Assert.False(原自动化);
            try
            {
                设置.支付宝引导提示 = true;
                // 主窗口“启用支付宝”：支付宝没打开时选收款方案（模态）
                稍后(() => 点击(主.支付宝状态button));
                var 方案 = 等到窗口<微信支付宝收款语音播报.支付宝.支付宝收款方案>();
                // 个人版：第一次用时先弹出首次设置
                稍后(() => 控件<Button>(方案, "按钮1").PerformClick());
                var 窗口 = 等到窗口<支付宝首次设置>();
                界面(() =>
                {
                    var 自动 = 控件<CheckBox>(窗口, "自动开启选择框");
                    var 隐藏 = 控件<CheckBox>(窗口, "隐藏窗口选择框");
                    Assert.False(自动.Checked);
                    Assert.Equal(原隐藏, 隐藏.Checked);
                    自动.Checked = true;
                    隐藏.Checked = !原隐藏;
                    控件<Button>(窗口, "确定按钮").PerformClick();
                });
                等到关掉(窗口);
                Assert.True(设置.支付宝自动化);
                Assert.Equal(!原隐藏, 设置.隐藏支付宝及旺旺);
                // 接着是登录支付宝前的引导提示：取消就不启动支付宝
                var 引导 = 等到窗口<引导提示>();
                界面(() => 控件<Button>(引导, "取消按钮").PerformClick());
                等到关掉(引导);
                等到关掉(方案);
                Assert.Null(界面异常);
                Assert.False(支付宝账号.已打开());
                Assert.Null(支付宝账号.List);
            }
            finally
            {
                关掉<引导提示>();
                关掉<支付宝首次设置>();
                关掉<微信支付宝收款语音播报.支付宝.支付宝收款方案>();
                设置.支付宝自动化 = 原自动化;
                设置.隐藏支付宝及旺旺 = 原隐藏;
                设置.支付宝引导提示 = 原引导;
            }
        }
    }
}
