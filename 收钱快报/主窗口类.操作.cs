/*
 * Event handlers and helpers of the main window. Most button, checkbox and menu handlers either
 * forward to 主数据表格, open a child window through 切换窗口, or read and write 软件设置 and then re-apply the
 * layout. Summary visibility comes from the static 显示汇总 flag combined with two settings through
 * 隐藏汇总及笔数 and 隐藏总收款汇总. Depending on 软件设置.隐藏选项卡, 记录panel and 扩展工具条 move between tabPage记录 and the
 * form itself. Static members such as 信息框, 刷新数据列表, 重新登录 and 收钱选项卡 reach the window through Def,
 * and several handlers defer their work with 添加唯一空闲执行, 定时执行 or a background thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using 微信支付宝收款语音播报.Properties;
using 收钱快报.窗口;
using 收钱快报.弹窗;
using 数据库;
using 收钱快报.ServiceReference2;

namespace 收钱快报
{
    public partial class 主窗口类 : 收钱快报窗口类
    {

        #region 查询
        private void button查询_Click(object sender, EventArgs e)
        {
            // A closed modeless form is disposed, so the query window is created again when it is
            // missing or disposed, and it is only shown when not already visible.
            if (查询窗口 == null || 查询窗口.IsDisposed) 查询窗口 = new 窗口.查询();

            if (!查询窗口.Visible) 查询窗口.Show(this);
        }
        #endregion

        #region 微信管理器
        public static void 打开微信管理器()
        {
            var win = 功能函数.创建唯一控件<窗口.微信列表窗口>();

            win.激活窗口();
        }
        public void 关闭微信管理器()
        {
            // Destruction of the single 微信列表窗口 instance goes through 开始执行 rather than being called
            // directly.
            开始执行(功能函数.唯一控件销毁<窗口.微信列表窗口>);
        }



        #endregion

        #region

        private void button12_Click_2(object sender, EventArgs e)
        {
            打开微信管理器();
        }
        private void button切换当前微信号登陆_Click(object sender, EventArgs e)
        {
            // The hint is shown first, then the WeChat list window is brought up; if 处理要处理的窗口
            // returns true the user is also told to log in, and the re-login runs on a background
            // thread in either case.
            提示("请点击显示或登录新微信");

            切换窗口<窗口.微信列表窗口>();
            if (微信.处理要处理的窗口())
            {
                提醒("请先登录微信!");
            }
            功能函数.唯一后台线程(重新登录);
        }
        public static void 重新登录()
        {
            // Nothing is sent to the server when the current WeChat account cannot be taken as the
            // software account; 在线服务.id and the service wxid are set before 登陆 so the login call
            // uses the new account.
            if (微信.取当前微信账号为软件账号() == null) return;
            // 和启动时一样，换成的微信就是服务器上的账号
            在线服务.id = 微信.wxid;
            收钱快报服务.SetWxid(微信.wxid);
            Def.处理登陆结果(在线服务.登陆(微信.微信号, 微信.微信昵称, 微信.手机号));
        }

        private void 添加更多列ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            主数据表格.显示更多列();
        }
        private void 按钮1_Click(object sender, EventArgs e)
        {
            切换窗口<窗口.账号>();
        }
        private void 按钮2_Click(object sender, EventArgs e)
        {
            自动收银.打开();
        }


        /// <summary>
        /// Shows a yes/no dialog and returns true only for Yes; without a main window it opens as a
        /// topmost, screen-centred dialog of its own, otherwise it is shown through Def.切换窗口.
        /// </summary>
        private static bool t询问是否(string v)
        {
            提醒(v);
            询问是否 win = new 询问是否(v);
            if (Def == null)
            {
                win.TopMost = true;
                win.StartPosition = FormStartPosition.CenterScreen;
                return win.ShowDialog() == DialogResult.Yes;
            }
            return Def.切换窗口(win) == DialogResult.Yes;
        }

        /// <summary>
        /// Callable from any thread: when Def needs an invoke, the dialog is marshalled to the UI
        /// thread with Invoke and the boxed bool result is unboxed, otherwise it runs inline.
        /// </summary>
        internal static bool 信息框(string v)
        {
            if (Def != null && Def.InvokeRequired)
                return (bool)Def.Invoke(new Func<string, bool>(t询问是否), v);

            return t询问是否(v);
        }



        private void 搜索ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The extension panel must be shown before its tab index is set and its search box can
            // take focus.
            显示扩展功能();
            TabControl扩展.Def.SelectedIndex = 1;
            TabControl扩展.Def.textBox搜索内容框.Focus();
        }


        private void 按钮3_Click(object sender, EventArgs e)
        {
            切换窗口<替换语音>();
        }
        #endregion


        private void 列ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            主数据表格.设置列属性();
        }

        private void 行ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            主数据表格.设置行属性();
        }
        private void 行详细数据ToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            主数据表格.行详细数据();
        }

        private void checkBox显示选项卡_CheckedChanged(object sender, EventArgs e)
        {
            // Each of these checkboxes carries the tab page it controls in Tag; checking adds that
            // page to 选项卡 and unchecking removes it, so any checkbox wired here needs a Control in
            // Tag.
            CheckBox cb = sender as CheckBox;
            Control c = cb.Tag as Control;

            // 点击和读出的设置（启动时绑定）都照着勾选添加或去掉选项卡
            if (cb.Checked)
            {
                选项卡.Controls.Add(c);
            }
            else
                选项卡.Controls.Remove(c);
        }

        private void 数据表格1_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Right and left clicks go to different table handlers with the column and row index;
            // other mouse buttons do nothing.
            if (e.Button == MouseButtons.Right)
            {
                主数据表格.右键点击(e.ColumnIndex, e.RowIndex);
            }
            else if (e.Button == MouseButtons.Left)
                主数据表格.左键点击(e.ColumnIndex, e.RowIndex);
        }

        private void checkBox只显示成功的记录_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb.Checked)
            {
                // Checked draws the box in dark red; unchecking assigns Color.Empty, which makes
                // the checkbox use its ambient fore colour again, and the list is reloaded either
                // way.
                cb.ForeColor = System.Drawing.Color.DarkRed;
            }
            else
                cb.ForeColor = new System.Drawing.Color();

            刷新数据列表();
        }


        public static void 刷新数据列表()
        {
            // Static entry point; the reload is queued through 添加唯一空闲执行 on the main window's table
            // instead of running inline.
            添加唯一空闲执行(Def.主数据表格.重载数据);
        }

        #region 隐藏汇总
        /// <summary>
        /// A setting only hides the summary while 显示汇总 is false; once the user presses the
        /// show-amount button both properties return false whatever the settings say.
        /// </summary>
        public static bool 隐藏汇总及笔数 { get => !显示汇总 && 软件设置.隐藏汇总及笔数; }
        public static bool 隐藏总收款汇总 { get => !显示汇总 && 软件设置.隐藏总收款汇总; }
        static bool 显示汇总;

        private void checkBox隐藏总收款汇总_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;

            // Only a change made by the user, while the box has focus, acts; programmatic changes
            // such as settings binding at startup are ignored here.
            if (!cb.Focused)
                return;

            执行隐藏汇总(cb.Checked);
        }

        private void 执行隐藏汇总(bool @checked)
        {
            if (@checked)
            {
                // When hiding, every data binding of the show-amount button is removed and the
                // same Binding objects are added back in their original order.
                var bs = button显示汇总金额.DataBindings.Cast<Binding>().ToList();
                this.button显示汇总金额.DataBindings.Clear();
                foreach (var b in bs)
                    this.button显示汇总金额.DataBindings.Add(b);
            }

            // The visibility work is queued and reads 隐藏汇总及笔数 and 隐藏总收款汇总 when it runs; the button
            // is visible only when the total is hidden but the whole summary is not.
            添加唯一空闲执行(() =>
            {//主页面隐藏汇总及笔数
                this.汇总工具条Panel.Visible = !隐藏汇总及笔数;
                this.button显示汇总金额.Visible = 隐藏总收款汇总 && (!软件设置.隐藏汇总及笔数);
                显示汇总控件金额容器(!@checked);
            });

            通知重载数据界面();
        }

        private void button显示汇总金额_Click(object sender, EventArgs e)
        {
            // Toggles 显示汇总: turning it off restores the "显示金额" caption and hides the summary again
            // if the setting asks for that; turning it on shows the summary toolbar; both paths
            // then set the amount container and notify a reload.
            if (显示汇总)
            {
                显示汇总 = false;
                button显示汇总金额.Text = "显示金额";
                if (软件设置.隐藏汇总及笔数)
                    执行隐藏汇总及笔数();
            }
            else
            {
                显示汇总 = true;
                button显示汇总金额.Text = "隐藏金额";
                汇总工具条Panel.Visible = true;
            }

            显示汇总控件金额容器(显示汇总);

            通知重载数据界面();

        }
        private void 执行隐藏汇总及笔数()
        {
            // Clears the running total, hides the toolbar and shortens the Alipay and WeChat
            // button captions, except when a button shows its enable prompt.
            汇总累计标签.Text = null;
            汇总工具条Panel.Visible = false;
            if (支付宝状态button.Text != "启用支付宝")
                支付宝状态button.Text = "支付宝";
            if (微信状态button.Text != "启用微信")
                微信状态button.Text = "管理微信";
        }

        public void 应用及笔数(bool @checked)
        {
            // Applies the hide-summary setting: 显示汇总 is set opposite to it so the two properties
            // above follow the setting, then the UI is hidden and re-applied.
            显示汇总 = !@checked;
            if (@checked)
                执行隐藏汇总及笔数();
            执行隐藏汇总(@checked);
        }
        #endregion
        #region 自动收款
        private void 自动收款_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;

            if (!cb.Focused)
                return;

            // Focused guard as above; checking stays only when the login's 使用期 exceeds three days,
            // and with no login value the lifted comparison is false, so the box is unchecked
            // after the reminder.
            if (cb.Checked)
            {
                if (在线服务.登陆值?.使用期 > TimeSpan.FromDays(3))
                    return;
                提醒("仅充值会员试用!");
            }
            cb.Checked = false;
        }
        #endregion
        #region 行操作
        private void toolStripMenuItem9_Click(object sender, EventArgs e)
        {
            主数据表格.隐藏列();
        }


        #endregion

        private void 按钮开放接口_Click(object sender, EventArgs e)
        {
            切换窗口<收钱快报.窗口.通知>();
        }

        private void 按钮设置微信_Click(object sender, EventArgs e)
        {
            // Closing and then starting the same unique background thread restarts 打开微信设置 instead
            // of leaving an earlier run going.
            功能函数.关闭唯一后台线程(打开微信设置);
            功能函数.唯一后台线程(打开微信设置);
        }

        void 打开微信设置()
        {
            try
            {
                // With no WeChat window on the default account the manager window is opened
                // instead; any exception from either path is caught and dropped.
                if (微信.默认微信.微信窗口 == null)
                    打开微信管理器();
                else
                    微信.默认微信.微信窗口.打开微信设置();
            }
            catch (Exception) { }
        }

        private void label6_Click(object sender, EventArgs e)
        {
            自动收银.分析窗口();
        }

        private void 添加到账提示语_Click(object sender, EventArgs e)
        {
            文本框 fmTB = new 文本框();
            // An empty prompt setting gets the editor prefilled with default lines; when the
            // dialog returns OK, the edited text is appended on a new line to the existing
            // prompts.
            if (软件设置.完成付款时提示语 == "")
            {
                fmTB.添加("感谢您的惠顾\r\n期待再次光临\r\n期待再次光临\r\n期待再次光临\r\n谢谢您的光临\r\n欢迎再次光临\r\n欢迎再次光临");
            }
            if (切换窗口(fmTB) == DialogResult.OK)
            {
                // Bare "\n" becomes "\r\n" and Trim drops the leading line break when the setting
                // was empty, e.g. "" + "\r\n" + "A" gives "A".
                string ss = ((软件设置.完成付款时提示语) + "\r\n" + fmTB.文本编辑器1.编辑框.Text.Replace("\n", "\r\n")).Trim();
                软件设置.完成付款时提示语 = ss;
                到账提示语Box.Focus();
            }
        }

        private void 删除到账提示语_Click(object sender, EventArgs e)
        {
            软件设置.完成付款时提示语 = "";
        }

        private void 改为成功按钮_Click(object sender, EventArgs e)
        {
            // After marking rows as successful, both this button and the delete button are hidden.
            主数据表格.改为成功();
            删除按钮.Hide();
            (sender as Button).Visible = false;
        }

        private void 删除按钮_Click(object sender, EventArgs e)
        {
            主数据表格.删除选中行s();
            (sender as Button).Visible = false;
        }

        private void 统计此列ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            显示统计();
        }

        private void 确认收款按钮_Click(object sender, EventArgs e)
        {
            主数据表格.确认收款();
            (sender as Button).Visible = false;
        }


        #region 后面修改过的



        private void 更多设置_Click(object sender, EventArgs e)
        {
            // When a default WeChat exists and data editing is locked, an unconfirmed login leaves
            // silently, otherwise the user is told to scan with that account; only without the
            // lock is the settings tab shown.
            if (微信.默认微信 != null && 软件设置.禁止修改数据)
            {
                if (!微信.默认微信.确保登录())
                    return;
                提醒("无权限打开设置,请用微信" + 微信.默认微信.昵称 + "扫收款码");
            }
            else
            {
                选项卡.Show();
                选项卡.SelectedTab = this.TabPage;

                // Putting 记录panel back into tabPage记录 and the toolbar onto the form undoes the
                // detached layout that 独择记录选项卡 makes.
                this.tabPage记录.Controls.Add(记录panel);
                this.Controls.Add(this.扩展工具条);
                调整工具条控件位置();
            }


        }
        private void 选项卡_Click(object sender, EventArgs e)
        {
            // A click on the record tab while it is already current toggles the bottom panel;
            // 当前TabPage is recorded after the check so the next click compares against this tab.
            if (this.当前TabPage == tabPage记录 && 选项卡.SelectedTab == tabPage记录)
            {
                底部panel.Visible = !底部panel.Visible;
                设置监控公众号收款按钮.Visible = true;
            }
            当前TabPage = 选项卡.SelectedTab;
        }

        private void 选项卡_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // During Selecting, SelectedTab is still the tab being left, so the web browser is
            // destroyed unless that tab is the recharge tab.
            if (tabPage账号充值 != 选项卡.SelectedTab)
                销毁主页webBrowser();
            if (e.TabPage != tabPage记录)
            {
                // With hidden tab headers, choosing another page remembers it in TabPage and shows
                // the tab control, while choosing the record page detaches the record panel again.
                if (软件设置.隐藏选项卡)
                {
                    TabPage = e.TabPage;
                    选项卡.Visible = true;
                    调整工具条控件位置();
                }
            }
            else
            {//选择记录菜单
                if (软件设置.隐藏选项卡)
                    独择记录选项卡();
            }
        }
        public void 显示汇总工具条()
        {
            if (!隐藏汇总及笔数)
                this.汇总工具条Panel.Visible = true;
        }
        void 独择记录选项卡()
        {
            // Adding 记录panel and 扩展工具条 to new parents takes them out of their old ones; the
            // settings button then shows the image of the remembered TabPage, whose ImageKey must
            // exist in the tab control's ImageList.
            Controls.Add(记录panel);
            记录panel.Show();
            选项卡.Visible = false;
            记录页工具条Panel.Visible = true;
            记录页工具条Panel.Controls.Add(this.扩展工具条);
            设置按钮.Image = 选项卡.ImageList.Images[TabPage.ImageKey];
        }
        private void 记录panel_Enter(object sender, EventArgs e)
        {
            if (软件设置.隐藏选项卡)
                选项卡.Visible = false;
        }

        public void 应用隐藏选项卡头设置()
        {
            // The settings button is shown only with hidden tab headers; that mode starts with the
            // settings page remembered and the record panel detached, and the other mode restores
            // the normal tab layout.
            设置按钮.Visible = 软件设置.隐藏选项卡;
            if (软件设置.隐藏选项卡)
            {
                TabPage = tabPage设置;
                独择记录选项卡();
            }
            else
            {
                选项卡.Visible = true;
                tabPage记录.Controls.Add(记录panel);
                this.Controls.Add(this.扩展工具条);
                调整工具条控件位置();
            }
        }

        private void 查看更新记录_Click(object sender, EventArgs e)
        {
            功能函数.打开网址("https://docs.example/update-log");
        }

        private void 所有行ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            视图列表.选择("表格行属性");
        }

        private void checkBox42_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox42.Checked)
                信息框("此功能还在开发中,如果出现问题请关闭,或联系开发者解决!");
        }

        private void numericUpDown3_ValueChanged(object sender, EventArgs e)
        {
            // Only user edits apply the row count, and the floating window may be null.
            if (!((NumericUpDown)sender).Focused)
                return;
            悬浮窗?.刷新显示行数((int)((NumericUpDown)sender).Value);
        }
        #endregion
        #region 快捷按钮
        private void 收款记录按钮_Click(object sender, EventArgs e)
        {
            视图列表.选择("收款记录");
        }

        private void 今日记录_Click(object sender, EventArgs e)
        {
            // Selects the payment-record view and the "今天" period, then hides the shortcut button.
            视图列表.选择("收款记录");
            收钱快报.时间段视图列表.Def.选择("今天");
            显示收款记录.Hide();
        }

        public void 显示下载地址选择框_CheckedChanged(object sender, EventArgs e)
        {
            // Re-runs the login-success window setup, queued as a unique idle task.
            添加唯一空闲执行(Def._登录成功窗口初始化);
        }

        private void 自动排列容器4_ClientSizeChanged(object sender, EventArgs e)
        {
            添加唯一空闲执行(刷新汇总累计标签尺寸);
        }

        void 刷新汇总累计标签尺寸()
        {
            // Waits 100 ms first, then skips the work when minimised or when the bottom panel is
            // hidden; the height is the button height plus its vertical margin plus 4, e.g. 30 + 6
            // + 4 = 40.
            功能函数.延时(100);

            if (WindowState == FormWindowState.Minimized)
                return;
            if (!底部panel.Visible)
                return;
            底部panel.Height = 统计button.Height + 统计button.Margin.Vertical + 4;
            汇总累计标签.刷新汇总累计标签字体();
        }



        private void 按钮1_Click_1(object sender, EventArgs e)
        {
            提醒付款();
        }
        public static void 提醒付款()
        {
            // Queues a fixed spoken reminder to pay.
            a语音.添加("请付款完成再离开!");
        }
        private void 显示催促付款选择框2_CheckedChanged(object sender, EventArgs e)
        {
            提醒付款按钮.Visible = (sender as CheckBox).Checked;
        }
        private void 催促付款选择框_CheckedChanged(object sender, EventArgs e)
        {
            if (催促付款选择框.Checked)
                提醒付款();
        }
        #endregion

        private void checkBox54_CheckedChanged(object sender, EventArgs e)
        {
            显示记录页();
            主数据表格.适应列宽度();
        }
        #region 保存设置
        private void 撤销设置更改按钮_Click(object sender, EventArgs e)
        {
            // Reload throws away unsaved setting changes and reads the stored values; the applied
            // state is then reset and rebuilt, and autostart is re-applied only when it is
            // enabled.
            软件设置.Reload();
            应用设置更改归零();
            初始化应用设置();
            if (软件设置.开机启动) 应用开机启动(true);
            应用窗口设置();
        }
        #endregion

        #region 主题设置
        /// <summary>
        /// Walks the control tree recursively; only 按钮 controls use the color argument, while group
        /// boxes, containers and checkboxes take their colours from 主题.
        /// </summary>
        private static void 更改背景色(Control control, Color color)
        {
            if ((control as 按钮) is 按钮 a按钮)
            {
                a按钮.BaseColor = color;
                a按钮.ForeColor = 主题.字体颜色;
            }
            else if ((control is 自动大小分组框) || (control is 功能组选择框) || control is 控件容器框)
                control.BackColor = 主题.BackColor;
            else if ((control is 选择框) && (control as 选择框) != null)
                control.ForeColor = 主题.文本字体颜色;
            foreach (Control item in control.Controls)
            {
                更改背景色(item, color);
            }
        }

        private void color默认字体颜色_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a user choice applies; the chained assignment stores the colour in both 主题 and
            // 软件设置 before repainting, and a failed cast or missing item is swallowed.
            if ((sender as Control).Focused)
            {
                try
                {
                    主题.默认背景色
                        = 软件设置.默认背景色
                        = (Color)(sender as ComboBox).SelectedItem;
                    更改背景色(this,
                        主题.默认背景色);
                }
                catch (Exception) { }
            }
        }

        private void comboBox提示文本颜色_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender as Control).Focused)
            {
                try
                {
                    // The floating window's text colour and the setting are set together, then the
                    // window is shown again through its own 开始执行.
                    悬浮窗.内容框.ForeColor
                        = 软件设置.悬浮提示字体颜色
                        = (Color)(sender as ComboBox).SelectedItem;
                    悬浮窗.开始执行(悬浮窗.显示窗口);
                }
                catch (Exception) { }
            }
        }

        #endregion

        private void FlowLayoutPanel14_MouseEnter(object sender, EventArgs e)
        {
            悬浮窗.开始执行(悬浮窗.显示窗口);

        }
        #region 界面快捷访问

        private void 按钮到账触发按键_Click(object sender, EventArgs e)
        {
            切换窗口(new 到账触发按键配置());
        }

        private void 刷新快捷键()
        {
            // Both shortcut labels are rebuilt from the stored settings through 按键代码's text form.
            暂停播放音乐视频快捷键.Text = new 按键代码(软件设置.key, 软件设置.Ctrl, 软件设置.Shift, 软件设置.Alt).ToString();
            主窗口快捷键设置.Text = new 按键代码(软件设置.窗口快捷键).ToString();
        }

        private void 暂停播放音乐视频快捷键_Click(object sender, EventArgs e)
        {
            var 设置快捷键 = new 按键设置(软件设置.key, 软件设置.Ctrl, 软件设置.Shift, 软件设置.Alt);
            if (设置快捷键.ShowDialog(this) == DialogResult.OK)
            {
                // Only OK writes back key and modifiers, then the labels are refreshed.
                软件设置.key = 设置快捷键.设置.KeyCode;
                软件设置.Alt = 设置快捷键.设置.Alt;
                软件设置.Ctrl = 设置快捷键.设置.Ctrl;
                软件设置.Shift = 设置快捷键.设置.Shift;
                刷新快捷键();
            }
        }

        private void 主窗口快捷键设置_Click(object sender, EventArgs e)
        {
            var 设置快捷键 = new 按键设置(软件设置.窗口快捷键);
            if (设置快捷键.ShowDialog(this) == DialogResult.OK)
            {
                // Nothing changes when the same key is chosen; otherwise the old window hotkey is
                // unloaded before the new one is registered, so two registrations never exist at
                // once.
                if (!(软件设置.窗口快捷键 == 设置快捷键.设置.按键))
                {
                    软件设置.窗口快捷键 = 设置快捷键.设置.按键;
                    刷新快捷键();
                    注册快捷键.卸载(打开窗口快捷键);
                    注册显示软件快捷键();
                }
            }
        }

        private void 手机页面广告设置_Click(object sender, EventArgs e)
        {
            切换窗口<手机页面广告设置>();
        }

        private void 主数据表格_Enter(object sender, EventArgs e)
        {
            // Entering and leaving the table both run the same delayed visibility check.
            刷新列表调节Visible();
        }

        private void 主数据表格_Leave(object sender, EventArgs e)
        {
            刷新列表调节Visible();
        }

        private void 汇总累计标签_TextChanged(object sender, EventArgs e)
        {
            汇总累计标签.刷新汇总累计标签字体();
        }

        private void 收款播报语音设置_Click_2(object sender, EventArgs e)
        {
            功能函数.打开网址("https://articles.example/broadcast-voice-setup");
        }

        private void 列表配置教程按钮_Click(object sender, EventArgs e)
        {
            // The record page and table-tuning panel are shown before the tutorial page opens.
            显示记录页();
            this.列表调节.Visible = true;
            功能函数.打开网址("https://articles.example/table-setup");
        }

        private void 远程帮助_Click(object sender, EventArgs e)
        {
            功能函数.打开网络文件("https://dl.todesk.com/windows/ToDesk_Lite.exe");
        }

        private void 主数据表格_Click(object sender, MouseEventArgs e)
        {
            this.列表调节.Visible = true;
        }

        private void 记录页工具条Panel_Click(object sender, EventArgs e)
        {
            // Clicking the toolbar also syncs the Alipay button with whether Alipay is enabled and
            // toggles the filter container.
            支付宝状态button.Visible = 支付宝账号.是否启用();
            设置监控公众号收款按钮.Visible = false;
            筛选容器.Visible = !筛选容器.Visible;
        }

        private void checkBox6_CheckedChanged_1(object sender, EventArgs e)
        {
            // The checkbox drives both the Alipay button's visibility and starting or logging out
            // the Alipay accounts.
            支付宝状态button.Visible = this.checkBox6.Checked;
            if (checkBox6.Checked)
                开启支付宝();
            else
                支付宝账号.退出支付宝s();
        }

        private void 按钮联系顾客_Click(object sender, EventArgs e)
        {
            主数据表格.打开顾客列表(主数据表格.CurrentRow);
        }

        private void 语音时态tabControl_Selected(object sender, TabControlEventArgs e)
        {
            语音试听button.Text = "试听" + e.TabPage.Text;
        }

        private void 窗口最大高度_Click(object sender, EventArgs e)
        {
            int h;
            // Toggles between full working-area height and a compact height; e.g. work area 1040
            // with the grid 800 tall wanting 500 gives spare 300, so height 740 and Top
            // (1040-740)/2 = 150. Spare space of zero or less, or a result under 660, gives 660.
            int height = Screen.GetWorkingArea(this).Height;
            if (Height == height)
            {
                h = (主数据表格.Height - 主数据表格.PreferredSize.Height);
                if (h > 0) h = Height - h;
                if (h < 660) h = 660;
                Top = (height - h) / 2;
            }
            else
            {
                h = height;
                Top = 0;
            }
            Height = h;
        }

        private void 记录页工具条Panel_MouseEnter(object sender, EventArgs e)
        {
            (sender as Control).BackColor = 主题.选择背景色;
        }

        private void 记录页工具条Panel_MouseLeave(object sender, EventArgs e)
        {
            (sender as Control).BackColor = 主题.BackColor;
        }

        internal static void 收钱选项卡()
        {
            // Switches the main window to the merged payment-code tab.
            Def.切换选项卡(Def.tabPage合并码);
        }

        private void 汇总累计标签_Enter(object sender, EventArgs e)
        {

            // Entering the total label shows and focuses the filter container and shows the
            // summary toolbar unless summaries are hidden.
            筛选容器.Visible = true;
            筛选容器.Focus();
            显示汇总工具条();
        }

        private void button日志_Click(object sender, EventArgs e)
        {
            视图列表.选择("日志记录");
            // Selects the log view and opens a separate log window each time.
            new 公共功能.日志窗口().Show();
        }

        private void 按钮设置支付宝_Click(object sender, EventArgs e)
        {
            支付宝账号.启用支付宝();
        }

        private void 关闭断网通知按钮_Click(object sender, EventArgs e)
        {
            // Turns the setting off, tells 消息处理 to stop the offline notice, and hides this button.
            软件设置.断网通知 = false;
            global::消息处理.断网通知(false);
            关闭断网通知按钮.Visible = false;
        }

        private void 按钮4_Click(object sender, EventArgs e)
        {
            切换窗口(new 查询软件用户());
        }

        private void 按钮设置语音_Click(object sender, EventArgs e)
        {
            选项卡.SelectedTab = tabPage语音;
        }

        private void 打开收款通道管理(object sender, EventArgs e)
        {
            打开收款管理器();
        }

        public void 打开收款管理器()
        {
            // A connected default WeChat opens the channel manager at 90% of the main window
            // height; otherwise monitoring is started and a background loop checks once a second,
            // reopening this method through Def.执行 once connected, for as long as the WeChat
            // process is open.
            if ((微信.默认微信 != null) && 微信.默认微信.已连接微信)
            {
                切换窗口(new 微信支付宝收款语音播报.收款通道管理窗口() { Height = (int)(Def.Height * 0.9F) });
            }
            else
            {
                提醒("本功能需要先关联微信!");
                启用微信收款监控();
                功能函数.唯一后台线程(() =>
                {
                    do
                    {
                        Thread.Sleep(1000);
                        if ((微信.默认微信 != null) && 微信.默认微信.已连接微信)
                        {
                            Def.执行(打开收款管理器);
                            break;
                        }
                    } while (微信.默认微信.进程已打开);
                });
            }
        }

        private void 添加收款按钮_Click(object sender, EventArgs e)
        {
            收款界面.Show收款界面();
        }

        private void 按钮重置_Click(object sender, EventArgs e)
        {
            // Resets the stored WeChat strength value to its fixed default.
            软件设置.微信强度值 = 62;
        }

        private void 预充值(object sender, EventArgs e)
        {
            切换窗口(new 会员营销.充值活动设置());
        }

        private void 关联支付宝_Click(object sender, EventArgs e)
        {
            切换窗口(new 关联支付宝());
        }

        private void 刷新列表调节Visible()
        {
            // Runs after 200 ms so focus has settled: a focused table shows the tuning panel and
            // hides the amount container, while a focused child of the panel keeps it as it is.
            定时执行(200, () =>
            {
                if (主数据表格.Focused)
                {
                    列表调节.Visible = true;
                    显示汇总控件金额容器(false);
                }
                else
                {
                    foreach (Control item in 列表调节.Controls)
                    {
                        if (item.Focused)
                            return;
                    }
                    列表调节.Visible = false;
                }
            });
        }

        private void 充值设置_Click(object sender, EventArgs e)
        {
            切换窗口<会员营销.充值活动设置>();
        }
        private void tabPage语音_Enter(object sender, EventArgs e)
        {
            // The speaker selector is created once, when the voice tab is first entered, and
            // brought to the front on every entry.
            if (a扬声器选择控件 == null)
                音量设置容器.Controls.Add(a扬声器选择控件 = new 扬声器选择控件());
            a扬声器选择控件.BringToFront();
        }

        private void 汇总工具条Panel_Click(object sender, EventArgs e)
        {
            // Clicking the summary toolbar flips the visibility of the amount container.
            显示汇总控件金额容器(!this.汇总控件容器.全部汇总控件.金额容器.Visible);
        }

        private void 时间标语标签_Click(object sender, EventArgs e)
        {
            // The network time is shown as text and also spoken; dddd adds the weekday name of the
            // current culture.
            var 北京时间1 = 网络时间.Now;

            提示("北京时间:" + 北京时间1.ToString("M月d号 H:mm dddd"));
            a语音?.添加(北京时间1.ToString("M月d号 H点mm分 dddd"));
        }


        private void 按钮_启用商家支付宝_Click(object sender, EventArgs e)
        {
            // Hides the button, turns on merchant collection in 配置 and then starts it.
            按钮_启用商家支付宝.Visible = false;
            配置.def.启用商家收款 = true;
            启用商家收款();
        }
        #endregion


        private void 列表调节_FontChanged(object sender, EventArgs e)
        {
            // The table-tuning panel uses 80% of the form font, truncated to a whole size.
            // Example: 9 pt gives 7.2, which truncates to 7. Setting an equal font raises no
            // FontChanged on .NET; Mono raises it for any new Font object, so it is compared here.
            var 字体 = new Font(Font.FontFamily, (int)(Font.Size * 0.8));
            if (!字体.Equals(列表调节.Font)) 列表调节.Font = 字体;
        }

        private void 选项卡_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void label软件剩余时间_TextChanged_1(object sender, EventArgs e)
        {
            // Forwards to the shared text-changed handler.
            编辑框文本内容发送改变(sender, e);
        }

        private void 按钮_管理公众号收款_Click(object sender, EventArgs e)
        {
            打开收款管理器();
        }

        private void 汇总工具条Panel_SizeChanged(object sender, EventArgs e)
        {
            // Setting Height raises SizeChanged again, so the handler unsubscribes while it sets
            // the panel to the container height plus its vertical margin.
            汇总工具条Panel.SizeChanged -= 汇总工具条Panel_SizeChanged;
            汇总工具条Panel.Height = this.汇总控件容器.Height + this.汇总控件容器.Margin.Vertical;
            汇总工具条Panel.SizeChanged += 汇总工具条Panel_SizeChanged;
        }

        private void 窗头显示提示选择框_CheckedChanged(object sender, EventArgs e)
        {
            // Binds or unbinds the window-title hint to match the checkbox.
            if (窗头显示提示选择框.Checked)
                绑定窗头显示提示();
            else
                撤销绑定窗头显示提示();
        }

        private void 按钮11_Click(object sender, EventArgs e)
        {
            收钱快报.窗口.分享.查看收益记录();
        }

        internal void 显示汇总控件金额容器(bool 显示)
        {
            this.汇总控件容器.显示汇总控件金额容器(显示);
        }

        internal void 显示全部汇总控件(bool 希望显示)
        {
            // Showing keeps the amount container hidden when summaries are hidden; hiding leaves
            // the toolbar visible unless summaries are hidden.
            if (希望显示)
            {
                汇总工具条Panel.Visible = true;
                if (隐藏汇总及笔数)
                    显示汇总控件金额容器(false);
            }
            else
                汇总工具条Panel.Visible = !隐藏汇总及笔数;
        }

        /// <summary>
        /// Designer-style disposal: owned components are released only on explicit disposal, then
        /// the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
