// 替身：安装程序留下的卸载程序 unins000.exe（不在本项目里）。收钱快报的卸载模式在退出前启动它。
// 这里没有安装过的程序可删：它只记下自己运行过——时间、参数、所在文件夹，写到标准错误，
// 并追加到它旁边的 unins000.log。
using System;
using System.IO;

namespace 卸载程序
{
    static class Program
    {
        static int Main(string[] args)
        {
            string 文件夹 = AppDomain.CurrentDomain.BaseDirectory;
            string 记录 = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} 卸载程序运行 文件夹={文件夹} 参数={string.Join(" ", args)}";
            Console.Error.WriteLine(记录);
            File.AppendAllText(Path.Combine(文件夹, "unins000.log"), 记录 + Environment.NewLine);
            return 0;
        }
    }
}
