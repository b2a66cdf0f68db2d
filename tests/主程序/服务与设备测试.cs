using System;
using System.Drawing;
using System.IO;
using Microsoft.Win32;
using 收钱快报;
using Xunit;

namespace 测试.主程序
{
    [Collection("主程序")]
    public class 服务与设备测试
    {
        readonly 程序实例 程序;
        public 服务与设备测试(程序实例 f) { 程序 = f; }

        [Fact]
        public void 厂商服务器合成的语音能读成声音流()
        {
            var 字节 = 在线服务.取讯飞语音合成文件("收款八元", "0", 50, 50, 60);
            Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(字节, 0, 4));
            var 路径 = Path.Combine(程序.声音目录, "合成测试.wav");
            using (var 流 = 公共语音类.取声音流("收款八元", 路径, new 语音合成人类("0", 60, 50, 50)))
            {
                Assert.NotNull(流);
                Assert.Equal(16000, 流.WaveFormat.SampleRate);
                Assert.True(流.Length > 1000);
            }
        }

        [Fact]
        public void 二维码生成后能识别回原文()
        {
            using (var 图 = (Bitmap)BarQrCodeHelper.生成二维码("wxp://f2f0收款码测试", null, 200, 200))
                Assert.Equal("wxp://f2f0收款码测试", BarQrCodeHelper.DecodeBarQrCode(图));
        }

        [Fact]
        public void 管理员助手写入IE显示JSON的设置()
        {
            Assert.Equal(0, 程序实例.运行("收钱快报需要管理员权限.exe", ""));
            using (var k = Registry.ClassesRoot.OpenSubKey(@"MIME\Database\Content Type\application/json"))
            {
                Assert.Equal("{25336920-03F9-11cf-8FD0-00AA00686F13}", k.GetValue("CLSID"));
                Assert.Equal(0x08000000, (int)k.GetValue("Encoding"));
            }
        }
    }
}
