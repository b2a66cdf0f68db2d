using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Bend.Util;
using 收钱快报;
using 收钱快报.窗口;
using Xunit;
using static 测试.主程序.窗口操作;

namespace 测试.主程序
{
    /// <summary>
    /// 账号与通知一类的窗口：微信管理、账号、开放接口、配置播报人、充值卡号、软件推广。
    /// 都从程序里打开它们的地方打开，按输入做事，看结果，最后关掉并复原
    /// </summary>
    [Collection("主程序")]
    public class 账号与通知窗口测试
    {
        readonly 程序实例 程序;
        public 账号与通知窗口测试(程序实例 f)
        {
            程序 = f;
            // 等主窗口做完登录后的初始化（见 窗口测试）
            程序实例.等到(() => 程序实例.界面(() => 主.视图列表 != null), 60, "主窗口没有做完登录后的初始化");
        }

        /// <summary>
        /// 像用户那样勾选：控件先得到焦点（处理程序只理会有焦点的勾选框）
        /// </summary>
        static void 勾选(CheckBox 框, bool 选中)
        {
            框.Focus();
            Assert.True(框.Focused, 框.Name + " 没有得到焦点");
            框.Checked = 选中;
        }

        static 微信账号 存下的账号(string wxid) => 数据库.默认.查找<微信账号>("wxid", wxid);

        [Fact]
        public void 管理微信列出保存的账号_在账号控件上关掉再打开收款播报都存下()
        {
            Assert.Equal(0, 程序实例.运行("微信钩子.exe", "登录 wxid_listtest01 listtest01 列表小店"));
            程序实例.等到(() => 微信.微信账号信息s.Any(a => a.wxid == "wxid_listtest01"), 30, "没有记下登录的微信");
            // 默认微信开收款播报不用询问扣费（另一个账号的在下一个测试）
            var 账号 = 微信.默认微信;
            var 原监控 = 账号.监控收款;
            try
            {
                // 主窗口“管理微信”打开微信管理器（不是模态窗口）
                界面(() => 点击(主.button12));
                var 窗口 = 等到窗口<微信列表窗口>();
                var 框 = 程序实例.界面(() =>
                {
                    var 控件s = 控件<FlowLayoutPanel>(窗口, "账号列表").Controls.OfType<微信账号控件>().ToList();
                    var 账号s = 微信.微信账号信息s.ToList();
                    Assert.Equal(账号s.Count, 控件s.Count);
                    for (int i = 0; i < 账号s.Count; i++)
                        Assert.Equal("打开微信" + 账号s[i].昵称, 控件<Button>(控件s[i], "button1").AccessibleName);
                    // 钩子报告了登录的微信在运行：按钮是“显示”“退出”
                    var 列表小店 = 控件s[账号s.FindIndex(a => a.wxid == "wxid_listtest01")];
                    Assert.Equal("显示", 控件<Button>(列表小店, "button1").Text);
                    Assert.Equal("退出", 控件<Button>(列表小店, "按钮2").Text);
                    var 默认 = 控件s[账号s.IndexOf(账号)];
                    var 收款播报 = 控件<CheckBox>(默认, "checkBox收款播报");
                    Assert.Equal(原监控, 收款播报.Checked);
                    return 收款播报;
                });

                界面(() => 勾选(框, !原监控));
                Assert.Equal(!原监控, 账号.监控收款);
                Assert.Equal(!原监控, 存下的账号(账号.wxid).监控收款);

                界面(() => 勾选(框, 原监控));
                Assert.Equal(原监控, 账号.监控收款);
                Assert.Equal(原监控, 存下的账号(账号.wxid).监控收款);
            }
            finally
            {
                关掉<微信列表窗口>();
                if (账号.监控收款 != 原监控)
                {
                    账号.监控收款 = 原监控;
                    数据库.默认.Update(账号);
                }
            }
        }

