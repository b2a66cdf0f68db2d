using System;
using System.Linq;
using 收钱快报;
using Xunit;

namespace 测试.主程序
{
    [Collection("主程序")]
    public class 推送测试
    {
        readonly 程序实例 程序;
        public 推送测试(程序实例 f) { 程序 = f; }

        [Fact]
        public void 服务器推来的商家码收入存为收款记录_成功时记下到账时间()
        {
            const string 登记 = "推送连接登记 ";
            程序实例.等到(() => 程序.服务器日志.Any(l => l.Contains(登记)), 30, "推送连接没有登记");
            var 日志行 = 程序.服务器日志.Last(l => l.Contains(登记));
            var 账号 = 日志行.Substring(日志行.IndexOf(登记) + 登记.Length).Trim();
            // 商家支付宝是在支付宝授权页上关联的（这里没有）：像已经关联过的店那样放好关联信息
            query.商家收款接口信息.def = new query.商家收款接口信息 { 商户编号 = "2088000000000099" };
            try
            {
                var 流水号 = DateTime.Now.ToString("yyMMddHHmmssfff");
                程序.厂商服务器.StandardInput.WriteLine($"收入 {(账号 == "" ? "-" : 账号)} 支付宝扫码创建 {流水号} 2088000000000123");
                收款记录类 记录 = null;
                程序实例.等到(() => (记录 = 数据库.默认.查找<收款记录类>("流水号", 流水号)) != null, 30, "推来的收入没有存下");
                Assert.Equal("扫码", 记录.状态);
                Assert.Equal("2088000000000099", 记录.收款方id);
                Assert.Equal("支付宝", 记录.付款方式);
                Assert.Equal(long.Parse(流水号) + 1, query.商家收款接口信息.def.Max订单号);

                程序.厂商服务器.StandardInput.WriteLine($"收入 {(账号 == "" ? "-" : 账号)} 支付宝收款成功 {流水号} 2088000000000123");
                程序实例.等到(() => 数据库.默认.查找<收款记录类>("流水号", 流水号).到账时间 != default(DateTime), 30, "付款成功的消息没有记下到账时间");
            }
            finally
            {
                query.商家收款接口信息.def = null;
            }
        }
    }
}
