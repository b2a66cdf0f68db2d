using Microsoft.Win32;

/// <summary>
/// 注册表读写，位置在 HKEY_CURRENT_USER\Software\键
/// </summary>
public static class 基础功能
{
    const string 根 = @"Software\";
    /// <summary>
    /// 没有该项时返回空字符串
    /// </summary>
    public static string 读注册项值(string 键, string 名称)
    {
        using (var k = Registry.CurrentUser.OpenSubKey(根 + 键)) return k?.GetValue(名称)?.ToString() ?? "";
    }
    public static object 写注册项值(string 键, string 名称, object 值)
    {
        using (var k = Registry.CurrentUser.CreateSubKey(根 + 键)) k.SetValue(名称, 值?.ToString() ?? "");
        return 值;
    }
    public static void 删除注册项(string 键, string 名称)
    {
        using (var k = Registry.CurrentUser.OpenSubKey(根 + 键, true)) k?.DeleteValue(名称, false);
    }
}
