/*
 * Turns on double buffering for any object that has a non-public instance DoubleBuffered property,
 * such as a WinForms control, by setting that property through reflection.
 */
using System;
using System.Reflection;

public static class DoubleBufferListView
{
    /// <summary>
    /// 设置控件双缓冲
    /// </summary>
    /// <param name="lv"></param>
    /// <param name="flag"></param>
    public static void DoubleBufferedListView(object lv, bool flag)
    {
        //获取类型
        Type ListViewType = lv.GetType();
        //获取属性
        PropertyInfo PropertyInfo = ListViewType.GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        //设置
        PropertyInfo.SetValue(lv, flag, null);
    }
}
