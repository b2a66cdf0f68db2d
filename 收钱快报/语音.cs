/*
 * Holds the fixed announcement clips, phrase usage counts and control of other media players.
 * Phrase counts collect in 新的语音统计s and are merged into the database table. Before an announcement,
 * media already playing can be paused with a simulated key press and resumed afterwards. 播放金额
 * turns an amount in cents into a sequence of digit and unit clips queued on 主窗口类.a语音.
 */
using NAudio.Wave;
using SQLite;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using 收钱快报;
using 收钱快报.窗口;
using 收钱快报.窗口.控件;
using 微信支付宝收款语音播报.Properties;

namespace 收钱快报
{
    /// <summary>
    /// 语音播报模块类
    /// </summary>
    public class 语音
    {
        /// <summary>
        /// 是否已经暂停了其他播放器播放音乐
        /// </summary>
        public static bool 已暂停其它软件;

        public class 语音统计
        {
            [PrimaryKey]
            public string 语音文本 { get; set; }
            public int 次数 { get; set; }
        }

        public static List<语音统计> 新的语音统计s = new List<语音统计>();
        internal static void 保存新的语音统计s()
        {
            // 表不存在时先建上（没有别处建 语音统计 表）
            数据库.默认.CreateTables<语音统计>();
            // The list is swapped for a fresh one before writing, so phrases counted during the
            // save go into the next batch.
            var lists = 新的语音统计s;
            新的语音统计s = new List<语音统计>(20);
            foreach (var item in lists)
            {
                语音统计 a = null;
                try
                {
                    // A lookup that throws is treated as not found, so the item is inserted.
                    a = 数据库.默认.查找<语音统计>("语音文本", item.语音文本);
                }
                catch (Exception)
                {
                }
                if (null == a)
                {
                    数据库.默认.Insert(item);
                }
                else
                {
                    // An existing row adds the pending count: e.g. 3 stored plus 2 pending saves
                    // 5.
                    a.次数 += item.次数;
                    数据库.默认.Update(a);
                }
            }
        }

        public static List<语音统计> 语音统计s()
        {
            // Pending counts are flushed first, so the returned list includes them.
            保存新的语音统计s();
            return 数据库.默认.ToListAll<语音统计>();
        }

        #region 播放音频
        /// <summary>
        /// Each index equals its digit, and element 0 is also stored in 零. 零 has no initializer of
        /// its own, so this assignment is not overwritten.
        /// </summary>
        public static WaveFileReader[] 数字声音 = {
            零 = new WaveFileReader(Resources.tts_0),
            new WaveFileReader(Resources.tts_1),
            new WaveFileReader(Resources.tts_2),
            new WaveFileReader(Resources.tts_3),
            new WaveFileReader(Resources.tts_4),
            new WaveFileReader(Resources.tts_5),
            new WaveFileReader(Resources.tts_6),
            new WaveFileReader(Resources.tts_7),
            new WaveFileReader(Resources.tts_8),
            new WaveFileReader(Resources.tts_9),
        };
        public static WaveFileReader 扫码音效 = new WaveFileReader(Resources.微信扫码音效);
        public static WaveFileReader 到账音效 = new WaveFileReader(Resources.微信到账音效);
        public static WaveFileReader 提醒音效 = new WaveFileReader(Resources.提醒音效);
        public static WaveFileReader 零;
        public static WaveFileReader 元 = new WaveFileReader(Resources.tts_yuan);
        public static WaveFileReader 十 = new WaveFileReader(Resources.tts_ten);
        public static WaveFileReader 百 = new WaveFileReader(Resources.tts_hundred);
        public static WaveFileReader 千 = new WaveFileReader(Resources.tts_thousand);
        public static WaveFileReader 万 = new WaveFileReader(Resources.tts_ten_thousand);
        public static WaveFileReader 点 = new WaveFileReader(Resources.tts_dot);
        public static WaveFileReader 支付宝到账 = new WaveFileReader(Resources.tts_success);
        public static WaveFileReader 微信到账 = new WaveFileReader(Resources.zfsk_online);
        #endregion
        #region 播放控制
        public static void 继续播放其它软件()
        {
            // Sends the toggle only if this program paused the other player, and only once.
            if (已暂停其它软件)
            {
                暂停或继续播放其它软件();
                已暂停其它软件 = false;
            }
        }
        public static void 暂停播放其它软件()
        {
            try
            {
                // Pauses only when audio is already audible (peak above 0.01), so the toggle key
                // does not start a player that was stopped.
                if (!已暂停其它软件
                    && 音量控制类.获取音量峰值() > 0.01
                    )
                {
                    暂停或继续播放其它软件();
                    已暂停其它软件 = true;
                }
            }
            catch (Exception) { }
        }
        private static void 暂停或继续播放其它软件()
        {
            // One key press both pauses and resumes, so 已暂停其它软件 keeps the presses paired.
            if (Settings.Default.快捷键方法) Win32API.模拟组合按键(Settings.Default.Ctrl, Settings.Default.Alt, Settings.Default.Shift, Settings.Default.key);
            else Win32API.模拟暂停按键();
        }

        #endregion

        #region 语音播报
        public static void 播报微信收款()
        {
            主窗口类.a语音.添加(微信到账);
        }

        public static void 播报支付宝收款()
        {
            主窗口类.a语音.添加(支付宝到账);
        }

