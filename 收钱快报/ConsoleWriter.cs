/*
 * Text writer that also sends each WriteLine string to 公共功能.添加日志, splitting it at its first colon
 * when present.
 */
using System;
using System.Text;

namespace 收钱快报
{
    internal class ConsoleWriter : System.IO.TextWriter
    {
        public override Encoding Encoding => Encoding.Unicode;
        public override void WriteLine(string value)
        {
            base.WriteLine(value);
            // A limit of 2 splits only at the first colon, so "a:b:c" logs "a" and "b:c".
            var parts = value.Split(new[] { ':' }, 2);
            if (parts.Length == 2)
                公共功能.添加日志(parts[0], parts[1]);
            else
                公共功能.添加日志(value);
        }
    }
}
