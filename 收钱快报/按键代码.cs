using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 一个快捷键：键码加 Ctrl、Shift、Alt 修饰键
    /// </summary>
    public class 按键代码
    {
        /// <summary>
        /// 键码（不带修饰位）
        /// </summary>
        public Keys KeyCode { get; set; }
        public bool Ctrl { get; set; }
        public bool Shift { get; set; }
        public bool Alt { get; set; }

        /// <summary>
        /// 从带修饰位的键（如 Keys.Control | Keys.F1）拆出键码和修饰键
        /// </summary>
        public 按键代码(Keys 按键)
            : this(按键, (按键 & Keys.Control) != 0, (按键 & Keys.Shift) != 0, (按键 & Keys.Alt) != 0)
        {
        }

        public 按键代码(Keys 键码, bool ctrl, bool shift, bool alt)
        {
            KeyCode = 键码 & Keys.KeyCode;
            Ctrl = ctrl;
            Shift = shift;
            Alt = alt;
        }

        /// <summary>
        /// 键码带上修饰位，存进设置 窗口快捷键 用
        /// </summary>
        public Keys 按键
        {
            get
            {
                Keys k = KeyCode;
                if (Ctrl) k |= Keys.Control;
                if (Shift) k |= Keys.Shift;
                if (Alt) k |= Keys.Alt;
                return k;
            }
        }

        /// <summary>
        /// 注册系统热键（RegisterHotKey）用的修饰键
        /// </summary>
        public Win32API.KeyModifiers GetWinKeyModifiers()
        {
            var m = Win32API.KeyModifiers.None;
            if (Ctrl) m |= Win32API.KeyModifiers.Ctrl;
            if (Shift) m |= Win32API.KeyModifiers.Shift;
            if (Alt) m |= Win32API.KeyModifiers.Alt;
            return m;
        }

        /// <summary>
        /// 显示成 Ctrl+Shift+F1 的样子；没有键码时是“无”
        /// </summary>
        public override string ToString()
        {
            if (KeyCode == Keys.None)
                return "无";
            var 部分 = new List<string>();
            if (Ctrl) 部分.Add("Ctrl");
            if (Shift) 部分.Add("Shift");
            if (Alt) 部分.Add("Alt");
            部分.Add(KeyCode.ToString());
            return string.Join("+", 部分);
        }
    }
}
