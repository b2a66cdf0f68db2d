using System;
using System.IO;
using System.Linq;

namespace 收钱快报
{
    /// <summary>
    /// 语音合成的发音人：名称，语速、音调、音量（0–100，50 为正常）。
    /// 没有设置 合成方法 时由服务器合成（在线服务.取讯飞语音合成文件），得到 WAV 字节
    /// </summary>
    public class 语音合成人类
    {
        /// <summary>
        /// 发音人名称（设置 播报人；"0" 是默认发音人）
        /// </summary>
        public string 名称;
        public int 音量, 音调, 语速;

        /// <summary>
        /// 本机的合成方法（文本 → WAV 字节）；为 null 时由服务器合成
        /// </summary>
        public Func<string, byte[]> 合成方法;

        public 语音合成人类(string 名称, int 音量, int 音调, int 语速)
        {
            this.名称 = 名称;
            this.音量 = 音量;
            this.音调 = 音调;
            this.语速 = 语速;
        }

        /// <summary>
        /// 合成文本，返回 WAV 字节
        /// </summary>
        public byte[] 合成(string 文本)
            => 合成方法 != null ? 合成方法(文本) : 在线服务.取讯飞语音合成文件(文本, 名称, 语速, 音调, 音量);

        /// <summary>
        /// 缓存文件放在 .\用于程序加速(可删除)\语音\ 下：默认发音人（"0"，音量 60、音调 50、语速 50）直接放在这里，
        /// 其它发音人或参数放在子文件夹“名称_音量_音调_语速”里。文件名是文本（不能用在文件名里的字符换成 _）加 .wav
        /// </summary>
        public string 取声音路径(string 文本)
        {
            var 目录 = Path.Combine(".", "用于程序加速(可删除)", "语音");
            if (!(名称 == "0" && 音量 == 60 && 音调 == 50 && 语速 == 50))
                目录 = Path.Combine(目录, 安全文件名(名称 + "_" + 音量 + "_" + 音调 + "_" + 语速));
            return Path.Combine(目录, 安全文件名(文本) + ".wav");
        }

        static readonly char[] 不能用的字符 = Path.GetInvalidFileNameChars().Union("\\/:*?\"<>|").ToArray();

        static string 安全文件名(string s)
        {
            var cs = (s ?? "").ToCharArray();
            for (int i = 0; i < cs.Length; i++)
                if (不能用的字符.Contains(cs[i]))
                    cs[i] = '_';
            return new string(cs);
        }
    }
}