        [Fact]
        public void 免费版给另一个微信开收款播报_询问扣费后要求充值_不开启()
        {
            Assert.Equal(0, 程序实例.运行("微信钩子.exe", "登录 wxid_listtest01 listtest01 列表小店"));
            Assert.Equal(0, 程序实例.运行("微信钩子.exe", "登录 wxid_listtest02 listtest02 另一小店"));
            程序实例.等到(() => 微信.微信账号信息s.Count(a => a.wxid == "wxid_listtest01" || a.wxid == "wxid_listtest02") == 2, 30, "没有记下登录的微信");
            // 两个里至少一个不是默认微信
            var 账号 = 微信.微信账号信息s.First(a => (a.wxid == "wxid_listtest01" || a.wxid == "wxid_listtest02") && !ReferenceEquals(a, 微信.默认微信));
            Assert.False(账号.监控收款);
            Assert.True(在线服务.登陆值.使用期 < TimeSpan.Zero);
            // 要求充值后程序重新登录，软件账号换成最后登录的微信；测试完换回来
            var 原软件账号 = 微信.用于登录的微信;
            var 原身份 = new[] { 微信.微信号, 微信.微信昵称, 微信.手机号, 微信.wxid };
            try
            {
                界面(() => 点击(主.button12));
                var 窗口 = 等到窗口<微信列表窗口>();
                var 框 = 程序实例.界面(() =>
                {
                    var 控件s = 控件<FlowLayoutPanel>(窗口, "账号列表").Controls.OfType<微信账号控件>().ToList();
                    return 控件<CheckBox>(控件s[微信.微信账号信息s.IndexOf(账号)], "checkBox收款播报");
                });
                var 日志条数 = 程序.服务器日志.Count;
                // 勾上：先询问会多扣会员天数（模态的消息框），答“是”
                稍后(() => 勾选(框, true));
                var 询问 = 等到窗口<Form>(f => f.Text == "扣费说明");
                界面(() => 询问.DialogResult = DialogResult.Yes);
                // 免费版没有会员天数：打开充值窗口；不付款关掉它
                var 充值窗口 = 等到窗口<Form>(f => f is 充值 || f is 充值卡号);
                界面(() => 充值窗口.Close());
                等到关掉(充值窗口);
                // 重新登录后还是没有会员天数：勾选退回，不存
                程序实例.等到(() => 程序实例.界面(() => !框.Checked), 60, "没有退回收款播报的勾选");
                Assert.Null(界面异常);
                Assert.False(账号.监控收款);
                Assert.False(存下的账号(账号.wxid).监控收款);
                Assert.True(在线服务.登陆值.使用期 < TimeSpan.Zero);
                // 在同一个连接上重新登录，不算在别处登录，程序没有被挤出
                Assert.DoesNotContain(程序.服务器日志.Skip(日志条数), l => l.Contains("挤出"));
                Assert.True(主窗口类.正常运行, "重新登录后程序被挤出");
            }
            finally
            {
                关掉<充值>();
                关掉<充值卡号>();
                关掉<微信列表窗口>();
                微信.用于登录的微信 = 原软件账号;
                微信.微信号 = 原身份[0];
                微信.微信昵称 = 原身份[1];
                微信.手机号 = 原身份[2];
                微信.wxid = 原身份[3];
            }
        }

        [Fact]
        public void 账号窗口显示软件账号_授权模式下填的商户编号存下()
        {
            // 主窗口“账号”按钮：显示登录软件的微信和会员到期；不是授权模式时没有商户编号
            稍后(() => 点击(主.按钮1));
            var 窗口 = 等到窗口<账号>();
            界面(() =>
            {
                Assert.Equal(微信.微信号, 控件<TextBox>(窗口, "微信号标签").Text);
                Assert.Equal(微信.微信昵称, 控件<TextBox>(窗口, "昵称标签").Text);
                Assert.Equal("会员已到期", 控件<TextBox>(窗口, "会员到期标签").Text);
                Assert.False(控件<TextBox>(窗口, "商户编号框").Visible);
                点击(控件<Button>(窗口, "取消按钮"));
            });
            等到关掉(窗口);

            // 授权模式登录后还没有商户编号：配置授权信息 打开账号窗口让店主填，确定后存进 授权信息类 表
            var 授权信息 = 账号.授权信息;
            var 原编号 = 授权信息.商户编号;
            var 编号 = "SH" + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                授权信息.商户编号 = null;
                公共功能.授权模式 = true;
                var 配置 = Task.Run(() => 账号.配置授权信息());
                窗口 = 等到窗口<账号>();
                界面(() =>
                {
                    var 框 = 控件<TextBox>(窗口, "商户编号框");
                    Assert.True(框.Visible);
                    框.Text = " " + 编号 + " ";
                    点击(控件<Button>(窗口, "确定按钮"));
                });
                等到返回(配置, "确定后账号窗口没有关掉");
                Assert.Equal(编号, 授权信息.商户编号);
                Assert.Equal(编号, 数据库.默认.ToList<账号.授权信息类>("select * from 授权信息类").Single().商户编号);
                // 有了商户编号就不再打开
                Assert.True(Task.Run(() => 账号.配置授权信息()).Wait(10000), "有商户编号时还打开了账号窗口");
            }
            finally
            {
                公共功能.授权模式 = false;
                关掉<账号>();
                授权信息.商户编号 = 原编号;
                数据库.默认.保存(授权信息);
            }
        }

