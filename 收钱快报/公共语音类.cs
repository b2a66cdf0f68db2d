/*
 * Turns text into queued speech and plays it. 公共语音类 holds the shared default PCM format and the
 * synthesis step, which fetches audio bytes, stores them in a cache file and returns a reader over
 * an in-memory copy. 自带播放类 splits text at punctuation and applies replacement rules. It resolves
 * each phrase to a cached handle, either by loading the cache file or by starting a background
 * synthesis, and enqueues that handle. Its queue handler waits for the audio, plays it through
 * 声音播放类.def, and falls back to recorded clips when no audio arrives. Every call on an instance
 * shares the handle list 路径to句柄 and the one synthesis thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using 收钱快报;
using 微信支付宝收款语音播报.Properties;
using static 收钱快报.功能函数;
using SQLite;
using 收钱快报.窗口.控件;

namespace 收钱快报
{
    /// <summary>
    /// 移动语音类
    /// </summary>
    public static class 公共语音类
    {
        #region 语音播放
        public static 音量控制类.IInterface 音量控制器1;
        /// <summary>
        /// Created on first read and reused after that.
        /// </summary>
        public static 音量控制类.IInterface 音量控制器 { get { if (null == 音量控制器1) { 音量控制器1 = 音量控制类.创建(); } return 音量控制器1; } }
        #endregion
        #region 语音合成
        /// <summary>默认音频格式</summary>
        public static WaveFormat 默认音频格式 = WaveFormat.CreateCustomFormat(WaveFormatEncoding.Pcm, 16000, 1, 32000, 2, 16);

        /// <summary>
        /// 批量转换音频
        /// </summary>
        /// <param name="目录"></param>
        /// <param name="输出目录"></param>
        public static void 批量wav音频转换(string 目录, string 输出目录)
        {
            // Only .wav files directly inside 目录 are converted, and each keeps its file name. 输出目录
            // is not created here.
            string[] fileEntries = Directory.GetFiles(目录, "*.wav");
            foreach (string item in fileEntries)
            {
                var reader = new WaveFileReader(item);
                var filename = Path.Combine(输出目录, Path.GetFileName(item));
                转换为默认音频格式(reader, filename);
            }
        }
        /// <summary>
        /// 转换音频
        /// </summary>
        /// <param name="reader">音频输入</param>
        /// <param name="filename">转换后的音频输出</param>
        public static void 转换为默认音频格式(WaveFileReader reader, string filename)
        {
            // The conversion stream resamples and re-encodes to 16 kHz, mono, 16-bit PCM, and the
            // whole result is then written as one WAV file.
            var stream = new WaveFormatConversionStream(默认音频格式, reader);
            WaveFileWriter.CreateWaveFile(filename, stream);
        }

        /// <summary>
        ///  取声音流
        /// </summary>
        /// <param name="s"></param>
        /// <param name="声音路径"></param>
        /// <returns></returns>
        public static WaveStream 取声音流(string s, string 声音路径, 语音合成人类 语音合成人)
        {
            byte[] bs;
            try
            {
                // A speaker with no 合成方法 uses the online synthesis call with its name, speed,
                // pitch and volume. Otherwise its own delegate produces the bytes. Any exception
                // or null result returns null, which leaves the caller's handle without sound.
                if (null == 语音合成人.合成方法)
                    bs = 在线服务.取讯飞语音合成文件
                     (s, 语音合成人.名称, 语音合成人.语速, 语音合成人.音调, 语音合成人.音量);
                else bs = 语音合成人.合成(s);
                if (null == bs) return null;
            }
            catch (Exception)
            {
                return null;
            }

            // Writing the cache file is best effort. A failure is swallowed and the audio is still
            // returned from memory.
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(声音路径));

                File.WriteAllBytes(声音路径, bs);
            }
            catch (Exception) { }
            // The reader wraps the byte array, not the file, so the cache file is not held open.
            return new WaveFileReader(new MemoryStream(bs));
        }
        #endregion
    }

    /// <summary>
    /// 播放队列处理类
    /// </summary>
    public class 自带播放类 : 处理队列<自带播放类.string_Stream>
    {
        /// <summary>
        /// 取句柄
        /// </summary>
        /// <param name="声音路径"></param>
        /// <returns></returns>
        public string_Stream 路径转声音句柄(string 声音路径)
        {
            // Handles are cached per path and found by linear search. A handle that already has
            // sound is returned as is, and one without sound gets another attempt at loading its
            // file.
            var sp = 路径to句柄.Find(a => a.name == 声音路径);
            if (null == sp)
            {
                sp = new string_Stream { name = 声音路径 };
                路径to句柄.Add(sp);
            }
            else if (null != sp.sound) return sp;
            if (File.Exists(声音路径))
            {
                // The whole file is read into memory so the reader does not keep it locked, which
                // lets 处理 delete it after a playback failure.
                sp.sound = new WaveFileReader(new MemoryStream(File.ReadAllBytes(声音路径)));
                return sp;
            }
            // A missing file still returns the cached handle, with sound null. Callers test
            // sp.sound to decide whether to synthesize.
            return sp;
        }

        /// <summary>
        ///  根据字符串取句柄
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string_Stream 取声音句柄(string s)
        {
            string 声音路径 = 语音合成人.取声音路径(s);
            string_Stream sp = 路径转声音句柄(声音路径);
            if (null == sp.sound)
            {
                // Only one synthesis runs at a time. The previous one gets up to 5 seconds to
                // finish and is aborted if it is still running. The calling thread blocks during
                // that wait.
                if (!合成线程.Join(new TimeSpan(0, 0, 5)))
                {
                    try { 合成线程.Abort(); }
                    catch (Exception) { }
                }
                // The handle is returned and queued at once. The background thread fills sp.sound
                // later, and 处理 polls until the sound appears.
                合成线程 = 后台线程(() => { try { sp.sound = 公共语音类.取声音流(s, sp.name, 语音合成人); } catch (Exception) { } });
            }
            return sp;
        }

        /// <summary>
        /// 添加已打开的声音
        /// </summary>
        /// <param name="player"></param>
        public void 添加(WaveFileReader player)
        {
            // This handle has no name, so it is not in the path cache and the name fallback in 处理
            // cannot identify it.
            this.添加(new string_Stream { sound = player });
        }
        /// <summary>
        /// 添加声音文件
        /// </summary>
        /// <param name="文件路径"></param>
        public void 添加文件(string 文件路径)
        {
            var sp = this.路径转声音句柄(文件路径);
            // A file that does not exist leaves the handle without sound, so nothing is queued for
            // it.
            if (null != sp.sound) this.添加(sp);
        }

        /// <summary>
        /// Path cache of handles, searched by name. An entry is removed only when playing its sound
        /// throws.
        /// </summary>
        List<string_Stream> 路径to句柄 = new List<string_Stream>(50);
        /// <summary>
        /// Built once from 标点符号, its full-width forms and 。, and used by 添加(string) to cut text
        /// into phrases.
        /// </summary>
        private static char[] 分割符号s = 生成标点符号ds();
        #region 语音合成
        /// <summary>
        /// 当前语音合成人
        /// </summary>
        public 语音合成人类 语音合成人 = new 语音合成人类(
            Settings.Default.播报人,
            Settings.Default.合成参数_音量,
            Settings.Default.语音播报音调,
            Settings.Default.语音播报语速);
        private 语音合成人类 默认语音合成人 = new 语音合成人类("0", 60, 50, 50);
        /// <summary>
        /// 预加载线程
        /// </summary>
        private Thread 合成线程 = 后台线程(() => { });
        #endregion


        [DllImport("winmm.dll")]
        public static extern bool PlaySound(
                        [MarshalAs(UnmanagedType.LPWStr)]
                  String Filename,
            Int32 Mod,
            Int32 Flags
        );

        [DllImport("winmm.dll")]
        private static extern int mciSendString(String lpszCommand, StringBuilder returnString, int bufferSize, IntPtr hwndCallback);
        #region 播放队列
        /// <summary>
        /// The space is included, so words separated by spaces become separate phrases.
        /// </summary>
        const string 标点符号 = " !@#$%^&*(),/?\"';{}[]|";
        private static char[] 生成标点符号ds()
        {
            string s = 标点符号 + 文本.半角转全角标点符号(标点符号);
            s += "。";
            return s.ToCharArray();
        }
        /// <summary>
        /// 替换语音方案
        /// <para>语音替换与被替换s每次替换一个后，检查文本是否改变，如果改变返回true</para>
        /// </summary>
        /// <param name="短语"></param>
        /// <returns>没有播放，null,完成播放返回原字符串 正在继续播放返回修改后字符串</returns>
        private string 匹配替换(string 短语)
        {
            try
            {
                // Rules are tried in order and at most one is applied. For each rule an exact
                // whole-phrase match is checked first, then a substring match unless the rule is
                // whole-sentence only.
                foreach (var 语音 in 替换语音.语音替换与被替换s)
                {
                    if (短语 == 语音.被替换的文本)
                    {
                        // Returning null tells 添加短语 that nothing else needs queuing, because the
                        // recorded file was queued here.
                        if (语音.用录制好的声音文件替换)
                        {
                            this.添加文件(语音.用于替换的文本);
                            return null;
                        }
                        短语 = 语音.用于替换的文本;
                        break;
                    }
                    if (!语音.匹配整句
                         && 文本.is非空(语音.被替换的文本)
                         && 短语.Contains(语音.被替换的文本)
                         )
                    {
                        if (语音.用录制好的声音文件替换)
                        {
                            // Example with 被替换的文本 "收款": "收款12元收款" splits into "", "12元" and "".
                            // The queue gets the file, then 12元, then the file. Each separator
                            // becomes the file, text between separators is synthesized, and an
                            // empty last piece is skipped.
                            var ws = 短语.Split(new string[] { 语音.被替换的文本 }, StringSplitOptions.None);
                            for (int i = 0; i < ws.Length - 1; i++)
                            {
                                var w = ws[i];
                                if (w == "") this.添加文件(语音.用于替换的文本);
                                else
                                {
                                    this.添加金额短语(w);
                                    this.添加文件(语音.用于替换的文本);
                                }
                            }
                            if (ws[ws.Length - 1] != "") this.添加金额短语(ws[ws.Length - 1]);
                            return null;
                        }
                        // A text rule replaces every occurrence, and the changed phrase is
                        // returned for synthesis.
                        短语 = 短语.Replace(语音.被替换的文本, 语音.用于替换的文本);
                        break;
                    }
                }
            }
            catch (ThreadAbortException) { }
            catch (Exception e)
            {
                公共功能.记录异常(e);
            }
            // After a logged error, the phrase is returned as changed so far, so it is still
            // spoken.
            return 短语;
        }

        private static void 统计语音短语次数(string 短语)
        {
            try
            {
                var b = 语音.新的语音统计s.Find(a => a.语音文本 == 短语);
                if (null == b)
                {
                    b = new 语音.语音统计 { 语音文本 = 短语 };
                    语音.新的语音统计s.Add(b);
                    // When the 21st distinct phrase is added, the whole list is written to the
                    // database and replaced with a new one.
                    if (语音.新的语音统计s.Count > 20) 语音.保存新的语音统计s();
                }
                b.次数 += 1;
            }
            catch (Exception e)
            {
                公共功能.记录异常(e);
            }
        }

        /// <summary>
        /// 添加语音到播放队列
        /// </summary>
        /// <param name="短语"></param>
        public void 添加金额短语(string 短语)
        {
            // When announcements are off, the phrase is dropped before any synthesis starts.
            if (!Settings.Default.is语音播报) return;
            string_Stream sp = this.取声音句柄(短语);
            if (null == sp) return;

            this.添加(sp);
        }


        /// <summary>
        /// 添加语音短语到播放队列
        /// </summary>
        /// <param name="原短语"></param>
        public void 添加短语(string 原短语)
        {
            // Empty or whitespace-only phrases are ignored and not counted.
            原短语 = 原短语.Trim();
            if (原短语 == "") return;
            string 短语 = this.匹配替换(原短语);
            if (文本.is非空(短语)) 添加金额短语(短语);
            // The count uses the trimmed original text, even when a rule replaced it or queued a
            // recorded file.
            统计语音短语次数(原短语);
        }

        /// <summary>
        /// 添加语音字符串到缓存队列
        /// </summary>
        /// <param name="content"></param>
        public void 添加(string 原短语)
        {
            if (null == 原短语) return;
            // Example: "收款。12元" splits at 。 into "收款" and "12元". Empty pieces between adjacent
            // marks are dropped.
            string[] 短语分割 = 原短语.Split(分割符号s, StringSplitOptions.RemoveEmptyEntries);

            foreach (string 单词 in 短语分割)
            {
                添加短语(单词);
            }
        }
        
        #endregion
        #region 声音播放类

        /// <summary>
        /// 是否在播放中
        /// </summary>
        public bool 正在播放 { get { return (声音播放类.def?.PlaybackState == PlaybackState.Playing); } }

        /// <summary>
        /// Clears the queued items through the base class and also stops current playback. This
        /// method hides the base 清空 rather than overriding it.
        /// </summary>
        public bool 清空()
        {
            bool a = base.清空();
            声音播放类.def?.停止();
            return a;
        }

        /// <summary>
        /// 当前的播放实例
        /// </summary>
        public class string_Stream
        {
            /// <summary>
            /// Cache file path of the phrase. It is null for readers added directly.
            /// </summary>
            public string name;
            /// <summary>
            /// Null until it is loaded from the file or filled by the synthesis thread.
            /// </summary>
            public WaveStream sound;
        }
        /// <summary>
        /// 播放指定音频
        /// </summary>
        /// <param name="sp"></param>
        private void 播放(WaveStream sp)
        {
            if (null == sp) return;
            // Rewinds first, because the same reader is replayed each time its phrase or clip is
            // queued again.
            sp.Position = 0L;
            // The output device is opened for one format. A clip in another format disposes it and
            // creates a new device, which replaces 声音播放类.def.
            if (!sp.WaveFormat.Equals(声音播放类.def.音频格式))
            {
                声音播放类.def.Dispose();
                声音播放类.创建(sp.WaveFormat);
            }
            声音播放类.def.播放(sp);
        }

        public override void 暂停处理()
        {
            // Releases the output device while the queue is idle, and 开始处理 creates a new one.
            声音播放类.def?.Dispose();
            base.暂停处理();
        }
        public override void 开始处理()
        {
            try
            {
                // Opens the device in the format of the first queued item so that item needs no
                // reopening. A null format falls back to the default format inside 声音播放类.
                队列.TryPeek(out var s); 声音播放类.创建(s.sound?.WaveFormat);
            }
            catch (Exception e)
            {
                公共功能.记录异常(e);
            }
            base.开始处理();
        }
        /// <summary>
        /// 播放
        /// </summary>
        /// <param name="sp"></param>
        public override void 处理(string_Stream sp)
        {
            try
            {
                // Waits up to 500 × 10 ms, about 5 seconds, for background synthesis to fill
                // sp.sound.
                for (int i = 0; i < 500; i++)
                {
                    if (null != sp.sound)
                    {
                        try
                        {
                            // While announcements are off, queued items are skipped without
                            // playing.
                            if (!Settings.Default.is语音播报) return;
                            播放(sp.sound); return;
                        }
                        catch (Exception e)
                        {
                            // A failed playback drops the handle from the cache and deletes its
                            // file, so the phrase is synthesized afresh when queued again. Control
                            // then falls through to the fallback below.
                            路径to句柄.Remove(sp);
                            公共功能.记录异常(new Exception(Settings.Default.播报人 + ":" + sp.name, e));
                            try
                            {
                                File.Delete(sp.name);
                            }
                            catch (Exception) { }

                        }
                        break;
                    }
                    Thread.Sleep(10);
                }

                //播报旧金额

                string a = Path.GetFileNameWithoutExtension(sp.name);
                // Fallback when no sound is available. The names 微信收款 and 支付宝收款 play the recorded
                // clips. Any other name is parsed by 文本到正金额 and, if not negative, spoken from its
                // value in cents: e.g. 12.5 becomes 1250 cents.
                if (a == "微信收款") 播放(语音.微信到账);
                else if (a == "支付宝收款") 播放(语音.支付宝到账);
                else
                {
                    float 单位转为元 = (float)收款播报.微信消息处理类.文本到正金额(a);
                    if (单位转为元 >= 0) 语音.播放金额((long)Math.Round(单位转为元 * 100d));
                    else { }
                }
                // This prompt appears after every fallback, whether or not anything was spoken.
                主窗口类.提示("在线合成语音失败,可设置语音解决");
            }
            catch (ThreadAbortException) { }
            catch (Exception e)
            {
                公共功能.记录异常(e);
                主窗口类.提示(e.Message);
                // After an unexpected error, the speaker is rebuilt from the current settings.
                语音合成人 = new 语音合成人类(Settings.Default.播报人, Settings.Default.合成参数_音量, Settings.Default.语音播报音调, Settings.Default.语音播报语速);
            }


        }
        #endregion
    }
}
