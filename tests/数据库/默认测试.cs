using System;
using System.IO;
using System.Linq;
using SQLite;
using Xunit;
using 数据库;

namespace 测试.数据库测试
{
    public class 测试记录 : SQLiteHelper.存储类型
    {
        public string 名称 { get; set; }
        public decimal 金额 { get; set; }
    }

    public class 没建表的记录 : SQLiteHelper.存储类型
    {
        public string 名称 { get; set; }
    }

    [Collection("数据库")]
    public class 默认测试
    {
        [Fact]
        public void 打开建表插入查询修改与备份()
        {
            默认.工作文件夹 = Path.Combine(Path.GetTempPath(), "数据库测试" + Guid.NewGuid().ToString("N"));
            默认.打开数据库();
            默认.删除表<测试记录>();
            默认.CreateTables<测试记录>();

            var 记录 = new 测试记录 { 名称 = "张三", 金额 = 12.5m };
            Assert.Equal(1, 默认.保存(记录));
            Assert.NotEqual(0, 记录.编号);
            记录.金额 = 20m;
            默认.保存(记录);
            默认.Set(记录, "名称", "李四");

            var 找到 = 默认.查找<测试记录>("编号", 记录.编号.ToString());
            Assert.Equal("李四", 找到.名称);
            Assert.Equal(20m, 找到.金额);

            Assert.Equal(Path.Combine(默认.工作文件夹, "数据库", "数据库.sqlite"), 默认.立即备份数据库());
            var 备份 = new SQLiteConnection(Path.Combine(默认.工作文件夹, "数据库", "数据库_备份.sqlite"));
            Assert.Equal("李四", 备份.Query<测试记录>("select * from 测试记录").Single().名称);
            备份.Close();
        }

        [Fact]
        public void 导入时主键已有的行跳过_新行带着主键加进来()
        {
            默认.工作文件夹 = Path.Combine(Path.GetTempPath(), "数据库测试" + Guid.NewGuid().ToString("N"));
            默认.打开数据库();
            默认.CreateTables<测试记录>();
            var 原有 = new[] { new 测试记录 { 名称 = "甲" }, new 测试记录 { 名称 = "乙" } };
            默认.InsertAll(原有);
            // 另一份库读出的行：原有的两行（同样的编号）和两行新的
            var 读出 = 原有.Concat(new[] { new 测试记录 { 编号 = 原有[1].编号 + 5, 名称 = "丙" }, new 测试记录 { 编号 = 原有[1].编号 + 6, 名称 = "丁" } }).ToList();
            Assert.Equal(2, 默认.TryInsertAll(读出));
            Assert.Equal(4, 默认.To<int>("select count(*) from 测试记录"));
            Assert.Equal("丙", 默认.查找<测试记录>("编号", (原有[1].编号 + 5).ToString()).名称);
        }

        [Fact]
        public void 另一个连接锁着库时查没有的表_报错而库里的数据还在()
        {
            默认.工作文件夹 = Path.Combine(Path.GetTempPath(), "数据库测试" + Guid.NewGuid().ToString("N"));
            默认.打开数据库();
            默认.CreateTables<测试记录>();
            默认.保存(new 测试记录 { 名称 = "甲" });
            var 另一个 = new SQLiteConnection(Path.Combine(默认.工作文件夹, "数据库", "数据库.sqlite"));
            另一个.Execute("begin exclusive");
            try
            {
                // 查没有的表时要建表，库被锁着建不了：报错，不删库
                Assert.Throws<SQLiteException>(() => 默认.ToList<没建表的记录>("select * from 没建表的记录"));
            }
            finally
            {
                另一个.Execute("rollback");
                另一个.Close();
            }
            Assert.Equal("甲", 默认.查找<测试记录>("名称", "甲").名称);
        }
    }
}