        [Fact]
        public void 开放接口窗口保存收款通知配置_按新端口接收并显示收到的通知()
        {
            var 配置 = 收款通知配置.one;
            var 原 = (收款通知配置)配置.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(配置, null);
            var 原启用通知 = 主窗口类.软件设置.启用通知;
            // 接收端测试直接开了接收端（没有记进配置）；先关掉它，让窗口按配置开关接收端
            var 接收端 = typeof(MyHttpServer).GetField("httpServer", BindingFlags.Static | BindingFlags.NonPublic);
            if (!原.接收另一台电脑的通知 && 接收端.GetValue(null) != null)
                MyHttpServer.关闭();
            var 订单号 = "TZ" + Guid.NewGuid().ToString("N");
            try
            {
                // 主窗口“开放接口”按钮打开（模态）
                稍后(() => 点击(主.按钮开放接口));
                var 窗口 = 等到窗口<通知>();
                界面(() =>
                {
                    Assert.Equal(原.目标网址 ?? "", 控件<TextBox>(窗口, "目标网址框").Text);
                    Assert.Equal(原.接收端口号, (int)控件<NumericUpDown>(窗口, "端口框").Value);
                    Assert.True(控件<NumericUpDown>(窗口, "端口框").Width >= 60, "端口框太窄，看不见端口号");
                    控件<TextBox>(窗口, "目标网址框").Text = " http://127.0.0.1:18093/ ";
                    控件<TextBox>(窗口, "密钥框").Text = "开放接口密钥";
                    控件<TextBox>(窗口, "成功返回值框").Text = "收到";
                    控件<CheckBox>(窗口, "通知扫码选择框").Checked = true;
                    控件<CheckBox>(窗口, "接收选择框").Checked = true;
                    控件<NumericUpDown>(窗口, "端口框").Value = 18093;
                    点击(控件<Button>(窗口, "保存按钮"));
                });
                Assert.Equal("http://127.0.0.1:18093/", 配置.目标网址);
                Assert.Equal("开放接口密钥", 配置.密钥);
                Assert.Equal("收到", 配置.表示成功的返回值);
                Assert.True(配置.通知扫码 && 配置.接收另一台电脑的通知);
                Assert.Equal(18093, 配置.接收端口号);
                var 存下的 = 数据库.默认.ToList<收款通知配置>("select * from 收款通知配置").Single();
                Assert.Equal("http://127.0.0.1:18093/", 存下的.目标网址);
                Assert.Equal("开放接口密钥", 存下的.密钥);
                Assert.Equal(18093, 存下的.接收端口号);
                Assert.True(存下的.接收另一台电脑的通知);

                // 接收端在新端口上按新密钥收通知，开着的窗口显示收到的通知
                var 记录 = 收款记录类.创建();
                记录.类型 = "支付宝收款";
                记录.金额 = 8.08m;
                记录.状态 = "成功";
                记录.订单号 = 订单号;
                记录.创建时间 = 记录.到账时间 = DateTime.Now;
                程序实例.等到(() => 收款播报.发送收款记录.发送(记录).Trim() == "ok", 30, "新端口上的接收端没有收下通知");
                程序实例.等到(() => 程序实例.界面(() => 控件<TextBox>(窗口, "接收记录框").Text).Contains(订单号), 30, "窗口没有显示收到的通知");
                界面(() => 点击(控件<Button>(窗口, "关闭按钮")));
                等到关掉(窗口);
            }
            finally
            {
                关掉<通知>();
                bool 开着 = 配置.接收另一台电脑的通知;
                foreach (var p in typeof(收款通知配置).GetProperties().Where(p => p.CanWrite))
                    p.SetValue(配置, p.GetValue(原));
                数据库.默认.保存(配置);
                主窗口类.软件设置.启用通知 = 原启用通知;
                if (开着 && !原.接收另一台电脑的通知 && 接收端.GetValue(null) != null)
                    MyHttpServer.关闭();
                数据库.SQLiteHelper.主.Execute("delete from 收款记录类 where 订单号 = ?", 订单号);
            }
        }

