using System;
using System.Linq;
using 收钱快报;
using Xunit;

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
        }
    }
}
