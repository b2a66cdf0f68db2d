/*
 * Drives an adb executable through one long-lived cmd.exe process. 初始化 configures and starts the
 * process with stdout and stderr redirected, and each command helper then writes one command line
 * to its standard input. Output lines from both streams arrive asynchronously, are pushed onto a
 * static queue and signalled with an auto-reset event, and 读 blocks until a line is available. 初始化
 * must run before the command helpers, because they all write to the process it starts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

public class adb
{
    static string path;
    static Process p = new Process();
    /// <summary>
    /// Auto-reset means each Set releases a single WaitOne. 读 re-checks the queue count in a loop,
    /// so it returns only once a line is actually queued.
    /// </summary>
    static EventWaitHandle Event = new EventWaitHandle(false, EventResetMode.AutoReset);
    static Queue<string> Queue = new Queue<string>();

    static public void 初始化(string path)
    {
        adb.path = path;

        p.StartInfo.FileName = "cmd.exe";
        p.StartInfo.UseShellExecute = false;
        p.StartInfo.RedirectStandardInput = true;
        p.StartInfo.RedirectStandardOutput = true;
        p.StartInfo.RedirectStandardError = true;
        p.StartInfo.StandardOutputEncoding = System.Text.Encoding.UTF8;

        p.OutputDataReceived += new DataReceivedEventHandler(P_OutputDataReceived);
        // Stderr lines go to the same handler, so the queue interleaves both streams in arrival
        // order.
        p.ErrorDataReceived += new DataReceivedEventHandler(P_OutputDataReceived);
        p.Start();
        p.BeginOutputReadLine();
        p.BeginErrorReadLine();
        p.StandardInput.WriteLine(path+ "-i 0 adb \"input text \"1\"\"");
        打开支付宝();
        // ShowDialog blocks 初始化 until the debug window is closed.
        new adb窗口().ShowDialog();
    }

    static private void 打开支付宝()
    {
        // AlipayGphone包名 blocks until a matching package line has been read from the queue.
        var pkg =adb.AlipayGphone包名() + "/com.alipay.mobile.payee.ui.PayeeQRNewActivity ";
        shell("am start " + pkg);
    }

    public static string GetMacAddress()
    { 
        return shell("cat /sys/class/net/wlan0/address");
    }

    public static string ScreenXML()
    {
        const string 屏幕xml路径 = "/data/local/Screen.XML";
        // The dump and the cat run as one quoted device-shell command, so the XML text comes back
        // through the output queue.
        return shell("\"uiautomator dump --compressed " + 屏幕xml路径 + " && cat " + 屏幕xml路径 + "\"");
    }

    static private void P_OutputDataReceived(object sender, DataReceivedEventArgs e)
    {
        Queue.Enqueue(e.Data);
        Event.Set();
    }


    static private string 读()
    {
        while (adb.Queue.Count == 0) adb.Event.WaitOne();
        return Queue.Dequeue();
    }

    public static string AlipayGphone包名() { return 枚举包名("AlipayGphone");  }

    public static string 枚举包名(String w) 
    {
        // shell returns no output. Lines are taken from the shared queue and discarded until one
        // contains w, so the call blocks for as long as no matching line has arrived.
        var p = adb.shell("pm list packages -3 ");
        while (true)
        {
            var ww = 读();
            if (ww.Contains(w))
            {
                // This drops the first eight characters of the matched line, the package: prefix
                // that pm list packages puts before each name.
                return ww.Substring(8);
            }
        }
    }
    
    public static void 文本(string w)
    {
        // Double quotes are stripped so the text cannot close the quoted argument early, and null
        // is sent as empty text.
        shell("input text \"" + (w ?? "").Replace("\"", "") + "\"");
    }

    public static void pull(string shellcommand)
    {
        p.StandardInput.WriteLine(path + " pull " + shellcommand);
    }

    static public string shell(string shellcommand)
    {
        // The command's output is not returned here; it surfaces through P_OutputDataReceived and
        // 读.
        p.StandardInput.WriteLine(path + " shell " + shellcommand);
        return null;
    }
    
    public string ExecCmd(List<string> cmds)
    {
        string outstr = p.StandardOutput.ReadToEnd();
        string strError = p.StandardError.ReadToEnd();
        p.WaitForExit(60000);
        p.Close();
        // Stderr text that contains KB/s is not treated as an error.
        if (!string.IsNullOrEmpty(strError) && !strError.Contains("KB/s"))
        {
            outstr = "adb异常:" + strError;
        }
        return outstr;
    }

    
}