        [Fact]
        public void 配置播报人试听用新参数合成_取消换回原来的_确定写进设置()
        {
            var 设置 = 主窗口类.软件设置;
            var 原 = new { 设置.播报人, 设置.合成参数_音量, 设置.语音播报音调, 设置.语音播报语速 };
            var 原语音合成人 = 主窗口类.a语音.语音合成人;
            Action<Form, string, int, int, int> 填 = (窗口, 名称, 音量, 音调, 语速) =>
            {
                控件<ComboBox>(窗口, "播报人框").Text = 名称;
                控件<NumericUpDown>(窗口, "音量框").Value = 音量;
                控件<NumericUpDown>(窗口, "音调框").Value = 音调;
                控件<NumericUpDown>(窗口, "语速框").Value = 语速;
            };
            try
            {
                // 语音页“配置播报人”按钮打开（模态）
                稍后(() => 点击(主.配置播报人按钮));
                var 窗口 = 等到窗口<配置播报人>();
                界面(() =>
                {
                    Assert.Equal(设置.播报人, 控件<ComboBox>(窗口, "播报人框").Text);
                    Assert.Equal(设置.语音播报语速, (int)控件<NumericUpDown>(窗口, "语速框").Value);
                });
                // 试听：用框里的参数念一句，声音缓存在这组参数的文件夹里
                var 试听目录 = Path.GetDirectoryName(new 语音合成人类("试听播报人", 81, 41, 71).取声音路径("x"));
                界面(() =>
                {
                    填(窗口, "试听播报人", 81, 41, 71);
                    点击(控件<Button>(窗口, "试听按钮"));
                });
                程序实例.等到(() => Directory.Exists(试听目录) && Directory.GetFiles(试听目录, "*.wav").Any(), 60, "试听没有用新参数合成");
                界面(() => 点击(控件<Button>(窗口, "取消按钮")));
                等到关掉(窗口);
                Assert.Same(原语音合成人, 主窗口类.a语音.语音合成人);
                Assert.Equal(原.播报人, 设置.播报人);

                稍后(() => 点击(主.配置播报人按钮));
                窗口 = 等到窗口<配置播报人>();
                界面(() =>
                {
                    填(窗口, "新播报人", 82, 42, 72);
                    点击(控件<Button>(窗口, "确定按钮"));
                });
                等到关掉(窗口);
                Assert.Equal("新播报人", 设置.播报人);
                Assert.Equal(82, 设置.合成参数_音量);
                Assert.Equal(42, 设置.语音播报音调);
                Assert.Equal(72, 设置.语音播报语速);
                var 合成人 = 主窗口类.a语音.语音合成人;
                Assert.Equal(new object[] { "新播报人", 82, 42, 72 }, new object[] { 合成人.名称, 合成人.音量, 合成人.音调, 合成人.语速 });
            }
            finally
            {
                关掉<配置播报人>();
                设置.播报人 = 原.播报人;
                设置.合成参数_音量 = 原.合成参数_音量;
                设置.语音播报音调 = 原.语音播报音调;
                设置.语音播报语速 = 原.语音播报语速;
                主窗口类.a语音.语音合成人 = 原语音合成人;
            }
        }

        [Fact]
        public void 切换登录微信后用刚登录的微信在厂商服务器上登录()
        {
            Assert.Equal(0, 程序实例.运行("微信钩子.exe", "登录 wxid_switch01 switch01 切换小店"));
            程序实例.等到(() => 微信.微信账号信息s.Any(a => a.wxid == "wxid_switch01" && a.已连接微信), 30, "没有记下登录的微信");
            var 日志条数 = 程序.服务器日志.Count;
            // 账号充值页“切换登录微信”打开微信管理（模态），关掉后用最后登录的微信重新登录
            稍后(() => 点击(主.button切换当前微信号登陆));
            var 窗口 = 等到窗口<微信列表窗口>();
            界面(() => 窗口.Close());
            程序实例.等到(() => 程序.服务器日志.Skip(日志条数).Any(l => l.Contains("登录 wxid_switch01 ")), 60, "没有用切换的微信登录");
            Assert.Equal("wxid_switch01", 在线服务.id);
            Assert.True(主窗口类.正常运行, "重新登录后程序被挤出");
        }

