using System.Drawing;
using System.IO;
using System.Resources;

namespace 微信支付宝收款语音播报.Properties
{
    /// <summary>
    /// 程序资源：从本程序集的嵌入资源读取。
    /// 嵌入资源名 = "微信支付宝收款语音播报.Properties.Resources." + 文件名（含扩展名），
    /// 文件在 Properties/Resources/ 下。
    /// </summary>
    internal class Resources
    {
        private const string 资源名前缀 = "微信支付宝收款语音播报.Properties.Resources.";

        /// <summary>
        /// 打开嵌入资源；找不到时抛出带资源名的异常，便于查出漏嵌的文件
        /// </summary>
        internal static Stream 打开资源(string 文件名)
        {
            Stream 流 = typeof(Resources).Assembly.GetManifestResourceStream(资源名前缀 + 文件名);
            if (流 == null) throw new MissingManifestResourceException("缺少嵌入资源：" + 资源名前缀 + 文件名);
            return 流;
        }

        /// <summary>
        /// 读出图片；复制一份，嵌入资源流随即关闭
        /// </summary>
        private static Bitmap 读图片(string 文件名)
        {
            using (Stream 流 = 打开资源(文件名))
            using (Bitmap 原图 = new Bitmap(流))
                return new Bitmap(原图);
        }

        private static byte[] 读字节(string 文件名)
        {
            using (Stream 流 = 打开资源(文件名))
            using (MemoryStream 内存 = new MemoryStream())
            {
                流.CopyTo(内存);
                return 内存.ToArray();
            }
        }

        #region 语音（16000 Hz 单声道 16 位 PCM 的 WAV，每次取都是新的流）
        internal static Stream tts_0 { get { return 打开资源("tts_0.wav"); } }
        internal static Stream tts_1 { get { return 打开资源("tts_1.wav"); } }
        internal static Stream tts_2 { get { return 打开资源("tts_2.wav"); } }
        internal static Stream tts_3 { get { return 打开资源("tts_3.wav"); } }
        internal static Stream tts_4 { get { return 打开资源("tts_4.wav"); } }
        internal static Stream tts_5 { get { return 打开资源("tts_5.wav"); } }
        internal static Stream tts_6 { get { return 打开资源("tts_6.wav"); } }
        internal static Stream tts_7 { get { return 打开资源("tts_7.wav"); } }
        internal static Stream tts_8 { get { return 打开资源("tts_8.wav"); } }
        internal static Stream tts_9 { get { return 打开资源("tts_9.wav"); } }
        /// <summary>十</summary>
        internal static Stream tts_ten { get { return 打开资源("tts_ten.wav"); } }
        /// <summary>百</summary>
        internal static Stream tts_hundred { get { return 打开资源("tts_hundred.wav"); } }
        /// <summary>千</summary>
        internal static Stream tts_thousand { get { return 打开资源("tts_thousand.wav"); } }
        /// <summary>万</summary>
        internal static Stream tts_ten_thousand { get { return 打开资源("tts_ten_thousand.wav"); } }
        /// <summary>点</summary>
        internal static Stream tts_dot { get { return 打开资源("tts_dot.wav"); } }
        /// <summary>元</summary>
        internal static Stream tts_yuan { get { return 打开资源("tts_yuan.wav"); } }
        /// <summary>支付宝收款</summary>
        internal static Stream tts_success { get { return 打开资源("tts_success.wav"); } }
        /// <summary>微信收款</summary>
        internal static Stream zfsk_online { get { return 打开资源("zfsk_online.wav"); } }
        #endregion

        #region 音效
        internal static Stream 微信扫码音效 { get { return 打开资源("微信扫码音效.wav"); } }
        internal static Stream 微信到账音效 { get { return 打开资源("微信到账音效.wav"); } }
        internal static Stream 提醒音效 { get { return 打开资源("提醒音效.wav"); } }
        #endregion

        #region 字体
        /// <summary>
        /// LED 数码管字体（TTF 文件内容，每次取都是新的数组）
        /// </summary>
        internal static byte[] Ni7seg { get { return 读字节("Ni7seg.ttf"); } }
        #endregion

        #region 图片（首次使用时读取，之后共用同一个）
        private static Bitmap _微信收款助手, _微信支付, _微信, _QQ钱包, _支付宝, _收益增长, _红包, _查找, _保存, _转账, _会员1, _花呗;
        private static Bitmap _微信百万保障, _支付宝资金保障;

        internal static Bitmap 微信收款助手 { get { if (_微信收款助手 == null) _微信收款助手 = 读图片("微信收款助手.png"); return _微信收款助手; } }
        internal static Bitmap 微信支付 { get { if (_微信支付 == null) _微信支付 = 读图片("微信支付.png"); return _微信支付; } }
        internal static Bitmap 微信 { get { if (_微信 == null) _微信 = 读图片("微信.png"); return _微信; } }
        internal static Bitmap QQ钱包 { get { if (_QQ钱包 == null) _QQ钱包 = 读图片("QQ钱包.png"); return _QQ钱包; } }
        internal static Bitmap 支付宝 { get { if (_支付宝 == null) _支付宝 = 读图片("支付宝.png"); return _支付宝; } }
        internal static Bitmap 收益增长 { get { if (_收益增长 == null) _收益增长 = 读图片("收益增长.png"); return _收益增长; } }
        internal static Bitmap 红包 { get { if (_红包 == null) _红包 = 读图片("红包.png"); return _红包; } }
        internal static Bitmap 查找 { get { if (_查找 == null) _查找 = 读图片("查找.png"); return _查找; } }
        internal static Bitmap 保存 { get { if (_保存 == null) _保存 = 读图片("保存.png"); return _保存; } }
        internal static Bitmap 转账 { get { if (_转账 == null) _转账 = 读图片("转账.png"); return _转账; } }
        internal static Bitmap 会员1 { get { if (_会员1 == null) _会员1 = 读图片("会员1.png"); return _会员1; } }
        internal static Bitmap 花呗 { get { if (_花呗 == null) _花呗 = 读图片("花呗.png"); return _花呗; } }

        /// <summary>引导提示：微信 百万保障 的操作截图</summary>
        internal static Bitmap 微信百万保障 { get { if (_微信百万保障 == null) _微信百万保障 = 读图片("微信百万保障.png"); return _微信百万保障; } }
        /// <summary>引导提示：支付宝 资金安全保险 的操作截图</summary>
        internal static Bitmap 支付宝资金保障 { get { if (_支付宝资金保障 == null) _支付宝资金保障 = 读图片("支付宝资金保障.png"); return _支付宝资金保障; } }
        #endregion
    }
}

namespace windows.Properties
{
    /// <summary>
    /// 窗口用的资源：嵌入资源名 = "windows.Properties.Resources." + 文件名，
    /// 文件在 Properties/Resources/windows/ 下。
    /// </summary>
    internal class Resources
    {
        private static Icon _favicon_201802230234064;

        /// <summary>
        /// 窗口图标（16、32、48 三种尺寸）
        /// </summary>
        internal static Icon favicon_201802230234064
        {
            get
            {
                if (_favicon_201802230234064 == null)
                {
                    const string 资源名 = "windows.Properties.Resources.favicon_201802230234064.ico";
                    using (Stream 流 = typeof(Resources).Assembly.GetManifestResourceStream(资源名))
                    {
                        if (流 == null) throw new MissingManifestResourceException("缺少嵌入资源：" + 资源名);
                        _favicon_201802230234064 = new Icon(流);
                    }
                }
                return _favicon_201802230234064;
            }
        }
    }
}
