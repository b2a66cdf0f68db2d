/*
 * Puts Unicode text or one file path on the clipboard, and requires the calling thread to be STA.
 * 设置文本 writes once and lets any error through. The async methods check the thread first, then run
 * the same write through 执行Async, which retries only on the four error codes listed in 是暂时性剪贴板错误.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace 收钱快报;

public static class 剪贴板复制
{
    public static void 设置文本(string 文本) => 写入(创建文本数据(文本));

    public static Task 设置文本Async(string 文本) => 设置数据Async(创建文本数据(文本));

    public static Task 设置文件Async(string 文件路径)
    {
        if (string.IsNullOrWhiteSpace(文件路径)) throw new ArgumentNullException(nameof(文件路径));

        var 数据 = new DataObject();
        数据.SetFileDropList(new StringCollection { 文件路径 });
        return 设置数据Async(数据);
    }

    private static DataObject 创建文本数据(string 文本)
    {
        if (文本 == null) throw new ArgumentNullException(nameof(文本));

        var 数据 = new DataObject();
        数据.SetData(DataFormats.UnicodeText, true, 文本);
        return 数据;
    }

    private static Task 设置数据Async(DataObject 数据)
    {
        检查线程();
        // The wait is passed in as a delegate so that 执行Async has no clock of its own. Here it is
        // a real Task.Delay of the given milliseconds.
        return 执行Async(() => 写入(数据), Task.Delay);
    }

    private static void 检查线程()
    {
        if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
        {
            throw new ThreadStateException("复制必须在界面 STA 线程执行。");
        }
    }

    private static void 写入(DataObject 数据)
    {
        检查线程();
        // copy is true so the data stays on the clipboard after the process exits. The built-in
        // retry count and delay are both 0, so every retry comes from 执行Async.
        Clipboard.SetDataObject(数据, true, 0, 0);
    }

    internal static async Task 执行Async(Action 写入, Func<int, Task> 等待)
    {
        // There are at most ten attempts with nine 100 ms waits. On the tenth failure, or on any
        // error code not listed, the filter is false and the exception reaches the caller.
        for (var 次数 = 1; ; 次数++)
        {
            try
            {
                写入();
                return;
            }
            catch (ExternalException 异常) when (次数 < 10 && 是暂时性剪贴板错误(异常.ErrorCode))
            {
                await 等待(100);
            }
        }
    }

    private static bool 是暂时性剪贴板错误(int 错误码)
    {
        return 错误码 == -2147221040
            || 错误码 == -2147221039
            || 错误码 == -2147221038
            || 错误码 == -2147221036;
    }
}
