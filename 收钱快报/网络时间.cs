using System;
using System.Net;

/// <summary>
/// 网络时间：本机时间加上与时间服务器的时差
/// </summary>
public static class 网络时间
{
    /// <summary>
    /// 取时间的网址（其应答头里的 Date），由连接服务器的代码设置；没有设置时时差为 0
    /// </summary>
    public static string 时间网址;
    static TimeSpan 时间差;
    static DateTime 上次日期 = DateTime.Today;
    public static DateTime Now => DateTime.Now + 时间差;
    public static DateTime NowDate => Now.Date;
    /// <summary>
    /// 日期比上次取这个值时变了就返回 true（每次变化只返回一次）
    /// </summary>
    public static bool 更新NowDate
    {
        get
        {
            var d = NowDate;
            if (d == 上次日期) return false;
            上次日期 = d;
            return true;
        }
    }
    public static void 计算时间差()
    {
        if (string.IsNullOrEmpty(时间网址)) return;
        try
        {
            var 请求 = (HttpWebRequest)WebRequest.Create(时间网址);
            请求.Method = "HEAD";
            请求.Timeout = 5000;
            var 发出 = DateTime.Now;
            using (var 应答 = (HttpWebResponse)请求.GetResponse())
                if (DateTime.TryParse(应答.Headers[HttpResponseHeader.Date], out var 服务器时间))
                    时间差 = 服务器时间 - 发出 - TimeSpan.FromTicks((DateTime.Now - 发出).Ticks / 2);
        }
        catch (Exception ex) { 收钱快报.公共功能.记录异常(ex, "计算时间差"); }
    }
    public static void 更新时间差() => 计算时间差();
}