        [Fact]
        public void 主窗口打开充值卡号_厂商服务器说卡号无效_会员照旧到期()
        {
            var 卡号 = "KH" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // 主窗口“充值卡号”打开充值卡号窗口（模态），店员切到卡号充值页
            稍后(() => 点击(主.Button29));
            var 窗口 = 等到窗口<充值卡号>();
            try
            {
                var 日志条数 = 程序.服务器日志.Count;
                界面(() =>
                {
                    窗口.tabControl1.SelectedIndex = 1;
                    Assert.Equal("会员已到期", 控件<Label>(窗口, "结果标签").Text);
                    控件<TextBox>(窗口, "卡号框").Text = 卡号;
                    点击(控件<Button>(窗口, "充值按钮"));
                });
                程序实例.等到(() => 程序实例.界面(() => 控件<Button>(窗口, "充值按钮").Enabled), 30, "卡号充值没有办完");
                Assert.Equal("卡号无效\r\n会员已到期", 程序实例.界面(() => 控件<Label>(窗口, "结果标签").Text));
                Assert.Contains(程序.服务器日志.Skip(日志条数), l => l.Contains("卡号充值 " + 在线服务.id + " " + 卡号));
                Assert.True(在线服务.登陆值.使用期 < TimeSpan.Zero, "卡号无效却有了会员时长");
                界面(() => 窗口.Close());
                等到关掉(窗口);
            }
            finally
            {
                关掉<充值卡号>();
            }
        }

        [Fact]
        public void 充值窗口的卡号充值_卡号窗口关掉后主窗口还能用()
        {
            // 充值窗口先关上自己再打开卡号窗口；卡号窗口关掉后充值窗口的模态循环结束，被它禁用的主窗口重新可用
            var 打开 = Task.Run(() => 软件运行.充值());
            try
            {
                var 充值窗口 = 等到窗口<充值>();
                稍后(() => 点击(控件<Button>(充值窗口, "button29")));
                var 窗口 = 等到窗口<充值卡号>();
                Assert.Equal(1, 程序实例.界面(() => 窗口.tabControl1.SelectedIndex));
                Assert.False(程序实例.界面(() => 充值窗口.Visible));
                界面(() => 窗口.Close());
                等到返回(打开, "卡号窗口关掉后充值窗口没有结束");
                Assert.True(程序实例.界面(() => 主.Enabled), "卡号窗口关掉后主窗口还是禁用的");
            }
            finally
            {
                关掉<充值卡号>();
                关掉<充值>();
            }
        }

        [Fact]
        public void 免费获得会员打开软件推广_显示厂商服务器的推荐数据_分享安装包和链接()
        {
            var 原推荐数据 = 自推广操作窗口.推荐数据;
            var 数据 = ServiceInvoke.Invoke(c => c.取推荐人数据(在线服务.id));
            // 安装包（文件名带着自己的微信号）还没有下载过：分享时从厂商服务器给的安装包路径下载
            var 版本 = (软件运行.最新版本信息 ?? 在线服务.取最新版本信息()).版本号;
            var 安装包 = Path.Combine(Directory.GetCurrentDirectory(), "软件安装包", "收钱快报安装包" + 在线服务.版本号tostring(版本) + "[" + 微信.微信号 + "].exe");
            bool 新建了目录 = !Directory.Exists(Path.GetDirectoryName(安装包));
            if (File.Exists(安装包))
                File.Delete(安装包);
            try
            {
                // 主窗口“免费获得会员”：向厂商服务器取推荐人数据，再打开软件推广窗口（不是模态）
                自推广操作窗口.推荐数据 = null;
                界面(() => 点击(主.Button13分享));
                var 窗口 = 等到窗口<自推广操作窗口>();
                界面(() =>
                {
                    Assert.Equal(数据.推广说明, 控件<TextBox>(窗口, "推广说明标签").Text);
                    Assert.Equal("已推荐用户:" + 数据.推荐用户数 + "位", 控件<Label>(窗口, "推荐用户数标签").Text);

                    点击(控件<Button>(窗口, "分享安装包按钮"));
                    var 文件s = Clipboard.GetFileDropList();
                    Assert.Single(文件s);
                    Assert.Equal(Path.GetFullPath(安装包), Path.GetFullPath(文件s[0]));
                    Assert.Equal(File.ReadAllBytes(Path.Combine(程序实例.bin, "收钱快报.exe")), File.ReadAllBytes(安装包));

                    点击(控件<Button>(窗口, "复制链接按钮"));
                    Assert.Equal(分享.取分享地址(), Clipboard.GetText());
                    窗口.Close();
                });
            }
            finally
            {
                关掉<自推广操作窗口>();
                自推广操作窗口.推荐数据 = 原推荐数据;
                if (File.Exists(安装包))
                    File.Delete(安装包);
                if (新建了目录)
                    Directory.Delete(Path.GetDirectoryName(安装包), true);
            }
        }
    }
}
