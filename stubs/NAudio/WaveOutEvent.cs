// 替身：原程序作者定制过的 NAudio WaveOutEvent（Open/播放/停止），这里没有它的程序集。
// 只写 声音播放类 用到的成员，播放交给 NAudio 的 WaveOutEvent。
using System;
using System.Threading;
using NAudio.Wave;

namespace 收钱快报
{
    public class WaveOutEvent : IDisposable
    {
        NAudio.Wave.WaveOutEvent 输出;
        WaveFormat 格式;
        /// <summary>
        /// -1 为默认输出设备
        /// </summary>
        public int DeviceNumber { get; set; } = -1;
        public PlaybackState PlaybackState => 输出?.PlaybackState ?? PlaybackState.Stopped;
        /// <summary>
        /// 按这个格式打开输出设备，之后播放的声音都是这个格式
        /// </summary>
        public void Open(WaveFormat 格式) => this.格式 = 格式;
        /// <summary>
        /// 播放一段声音，放完（或被 停止）才返回
        /// </summary>
        public void 播放(IWaveProvider 声音)
        {
            if (格式 != null && !声音.WaveFormat.Equals(格式)) throw new ArgumentException("声音格式与打开的格式不同");
            var 放完 = new ManualResetEvent(false);
            Exception 错误 = null;
            输出?.Dispose();
            输出 = new NAudio.Wave.WaveOutEvent { DeviceNumber = DeviceNumber };
            输出.PlaybackStopped += (s, e) => { 错误 = e.Exception; 放完.Set(); };
            输出.Init(声音);
            输出.Play();
            放完.WaitOne();
            if (错误 != null) throw 错误;
        }
        public void 停止() => 输出?.Stop();
        public void Dispose()
        {
            输出?.Dispose();
            输出 = null;
        }
    }
}
