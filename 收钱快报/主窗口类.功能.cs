using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 主窗口各文件调用、而没有写出来的成员
    /// </summary>
    public partial class 主窗口类
    {
        const string 快捷方式名称 = "收钱快报";
        List<定期事件> 定期事件s = new List<定期事件>();
        int 定期事件s_i;
        /// <summary>
        /// 改过还没保存的设置
        /// </summary>
        public Dictionary<string, string> 设置已更改内容 = new Dictionary<string, string>();
        bool 需要重载数据;
        static bool 登陆成功;
        static string 提醒内容;
        static DateTime 提醒时间;
        int 客显测试;
        注册快捷键 打开窗口快捷键;
        TabControl扩展 扩展功能;
        公共功能.提醒函数 窗头外的提示;
        readonly Dictionary<string, Form> 悬浮收款码s = new Dictionary<string, Form>();

        /// <summary>
        /// 读图片而不占用文件；没有文件返回 null
        /// </summary>
        static Image 读取图片(string 路径)
        {
            try { return Image.FromStream(new MemoryStream(File.ReadAllBytes(路径))); }
            catch (IOException) { return null; }
        }

        /// <summary>
        /// 重新启动本程序
        /// </summary>
        public static void 重启()
        {
            Process.Start(Application.ExecutablePath);
            Environment.Exit(0);
        }

        /// <summary>
        /// 厂商服务器的扫码提示服务（收款码被扫时通知本机）
        /// </summary>
        public static bool 开启扫码提示服务(bool 开启) => 收钱快报服务.开启扫码提示(开启);

        /// <summary>
        /// 收款码被顾客扫了：播报扫码
        /// </summary>
        public static void 收款码扫码通知(string 类型) => 收款播报.播报扫码(null, new 收款记录类() { 类型 = 类型 });

        void 应用窗口设置()
        {
            设置默认字体();
            主题.默认背景色 = 软件设置.默认背景色;
            更改背景色(this, 主题.默认背景色);
            应用隐藏选项卡头设置();
        }

        void 设置默认字体()
        {
            主题.字体 = 软件设置.默认字体;
            ((Form)this).Font = 主题.字体;
        }

        /// <summary>
        /// 默认字体加大（方向 1）或减小（方向 -1）一号
        /// </summary>
        public static void 调节默认字体(int 方向)
        {
            var f = 软件设置.默认字体;
            if (f.Size + 方向 < 6) return;
            软件设置.默认字体 = new Font(f.FontFamily, f.Size + 方向, f.Style);
            Def.设置默认字体();
        }

        public void 打开店主设置() => 功能函数.Show窗口<安全设置>();

        /// <summary>
        /// 有顾客正在扫码付款：显示付款面板和催促付款按钮
        /// </summary>
        public void 付款扫码时()
        {
            付款时面板.Show();
            提醒付款按钮.Show();
        }
        public void 非付款时()
        {
            付款时面板.Visible = 付款时面板.Controls.Count > 0;
            提醒付款按钮.Visible = 软件设置.一直显示催促付款按钮;
        }
        /// <summary>
        /// 开始付款时，勾了“催促付款”就提醒顾客付款
        /// </summary>
        public static void 开始催促付款()
        {
            if (Def.催促付款选择框.Checked) 提醒付款();
        }
        public static void 结束催促付款()
        {
            if (Def.催促付款选择框.Checked) a语音?.清空();
        }

        /// <summary>
        /// 收费方式不是默认（0）时不显示默认的续费按钮
        /// </summary>
        static bool 隐藏默认收费方式(int 收费方式) => 收费方式 != 0;

        public void 开始语音() => 停止语音按钮.Show();
        public void 结束语音() => 停止语音按钮.Hide();

        /// <summary>
        /// 提示同时显示在窗口标题上（先把 Text 设成提示，设置提示 记住真正的标题）
        /// </summary>
        void 绑定窗头显示提示()
        {
            if (窗头外的提示 != null) return;
            窗头外的提示 = 公共功能.提示;
            公共功能.提示 = s => { 窗头外的提示(s); 开始执行(() => { Text = s; 设置提示(s); }); };
        }
        void 撤销绑定窗头显示提示()
        {
            if (窗头外的提示 == null) return;
            公共功能.提示 = 窗头外的提示;
            窗头外的提示 = null;
            Text = 标题;
        }

        void 窗口尺寸发生改变() => 调整工具条控件位置();

        /// <summary>
        /// 记录页右侧的扩展功能（统计、搜索、修改、执行）
        /// </summary>
        void 显示扩展功能()
        {
            if (扩展功能 == null || 扩展功能.IsDisposed)
            {
                扩展功能 = new TabControl扩展 { Dock = DockStyle.Right, Width = 320 };
                记录panel.Controls.Add(扩展功能);
                扩展功能.BringToFront();
                主数据表格.BringToFront();
            }
            扩展功能.Show();
        }
        void 关闭扩展功能() => 扩展功能?.Hide();
        /// <summary>
        /// 只看统计：打开扩展功能的统计页
        /// </summary>
        public void 独显统计()
        {
            显示扩展功能();
            扩展功能.SelectedTab = 扩展功能.tabPage统计;
        }
        void 显示统计() => 功能函数.Show窗口<窗口.统计汇总>();

        void 启用高级微信功能(CheckBox 选择框) => 选择框.Checked = true;

        void 销毁合并收款码说明TextBox()
        {
            合并收款码说明TextBox?.Dispose();
            合并收款码说明TextBox = null;
        }
        /// <summary>
        /// 显示合并收款码：原始图片，或由合并收款码文本生成
        /// </summary>
        void 刷新合并收款码显示()
        {
            Image im = null;
            if (软件设置.使用原始收款码)
                im = 读取图片(@".\收款码\原始合并码收款码.jpeg");
            else if (文本.is非空(软件设置.合并收款码文本))
                im = BarQrCodeHelper.生成二维码(软件设置.合并收款码文本, null, 200, 200);
            pictureBox合并收款码.Image = im;
        }

        void 悬浮展示微信收款码(bool 显示) => 悬浮展示收款码("微信", pictureBox微信收款码, 显示);
        void 悬浮展示支付宝收款码(bool 显示) => 悬浮展示收款码("支付宝", pictureBox支付宝收款码, 显示);
        void 悬浮展示合并收款码(bool 显示) => 悬浮展示收款码("合并", pictureBox合并收款码, 显示);
        /// <summary>
        /// 把收款码放在桌面上一个置顶、不抢焦点的小窗口里
        /// </summary>
        void 悬浮展示收款码(string 名称, PictureBox 图片, bool 显示)
        {
            悬浮收款码s.TryGetValue(名称, out var 窗口);
            if (!显示)
            {
                窗口?.Dispose();
                悬浮收款码s.Remove(名称);
                return;
            }
            if (窗口 == null || 窗口.IsDisposed)
            {
                窗口 = new 无焦点置顶窗口类 { Text = 名称 + "收款码", ClientSize = new Size(160, 160) };
                窗口.Controls.Add(new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Image = 图片.Image });
                悬浮收款码s[名称] = 窗口;
            }
            窗口.Show();
        }
    }
}
