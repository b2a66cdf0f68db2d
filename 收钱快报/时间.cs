using System;

namespace 收钱快报
{
    public static class 时间
    {
        /// <summary>
        /// Unix 秒数转本地时间
        /// </summary>
        public static DateTime 秒到DateTime(ulong 秒) => new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(秒).ToLocalTime();
        public static string 取一天时间分段(DateTime t) => t.Hour < 6 ? "凌晨" : t.Hour < 12 ? "上午" : t.Hour < 14 ? "中午" : t.Hour < 18 ? "下午" : "晚上";
        /// <summary>
        /// 时长的读法：x秒、x分钟、x小时、x天
        /// </summary>
        public static string 到文本(TimeSpan t) => t.Duration().TotalMinutes < 1 ? $"{(int)t.TotalSeconds}秒" : t.Duration().TotalHours < 1 ? $"{(int)t.TotalMinutes}分钟" : t.Duration().TotalDays < 1 ? $"{(int)t.TotalHours}小时" : $"{(int)t.TotalDays}天";
    }
}
