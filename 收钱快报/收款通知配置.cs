/*
 * Notification settings stored through the SQLite helper. List loads all stored rows on first
 * access and caches them, passing 缺省创建, which yields one default row with port 8080.
 */
using System.Collections.Generic;
using 收钱快报;

public class 收款通知配置 : 数据库.SQLiteHelper.存储类型
{

    private static IList<收款通知配置> TList;
    [SQLite.Ignore]
    public static IList<收款通知配置> List => TList == null ? TList = 数据库.默认.恢复ListAll<收款通知配置>(缺省创建) : TList;

    /// <summary>
    /// Assumes List holds at least one row.
    /// </summary>
    public static 收款通知配置 one => List[0];


    public int 接收端口号 { get; set; }
    public string 密钥 { get; set; }
    public string 目标网址 { get; set; }
    public string 表示成功的返回值 { get; set; }
    public bool 接收另一台电脑的通知 { get; set; }
    public bool 启用通知 { get; set; }
    public bool 通知扫码 { get; set; }
    public bool 通知取消扫码 { get; set; }

    public static IEnumerable<object> 缺省创建()
    {
        yield return new 收款通知配置()
        {
            接收端口号 = 8080,
            目标网址 =  主窗口类.软件设置.目标网址
        };

    }
}
