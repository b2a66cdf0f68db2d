using System;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 账号充值页里显示主页的浏览器：页面脚本出错时不弹出错误对话框
    /// </summary>
    public class 后台监控浏览器 : WebBrowser
    {
        public 后台监控浏览器()
        {
            ScriptErrorsSuppressed = true;
        }
    }
}
