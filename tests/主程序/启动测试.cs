using System;
using System.IO;
using System.Linq;
using 收钱快报;
using Xunit;

namespace 测试.主程序
{
    [Collection("主程序")]
    public class 启动测试
    {
        readonly 程序实例 程序;
        public 启动测试(程序实例 f) { 程序 = f; }

        [Fact]
        public void 启动后主窗口登录为免费版()
        {
            // 启动时标题是“收钱快报 v版本”；免费版登录后程序把标题换成分享地址
            var 标题 = 程序实例.界面(() => 主窗口类.Def.Text);
            Assert.True(标题 == "收钱快报 v" + 在线服务.软件版本号 || 标题.StartsWith("收钱快报:"), 标题);
            Assert.True(在线服务.登陆值.使用期 < TimeSpan.Zero);
            程序实例.等到(() => 主窗口类.Def.收款语音托盘 != null, 30, "没有托盘图标");
            Assert.Same(主窗口类.Def.退出, 主窗口类.Def.收款语音托盘.ContextMenuStrip);
            // 登录与检查更新用的版本号是程序写明的版本
            程序实例.等到(() => 程序实例.界面(() => 主窗口类.Def.label版本号.Text) == "版本号:" + 软件运行.版本号, 30, "没有显示版本号 " + 软件运行.版本号);
            Assert.Equal(1052357, 在线服务.版本号);
        }

        [Fact]
        public void 微信收款消息存为收款记录并带免费版提示()
        {
            Assert.Equal(0, 程序实例.运行("微信钩子.exe", "登录 wxid_shoptest01 shoptest01 测试小店"));
            // 新登录的微信要在微信列表里打开收款监控
            程序实例.等到(() => 微信.微信账号信息s.Any(a => a.wxid == "wxid_shoptest01"), 30, "没有记下登录的微信");
            微信.微信账号信息s.First(a => a.wxid == "wxid_shoptest01").监控收款 = true;
            Assert.Equal(0, 程序实例.运行("微信钩子.exe", "--账号=wxid_shoptest01 到账 12.5 wxid_payer001 张三 420000000001"));
            收款记录类 记录 = null;
            程序实例.等到(() => (记录 = 数据库.默认.ToList<收款记录类>("select * from 收款记录类 where 金额 = 12.5").FirstOrDefault()) != null, 30, "没有存下收款记录");
            Assert.Contains("微信", 记录.类型);
            Assert.Equal("张三", 记录.付款方昵称);
            程序实例.等到(() => 程序.服务器日志.Any(l => l.Contains("语音合成 免费版")), 30, "播报里没有免费版提示");
        }
    }
}
