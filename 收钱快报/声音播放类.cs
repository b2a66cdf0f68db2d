/*
 * Wraps an output device opened for one format and exposes the newest instance as def. 自带播放类
 * replaces that instance when a clip's format differs. Its 播放 reports and logs playback errors
 * instead of throwing them.
 */
namespace 收钱快报
{
    using System;
    using static 收钱快报.功能函数;
    using NAudio.Wave;

    /// <summary>
    /// 声音播放类
    /// </summary>
    public class 声音播放类 : WaveOutEvent
    {
        public static 声音播放类 def;
        public WaveFormat 音频格式;

        private 声音播放类(WaveFormat 音频格式)
        {
            def = this;
            if (null == 音频格式) 音频格式 = 公共语音类.默认音频格式;
            this.音频格式 = 音频格式;
            this.DeviceNumber = 主窗口类.软件设置.扬声器DeviceId;
            this.Open(音频格式);
        }

        public static 声音播放类 创建(WaveFormat 音频格式)
        {
            var c = new 声音播放类(音频格式);
            return c;
        }

        /// <summary>
        /// Declared with new, so it catches errors only when called through a 声音播放类 reference.
        /// </summary>
        public new void 播放(IWaveProvider s)
        {
            try
            {
                base.播放(s);
            }
            catch (Exception e)
            {
                公共功能.提示(e.ToString());
                公共功能.记录异常(e);
            }
        }
    }
}
