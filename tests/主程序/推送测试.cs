using System;
using System.Linq;
using System.Windows.Forms;
using 收钱快报;
using Xunit;
using static 测试.主程序.窗口操作;

namespace 测试.主程序
{
    [Collection("主程序")]
    public class 推送测试
    {
        readonly 程序实例 程序;
        public 推送测试(程序实例 f) { 程序 = f; }

        [Fact]
        public void 关联商家支付宝后服务器推来的商家码收入_创建为扫码_成功存下并播报_取消为取消()
        {
            const string 登记 = "推送连接登记 ";
            程序实例.等到(() => 程序.服务器日志.Any(l => l.Contains(登记)), 30, "推送连接没有登记");
            var 账号 = 在线服务.id ?? "";
            var 原启用 = 配置.def.启用商家收款;
            try
            {
                // 店主点“关联商家支付宝”，窗口里是关联二维码；商户用支付宝扫了它（替身的 关联 命令），店主关掉窗口
                query.商家收款接口信息.def = null;
                稍后(() => 点击(主.关联支付宝按钮));
                var 窗口 = 等到窗口<关联支付宝>();
                // 屏幕上显示的二维码扫出来是带着本账号的关联网址
                程序实例.等到(() => 程序实例.界面(() => 屏幕上的码(控件<PictureBox>(窗口, "pictureBox1")))?.EndsWith("AssociateAlipay.aspx?wxid=" + 账号) == true, 20, "关联支付宝窗口上没有显示关联二维码");
                程序.厂商服务器.StandardInput.WriteLine($"关联 {(账号 == "" ? "-" : 账号)} 2088000000000099");
                程序实例.等到(() => 程序.服务器日志.Any(l => l.Contains("商家支付宝 2088000000000099 已关联")), 30, "替身没有关联商家支付宝");
                界面(() => 窗口.Close());
                // 模态窗口关掉后它的 OnClosed 才向服务器查关联的商家
                程序实例.等到(() => { 界面(() => { }); return query.商家收款接口信息.def?.商户编号 == "2088000000000099"; }, 30, "关掉窗口后程序没有查到关联的商家支付宝");

                var 流水号 = DateTime.Now.ToString("yyMMddHHmmssfff");
                程序.厂商服务器.StandardInput.WriteLine($"收入 {(账号 == "" ? "-" : 账号)} 支付宝扫码创建 {流水号} 2088000000000123");
                收款记录类 记录 = null;
                程序实例.等到(() => (记录 = 数据库.默认.查找<收款记录类>("流水号", 流水号)) != null, 30, "推来的收入没有存下");
                Assert.Equal("扫码", 记录.状态);
                Assert.Equal("2088000000000099", 记录.收款方id);
                Assert.Equal("支付宝", 记录.付款方式);
                Assert.Equal(long.Parse(流水号) + 1, query.商家收款接口信息.def.Max订单号);

                程序.厂商服务器.StandardInput.WriteLine($"收入 {(账号 == "" ? "-" : 账号)} 支付宝收款成功 {流水号} 2088000000000123");
                程序实例.等到(() => 收款记录处理队列.账单.ToArray().Any(x => x.流水号 == 流水号 && x.状态 == "已播报")
                    && 数据库.默认.查找<收款记录类>("流水号", 流水号).到账时间 != default(DateTime), 30, "付款成功的收入没有播报并记下到账时间");

                var 流水号2 = (long.Parse(流水号) + 7).ToString();
                程序.厂商服务器.StandardInput.WriteLine($"收入 {(账号 == "" ? "-" : 账号)} 微信扫码创建 {流水号2} oWx123");
                程序.厂商服务器.StandardInput.WriteLine($"收入 {(账号 == "" ? "-" : 账号)} 微信扫码取消 {流水号2} oWx123");
                程序实例.等到(() => 数据库.默认.查找<收款记录类>("流水号", 流水号2)?.状态 == "取消", 30, "取消付款的收入没有记为取消");
            }
            finally
            {
                query.商家收款接口信息.def = null;
                配置.def.启用商家收款 = 原启用;
            }
        }
    }
}
