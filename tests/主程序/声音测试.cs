using System;
using System.IO;
using System.Linq;
using NAudio.Wave;
using 收钱快报;
using 微信支付宝收款语音播报.Properties;
using Xunit;

namespace 测试.主程序
{
    [Collection("主程序")]
    public class 声音测试
    {
        readonly 程序实例 程序;
        public 声音测试(程序实例 f) { 程序 = f; }

        /// <summary>
        /// 等播报队列放完，清掉声卡替身写的文件
        /// </summary>
        void 等安静并清空()
        {
            程序实例.等到(() => 主窗口类.a语音.Queue.IsEmpty && !主窗口类.a语音.正在播放, 60, "播报队列没有放完");
            System.Threading.Thread.Sleep(500);
            foreach (var f in 程序.声音文件()) File.Delete(f);
        }
        static byte[] 声音数据(Stream s)
        {
            using (var r = new WaveFileReader(s))
            {
                var b = new byte[r.Length];
                r.Read(b, 0, b.Length);
                return b;
            }
        }
        /// <summary>
        /// 声卡替身写出的一个 WAV 以这段声音开头，后面只有缓冲补的静音
        /// </summary>
        static bool 是这段声音(string 文件, byte[] 片段)
        {
            var 写出 = 声音数据(File.OpenRead(文件));
            return 写出.Length >= 片段.Length && 写出.Take(片段.Length).SequenceEqual(片段) && 写出.Skip(片段.Length).All(b => b == 0);
        }

        [Fact]
        public void 播放金额按顺序放数字片段()
        {
            等安静并清空();
            语音.播放金额(1250);
            var 应有 = new[] { Resources.tts_ten, Resources.tts_2, Resources.tts_dot, Resources.tts_5, Resources.tts_yuan }.Select(声音数据).ToArray();
            程序实例.等到(() => 程序.声音文件().Length >= 应有.Length && 主窗口类.a语音.Queue.IsEmpty && !主窗口类.a语音.正在播放, 60, "没有放完 12.5 元");
            var 文件 = 程序.声音文件();
            Assert.Equal(应有.Length, 文件.Length);
            for (int i = 0; i < 应有.Length; i++)
                Assert.True(是这段声音(文件[i], 应有[i]), "第" + (i + 1) + "段不对：" + 文件[i]);
        }

        [Fact]
        public void 播报队列把每段话按顺序放出来()
        {
            等安静并清空();
            主窗口类.a语音.添加("微信收款,12.5元");
            程序实例.等到(() => 程序.声音文件().Length >= 2 && 主窗口类.a语音.Queue.IsEmpty && !主窗口类.a语音.正在播放, 60, "没有播报");
            var 文件 = 程序.声音文件();
            foreach (var f in 文件)
                using (var r = new WaveFileReader(f))
                {
                    Assert.Equal(16000, r.WaveFormat.SampleRate);
                    Assert.True(r.Length > 1000, f + " 是空的");
                }
            Assert.Contains(程序.服务器日志, l => l.Contains("语音合成 微信收款"));
        }
    }
}
