using System;
using System.Linq;
using Bend.Util;
using 收钱快报;
using Xunit;

namespace 测试.主程序
{
    [Collection("主程序")]
    public class 接收端测试
    {
        readonly 程序实例 程序;
        public 接收端测试(程序实例 f) { 程序 = f; }

        [Fact]
        public void 另一台电脑发来的收款没有密钥和有密钥时都完整记下并播报_密钥不对时拒收()
        {
            var 配置 = 收款通知配置.one;
            配置.接收端口号 = 18081;
            配置.目标网址 = "http://127.0.0.1:18081/";
            MyHttpServer.开启(配置.接收端口号);
            收款记录类 记录 = null;
            foreach (var 密钥 in new[] { "", "店里的密钥" })
            {
                配置.密钥 = 密钥;
                记录 = 收款记录类.创建();
                记录.类型 = "支付宝收款";
                记录.金额 = 密钥 == "" ? 66.5m : 66.75m;
                记录.付款方昵称 = "王 五";
                var 时间 = DateTime.Now;
                记录.创建时间 = 记录.到账时间 = 时间.AddTicks(-(时间.Ticks % TimeSpan.TicksPerSecond));

                // 发送端与接收端都是程序自己的代码：空格按 + 发出；有密钥时带上按密钥算的 MD5
                Assert.Equal("ok", 收款播报.发送收款记录.发送(记录).Trim());
                收款记录类 收到 = null;
                // 接收端按程序的收款处理：记进账单、存下、播报（播报前状态改为 已播报）
                程序实例.等到(() => (收到 = 收款记录处理队列.账单.ToArray().LastOrDefault(x => x.金额 == 记录.金额 && x.付款方昵称 == "王 五")) != null
                    && 收到.状态 == "已播报", 30, "接收端没有记下并播报收款（密钥:" + 密钥 + "）");
                Assert.Equal(记录.创建时间, 收到.创建时间);
                Assert.Equal(记录.到账时间, 收到.到账时间);
            }

            var 错误的 = 收款播报.发送收款记录.生成要Post的数据(记录) + "&MD5=" + 功能函数.计算MD5("别的密钥");
            Assert.Equal("密匙错误", 收款播报.post(配置.目标网址, 错误的).Trim());
        }
    }
}

namespace 测试.主程序
{
    [Collection("主程序")]
    public class 支付宝助手接口测试
    {
        readonly 程序实例 程序;
        public 支付宝助手接口测试(程序实例 f) { 程序 = f; }

        [Fact]
        public void 支付宝助手报来的收款进入收款队列并存下()
        {
            I接口 接口 = new I接口服务();
            接口.收款处理("AL20261214001", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "77.7", "0", "支付宝收款", "赵六", "", "", "", "成功",
                "2088000000000001", "2026121422001", "0", "2088000000000002", "测试店", "余额宝");
            程序实例.等到(() => 数据库.默认.ToList<收款记录类>("select * from 收款记录类 where 金额 = 77.7").Any(x => x.付款方昵称 == "赵六"), 30, "支付宝助手报的收款没有存下");
        }
    }
}
