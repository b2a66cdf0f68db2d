// 厂商云服务器的替身：语音合成（代替厂商转发的讯飞语音）。
// 用 espeak-ng 的 cmn-latn-pinyin 声音读中文（cmn 声音会把不少汉字读成英文），再用 sox 转成客户端要的格式：
// 16 kHz、单声道、16 位 PCM 的 WAV。阿拉伯数字先改写成汉字读法（12.5 → 十二点五），espeak-ng 会漏读小数点。
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.ServiceModel;

namespace 供应商服务器
{
    static class 语音合成
    {
        const string 声音 = "cmn-latn-pinyin";
        /// <summary>
        /// 发音人不是默认的 "0" 时，按名称选一个 espeak-ng 的声音变体
        /// </summary>
        static readonly string[] 变体s = { "m1", "m2", "m3", "m4", "f1", "f2", "f3", "f4" };
        static readonly TimeSpan 超时 = TimeSpan.FromSeconds(30);

        /// <summary>
        /// 合成文本，返回 WAV 字节。语速、音调、音量是 0–100（50 为正常）
        /// </summary>
        public static byte[] 合成(string 文本, string 发音人, int 语速, int 音调, int 音量)
        {
            var 读法 = 数字读法(文本 ?? "").Trim();
            if (读法 == "")
                throw new FaultException("没有要合成的文本");
            var 临时 = Path.Combine(Path.GetTempPath(), "供应商服务器语音_" + Guid.NewGuid().ToString("N"));
            var 原始 = 临时 + "_espeak.wav";
            var 结果 = 临时 + ".wav";
            try
            {
                var 参数 = "-v " + 选声音(发音人)
                         + " -s " + (80 + 限制(语速, 0, 100) * 2)
                         + " -p " + 限制(音调, 0, 99)
                         + " -a " + 限制(音量 * 2, 0, 200)
                         + " -w \"" + 原始 + "\" --stdin";
                运行("espeak-ng", 参数, Encoding.UTF8.GetBytes(读法));
                运行("sox", "-V1 \"" + 原始 + "\" -r 16000 -c 1 -b 16 -e signed-integer \"" + 结果 + "\"", null);
                return File.ReadAllBytes(结果);
            }
            finally
            {
                foreach (var f in new[] { 原始, 结果 })
                    try { File.Delete(f); } catch (Exception) { }
            }
        }

        static string 选声音(string 发音人)
        {
            if (string.IsNullOrEmpty(发音人) || 发音人 == "0")
                return 声音;
            int 和 = 0;
            foreach (var c in 发音人)
                和 = (和 * 31 + c) & 0x7fffffff;
            return 声音 + "+" + 变体s[和 % 变体s.Length];
        }

        static int 限制(int v, int 最小, int 最大) => Math.Min(Math.Max(v, 最小), 最大);

        static void 运行(string 程序, string 参数, byte[] 输入)
        {
            var 信息 = new ProcessStartInfo(程序, 参数)
            {
                UseShellExecute = false,
                RedirectStandardInput = 输入 != null,
                RedirectStandardError = true,
                CreateNoWindow = true,
            };
            using (var p = Process.Start(信息))
            {
                var 错误 = p.StandardError.ReadToEndAsync();
                if (输入 != null)
                {
                    p.StandardInput.BaseStream.Write(输入, 0, 输入.Length);
                    p.StandardInput.Close();
                }
                if (!p.WaitForExit((int)超时.TotalMilliseconds))
                {
                    try { p.Kill(); } catch (Exception) { }
                    throw new TimeoutException(程序 + " 超时");
                }
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new InvalidOperationException(程序 + " 出错(" + p.ExitCode + "):" + 错误.Result.Trim());
            }
        }

        #region 数字读法
        const string 数字 = "零一二三四五六七八九";
        static readonly string[] 大单位 = { "", "万", "亿", "万亿" };
        static readonly string[] 位单位 = { "千", "百", "十", "" };

        /// <summary>
        /// 把文本里的阿拉伯数字改成汉字读法：12.5 → 十二点五，10005 → 一万零五
        /// </summary>
        public static string 数字读法(string 文本)
            => Regex.Replace(文本, @"\d+(\.\d+)?", m =>
            {
                var 段 = m.Value.Split('.');
                var s = 读整数(段[0]);
                if (段.Length > 1)
                {
                    var sb = new StringBuilder(s).Append('点');
                    foreach (var c in 段[1])
                        sb.Append(数字[c - '0']);
                    s = sb.ToString();
                }
                return s;
            });

        static string 读整数(string 数字串)
        {
            数字串 = 数字串.TrimStart('0');
            if (数字串 == "")
                return "零";
            // 太长的（如订单号）逐位读
            if (数字串.Length > 16)
            {
                var 逐位 = new StringBuilder();
                foreach (var c in 数字串)
                    逐位.Append(数字[c - '0']);
                return 逐位.ToString();
            }
            long n = long.Parse(数字串);
            var 组s = new List<int>();
            for (; n > 0; n /= 10000)
                组s.Add((int)(n % 10000));
            var 结果 = new StringBuilder();
            bool 要零 = false;
            for (int i = 组s.Count - 1; i >= 0; i--)
            {
                int g = 组s[i];
                if (g == 0)
                {
                    要零 = 结果.Length > 0;
                    continue;
                }
                if (结果.Length > 0 && (g < 1000 || 要零))
                    结果.Append('零');
                结果.Append(读四位(g)).Append(大单位[i]);
                要零 = false;
            }
            var s = 结果.ToString();
            // 十几开头读“十”，不读“一十”
            return s.StartsWith("一十") ? s.Substring(1) : s;
        }

        static string 读四位(int g)
        {
            var sb = new StringBuilder();
            bool 已开始 = false, 要零 = false;
            for (int i = 0, 除数 = 1000; i < 4; i++, 除数 /= 10)
            {
                int d = g / 除数 % 10;
                if (d == 0)
                {
                    要零 |= 已开始;
                    continue;
                }
                if (要零)
                    sb.Append('零');
                sb.Append(数字[d]).Append(位单位[i]);
                已开始 = true;
                要零 = false;
            }
            return sb.ToString();
        }
        #endregion
    }
}
