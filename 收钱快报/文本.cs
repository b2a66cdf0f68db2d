using System;

/// <summary>
/// 文本处理的常用函数：判空、字符分类、按前后标记截取字段（微信消息 XML、sql 语句、汇总文本）等。
/// 所有截取函数找不到字段时返回 ""，从不返回 null；查找一律按序号（Ordinal）比较。
/// </summary>
public static class 文本
{
    public static bool is空(this string s) => string.IsNullOrEmpty(s);

    public static bool is非空(this string s) => !string.IsNullOrEmpty(s);

    /// <summary>常用汉字（CJK 统一表意文字 4E00–9FFF）</summary>
    public static bool is汉字(this char c) => c >= '\u4e00' && c <= '\u9fff';

    /// <summary>英文字母 a–z、A–Z</summary>
    public static bool is字母(this char c) => (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');

    /// <summary>标识符字符：字母（含汉字）、数字或下划线</summary>
    public static bool is字字符(char c) => char.IsLetterOrDigit(c) || c == '_';

    #region 取字段

    /// <summary>
    /// 从 位置 起找 开始，再找其后的 结尾。返回字段起始下标（没有 开始 时为 -1），
    /// 止 为 结尾 所在下标（没有 结尾 时为 -1）。
    /// 字段开头的空白不参与匹配 结尾，所以 ("from", " ") 能取出 "from 表 where…" 里的表名。
    /// </summary>
    static int 找字段(string s, string 开始, string 结尾, int 位置, out int 止)
    {
        止 = -1;
        if (s == null) return -1;
        int 起 = s.IndexOf(开始, 位置, StringComparison.Ordinal);
        if (起 < 0) return -1;
        起 += 开始.Length;
        int 跳过空白 = 起;
        while (跳过空白 < s.Length && char.IsWhiteSpace(s[跳过空白])) 跳过空白++;
        止 = s.IndexOf(结尾, 跳过空白, StringComparison.Ordinal);
        return 起;
    }

    /// <summary>取 开始 与 结尾 之间的文本，任一标记缺失返回 ""</summary>
    public static string 取中间字段(string s, string 开始, string 结尾)
    {
        int 位置 = 0;
        return 取中间字段(s, 开始, 结尾, ref 位置);
    }

    /// <summary>从 位置 起取字段；找到时 位置 移到 结尾 之后，便于连续调用逐段往后取；找不到时 位置 不变</summary>
    public static string 取中间字段(string s, string 开始, string 结尾, ref int 位置)
    {
        int 起 = 找字段(s, 开始, 结尾, 位置, out int 止);
        if (起 < 0 || 止 < 0) return "";
        位置 = 止 + 结尾.Length;
        return s.Substring(起, 止 - 起);
    }

    /// <summary>从 位置 起取字段；找到时 位置 为字段末尾（即 结尾 所在下标）；找不到时 位置 不变</summary>
    public static string 取中间字段计算字段末尾位置(string s, string 开始, string 结尾, ref int 位置)
    {
        int 起 = 找字段(s, 开始, 结尾, 位置, out int 止);
        if (起 < 0 || 止 < 0) return "";
        位置 = 止;
        return s.Substring(起, 止 - 起);
    }

    /// <summary>同 取中间字段，找不到 结尾 时返回 开始 之后的全部文本</summary>
    public static string 取中间字段容或右空(string s, string 开始, string 结尾)
    {
        int 起 = 找字段(s, 开始, 结尾, 0, out int 止);
        if (起 < 0) return "";
        return 止 < 0 ? s.Substring(起) : s.Substring(起, 止 - 起);
    }

    public static string 取中间字符串(string s, string 开始, string 结尾) => 取中间字段(s, 开始, 结尾);

    /// <summary>先找到 之后（如字段名 "<word><![CDATA[实付金额"），再取它后面第一个 开始…结尾 之间的字段</summary>
    public static string 取之后中间字段计算字段末尾位置(string s, string 之后, string 开始, string 结尾)
    {
        int 位置 = 0;
        return 取之后中间字段计算字段末尾位置(s, 之后, 开始, 结尾, ref 位置);
    }

    /// <summary>从 位置 起找 之后 再取字段；找到时 位置 为字段末尾（结尾 所在下标），找不到时不变</summary>
    public static string 取之后中间字段计算字段末尾位置(string s, string 之后, string 开始, string 结尾, ref int 位置)
    {
        int p = s == null ? -1 : s.IndexOf(之后, 位置, StringComparison.Ordinal);
        if (p < 0) return "";
        int 起 = 找字段(s, 开始, 结尾, p + 之后.Length, out int 止);
        if (起 < 0 || 止 < 0) return "";
        位置 = 止;
        return s.Substring(起, 止 - 起);
    }

    /// <summary>字段以任一 结尾s 中最靠前者结束、长度不超过 最大长度</summary>
    public static string 取中间字段(string s, string 开始, string[] 结尾s, int 最大长度) => 取中间字段(s, 开始, 结尾s, 最大长度, null);

    /// <summary>
    /// 依次尝试 开始 的每一处出现，字段取到最近的任一 结尾 为止；
    /// 返回第一个长度不超过 最大长度 且通过 验证 的字段，都不合格返回 ""。
    /// </summary>
    public static string 取中间字段(string s, string 开始, string[] 结尾s, int 最大长度, Func<string, bool> 验证)
    {
        if (s == null) return "";
        for (int p = s.IndexOf(开始, StringComparison.Ordinal); p >= 0; p = s.IndexOf(开始, p + 1, StringComparison.Ordinal))
        {
            int 起 = p + 开始.Length, 止 = -1;
            foreach (var 结尾 in 结尾s)
            {
                int i = s.IndexOf(结尾, 起, StringComparison.Ordinal);
                if (i >= 0 && (止 < 0 || i < 止)) 止 = i;
            }
            if (止 < 0) break; // 之后再没有任何结尾
            if (止 - 起 > 最大长度) continue;
            string 字段 = s.Substring(起, 止 - 起);
            if (验证 == null || 验证(字段)) return 字段;
        }
        return "";
    }

    #endregion

    /// <summary>文本末尾连续的数字，没有则 ""</summary>
    public static string 取文本后面数值(string s)
    {
        int i = s.Length;
        while (i > 0 && s[i - 1] >= '0' && s[i - 1] <= '9') i--;
        return s.Substring(i);
    }

    /// <summary>半角标点符号（ASCII 中非字母数字的可见字符）转为对应全角，空格转为全角空格；其它字符不变</summary>
    public static string 半角转全角标点符号(string s)
    {
        var 字符s = s.ToCharArray();
        for (int i = 0; i < 字符s.Length; i++)
        {
            char c = 字符s[i];
            if (c == ' ') 字符s[i] = '\u3000';
            else if (c > ' ' && c < '\u007f' && !char.IsLetterOrDigit(c)) 字符s[i] = (char)(c + 0xfee0);
        }
        return new string(字符s);
    }

    /// <summary>按行分割（\r\n 或 \n），去掉每行首尾空白并丢弃空行；null 得到空数组</summary>
    public static string[] 分割行(string s)
    {
        var 行s = (s ?? "").Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        return Array.FindAll(Array.ConvertAll(行s, a => a.Trim()), a => a != "");
    }

    /// <summary>只保留字母（含汉字）、数字和下划线，去掉表情、标点、空白等特殊字符（用于昵称、语音文件名）；null（还不知道昵称）照旧是 null</summary>
    public static string 删除特殊字符_(this string s)
    {
        if (s == null) return null;
        var 结果 = new System.Text.StringBuilder(s.Length);
        foreach (char c in s)
            if (is字字符(c)) 结果.Append(c);
        return 结果.ToString();
    }

    /// <summary>s 中某处 前 之后紧跟至少一个空白字符，再紧跟 后，如 "where  状态!='删除'"</summary>
    public static bool 存在空白分隔符(string s, string 前, string 后)
    {
        for (int p = s.IndexOf(前, StringComparison.Ordinal); p >= 0; p = s.IndexOf(前, p + 1, StringComparison.Ordinal))
        {
            int 起 = p + 前.Length, i = 起;
            while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
            if (i > 起 && string.CompareOrdinal(s, i, 后, 0, 后.Length) == 0) return true;
        }
        return false;
    }

    /// <summary>从多行候选文本（每行一句，如设置里的提示语）中随机取一句</summary>
    public class 随机str类
    {
        static readonly Random 随机 = new Random();
        string[] 候选 = new string[0];

        public 随机str类(string 候选s) { set(候选s); }

        /// <summary>随机返回一句候选，没有候选时返回 ""</summary>
        public string get()
        {
            var a = 候选;
            if (a.Length == 0) return "";
            lock (随机) return a[随机.Next(a.Length)];
        }

        /// <summary>替换候选，每行一句（空行忽略，重复的行提高被选中的机会）</summary>
        public void set(string 候选s) { 候选 = 分割行(候选s); }
    }
}