        /// <summary>
        /// 播放语音金额
        /// </summary>
        /// <param name="余额">播放此数字的中文金额 (单位：分)</param>
        public static void 播放金额(long 余额)
        {
            // The amount is in cents, where 1 = 0.01 yuan. Zero is spoken as 零元.
            if (余额 == 0)
            {
                主窗口类.a语音.添加(零);
                主窗口类.a语音.添加(元);
                return;
            }
            else if (余额 < 0)
            {
                余额 = -余额;
                // The sign is queued as text and goes through synthesis like any other phrase.
                主窗口类.a语音.添加("负");
            }
            {
                long a;
                // 播报零 marks a zero digit that follows a spoken higher digit, so the next nonzero
                // digit gets one 零 before it. 大于零 records that some digit has been spoken.
                bool 播报零 = false;
                bool 大于零 = false;

                // From 1000000 cents (10,000 yuan), the part above the thousands is read as a
                // count of 万: the 千万, 百万, 十万 and 万 digits, then the 万 clip. Amounts of 10000000000
                // cents (100,000,000 yuan) or more are not spoken.
                if (余额 >= 1000000)
                {
                    if (余额 >= 10000000000) return;

                    a = 余额 / 1000000000;
                    if (0 != a)
                    {
                        大于零 = true;
                        主窗口类.a语音.添加(数字声音[a]);
                        主窗口类.a语音.添加(千);
                        余额 %= 1000000000;
                    }
                    else if (大于零) 播报零 = true;


                    a = 余额 / 100000000;
                    if (0 != a)
                    {
                        if (播报零)
                        {
                            主窗口类.a语音.添加(零);
                            播报零 = false;
                        }
                        大于零 = true;
                        主窗口类.a语音.添加(数字声音[a]);
                        主窗口类.a语音.添加(百);
                        余额 %= 100000000;
                    }
                    else if (大于零) 播报零 = true;

                    a = 余额 / 10000000;
                    if (0 != a)
                    {
                        if (播报零)
                        {
                            主窗口类.a语音.添加(零);
                            播报零 = false;
                        }
                        // A leading 1 in a tens place is dropped, so 100000 yuan reads 十万, not
                        // 一十万.
                        if (1 != a || 大于零) 主窗口类.a语音.添加(数字声音[a]);
                        大于零 = true;
                        主窗口类.a语音.添加(十);
                        余额 %= 10000000;
                    }
                    else if (大于零) 播报零 = true;

                    a = 余额 / 1000000;
                    if (0 != a)
                    {
                        if (播报零)
                        {
                            主窗口类.a语音.添加(零);
                            播报零 = false;
                        }
                        大于零 = true;
                        主窗口类.a语音.添加(数字声音[a]);
                        余额 %= 1000000;
                    }
                    主窗口类.a语音.添加(万);

                }

                // Example: 100500 yuan is 10050000 cents. The branch above speaks 十万, the zero
                // thousands digit sets 播报零, and the 5 hundreds give 零五百, ending in 十万零五百元.
                a = 余额 / 100000;
                if (0 != a)
                {
                    if (播报零)
                    {
                        主窗口类.a语音.添加(零);
                        播报零 = false;
                    }
                    大于零 = true;
                    主窗口类.a语音.添加(数字声音[a]);
                    主窗口类.a语音.添加(千);
                    余额 %= 100000;
                }
                else if (大于零) 播报零 = true;



                a = 余额 / 10000;
                if (0 != a)
                {
                    if (播报零)
                    {
                        主窗口类.a语音.添加(零);
                        播报零 = false;
                    }
                    大于零 = true;
                    主窗口类.a语音.添加(数字声音[a]);
                    主窗口类.a语音.添加(百);
                    余额 %= 10000;
                }
                else if (大于零) 播报零 = true;



                a = 余额 / 1000;
                if (0 != a)
                {
                    if (播报零)
                    {
                        主窗口类.a语音.添加(零);
                        播报零 = false;
                    }
                    // Same tens rule as above: 1200 cents reads 十二元.
                    if (1 != a || 大于零) 主窗口类.a语音.添加(数字声音[a]);
                    大于零 = true;
                    主窗口类.a语音.添加(十);
                    余额 %= 1000;
                }
                else if (大于零) 播报零 = true;

                // A zero units digit sets no 播报零, so nothing is added before 点 or 元.
                a = 余额 / 100;
                if (0 != a)
                {
                    if (播报零)
                    {
                        主窗口类.a语音.添加(零);
                        播报零 = false;
                    }
                    大于零 = true;
                    主窗口类.a语音.添加(数字声音[a]);
                    余额 %= 100;
                }

                // Jiao and fen follow 点: 1205 cents gives 十二点零五元, and 5 cents gives 零点零五元.
                if (0 != 余额)
                {
                    if (!大于零) 主窗口类.a语音.添加(零);

                    主窗口类.a语音.添加(点);

                    a = 余额 / 10;
                    if (0 != a)
                    {
                        主窗口类.a语音.添加(数字声音[a]);
                        余额 %= 10;
                    }
                    else 主窗口类.a语音.添加(零);

                    if (0 != 余额) 主窗口类.a语音.添加(数字声音[余额]);
                }

                主窗口类.a语音.添加(元);
            }
        }
        #endregion
    }
}
