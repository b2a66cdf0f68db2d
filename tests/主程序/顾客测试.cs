using System;
using System.Linq;
using 数据库;
using 收钱快报;
using 收钱快报.会员营销;
using Xunit;

namespace 测试.主程序
{
    [Collection("主程序")]
    public class 顾客测试
    {
        readonly 程序实例 程序;
        public 顾客测试(程序实例 f) { 程序 = f; }

        static 收款记录类 收款(顾客 顾客, string 类型, decimal 金额)
        {
            var 记录 = 收款记录类.创建();
            记录.类型 = 类型;
            记录.wxid = 顾客.id;
            记录.金额 = 金额;
            记录.状态 = "成功";
            记录.订单号 = Guid.NewGuid().ToString("N");
            记录.创建时间 = 记录.到账时间 = DateTime.Now;
            return 记录;
        }

        [Fact]
        public void 开通账户的顾客付款按活动充值_扣款从余额扣_余额不够时扣款失败()
        {
            var 顾客 = 收款播报.店铺.店铺顾客.wxid顾客("wxid_会员测试", "王会员", null);
            Assert.Same(顾客, 收款播报.店铺.店铺顾客.wxid查询("wxid_会员测试"));
            Assert.Null(顾客.取账户类());
            var 账户 = 顾客.创建账户();
            Assert.Same(账户, 顾客.取账户类());

            var 档位 = new 充值活动配置 { 充值金额 = 100, 赠送金额比例 = 0.1f };
            充值活动配置.清单.Add(档位);
            var 原来开启 = 配置.def.开启充值活动;
            配置.def.开启充值活动 = true;
            try
            {
                var 充值 = 收款(顾客, "微信收款", 100);
                Assert.True(收款记录处理队列.播报收款处理(充值));
                Assert.Equal("微信充值", 充值.类型);
                Assert.Equal(110f, 账户.余额, 3);
                Assert.Equal(110f, SQLiteHelper.重要.查找<顾客.账户类>("id", 顾客.id).余额, 3);
                Assert.Equal(-110m, 数据库.默认.ToList<收款记录类>("select * from 收款记录类 where 类型 = '充值负债'").Single(x => x.订单号 == 充值.订单号).金额);
                Assert.Equal(100f, 数据库.默认.查找<顾客>("id", 顾客.id).付款金额总计, 3);

                var 扣款 = 收款(顾客, "扣款", 30);
                Assert.True(收款记录处理队列.播报收款处理(扣款));
                Assert.Equal("余额", 扣款.付款方式);
                Assert.Equal(80f, 账户.余额, 3);

                var 太多 = 收款(顾客, "扣款", 500);
                Assert.True(收款记录处理队列.播报收款处理(太多));
                Assert.Equal("扣款失败", 太多.类型);
                Assert.Equal(0m, 太多.金额);
                Assert.Equal(80f, 账户.余额, 3);
            }
            finally
            {
                配置.def.开启充值活动 = 原来开启;
                充值活动配置.清单.Remove(档位);
            }
        }
    }
}
