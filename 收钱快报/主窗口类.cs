/*
 * Drives the main window from startup to shutdown. Load starts 登陆 on a background thread. Its
 * blocking 在线服务.登陆 result goes to 处理登陆结果, which on success queues _登录成功窗口初始化 and then 启用收款监控播报 to
 * choose and start the payment channels. Form1_Shown defers 初始化 through BeginInvoke, which hooks
 * the online-service callbacks and settings tracking. Static state (Def, 正常运行, _悬浮窗, 提醒内容/提醒时间) is
 * shared with the static helpers. 退出软件 tears everything down and ends the process from timed
 * background threads. DefWndProc dispatches registered hotkeys, and the floating window runs its
 * own message loop on a separate STA thread.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using 收钱快报.ServiceReference2;
using 微信支付宝收款语音播报.Properties;
using 收钱快报.控件;
using System.Runtime.InteropServices;
using 收钱快报.窗口;
using System.Drawing;
using System.Collections.Generic;
using query;
using Bend.Util;
using 收钱快报.窗口.控件;
using System.Configuration;
using System.Threading.Tasks;
using System.ServiceModel;
using System.Collections.Concurrent;
using static 收钱快报.公共功能;
using static 文本;

namespace 收钱快报
{
    /// <summary>
    /// 主窗口
    /// </summary>
    public partial class 主窗口类 : 收钱快报窗口类
    {
        #region 构造方法

        /// <summary>
        /// 关闭店主设置
        /// </summary>
        public void 关闭店主设置()
        {
            // A null result means no 安全设置 instance is open, so there is nothing to close.
            安全设置 t设置 = 功能函数.唯一控件<安全设置>();
            if (t设置 != null)
            {
                添加唯一空闲执行(t设置.Dispose);
                t设置 = null;
            }
        }

        /// <summary>
        /// Runs on the background login thread. A null reply shows a message and returns without
        /// calling 登陆失败. Otherwise the reply is stored and the account is saved. If 正常运行 is still
        /// true, success is marked and window setup is queued. Any exception is logged, shown, and
        /// then falls through to 登陆失败.
        /// </summary>
        private void 处理登陆结果(ServiceReference2.登陆返回值 登陆值)
        {
            try
            {                
                if (登陆值 == null)
                {
                    信息框("登录失败,请更新软件!");
                    return;
                }

                在线服务.登陆值 = 登陆值;
                // A negative 使用期 sends control to Settings.选择设置配置 before the rest of the login
                // handling continues.
                if (登陆值.使用期 < TimeSpan.Zero)
                {
                    Settings.选择设置配置();
                }
                微信.用于登录的微信.更新会员到期日期();
                // The second argument is true only when the account's 编号 is still 0.
                数据库.默认.添加到保存组(微信.用于登录的微信, 微信.用于登录的微信.编号 == 0);
                微信.记住账号密码("zhid", 在线服务.id);

                if (登陆值 != null)
                {
                    提醒(登陆值.软件名称);
                    // If shutdown has already begun, the result is dropped silently, and neither
                    // success nor 登陆失败 is processed.
                    if (!正常运行)
                        return;
                    登陆成功 = true;
                    功能函数.唯一后台线程(网络时间.计算时间差);
                    // The control changes are queued rather than made here, because this method is
                    // reached from the thread that 主窗口类_Load started for 登陆.
                    添加唯一空闲执行(() =>
                    {
                        Def.button续费.Text = "充值";
                        _登录成功窗口初始化();
                    });
                    登录成功.要做的事();
                    return;
                }
            }
            catch (Exception ex)
            {
                记录异常(ex);
                MessageBox.Show("软件登录异常:" + ex.Message);
            }
            // Reached only through the catch block, because every other path above has already
            // returned.
            登陆失败();
        }
        /// <summary>
        /// Returns true only when 启用商家收款 is on and 商家收款接口信息.Get returns non-null, or when the user
        /// declines the prompt but keeps the feature. When 禁止自动启用商家收款码 is set, the user is asked
        /// first. Declining turns the feature off in memory and then asks whether to switch it off
        /// permanently. Accepting clears and saves the block flag, so the question is not asked
        /// next time.
        /// </summary>
        private bool 启用商家收款()
        {
            if (!配置.def.启用商家收款)
                return false;
            if (配置.def.禁止自动启用商家收款码)
            {
                if (!信息框("是否启用商家支付宝?"))
                {
                    配置.def.启用商家收款 = false;
                    if (信息框("是否关闭商家支付宝功能?"))
                    {
                        配置.保存("启用商家收款", false);
                        return false;
                    }
                    开始执行(按钮_启用商家支付宝.Show);
                    return true;
                }
                else
                {
                    配置.def.禁止自动启用商家收款码 = false;
                    配置.保存("禁止自动启用商家收款码", false);
                }
            }
            // Tries up to three times, logging only the first exception. The pauses grow with each
            // failure: 3000 ms after the first, 6000 ms after the second and 9000 ms after the
            // third, so a total failure returns false after about 18 seconds.
            var 失败次数 = 0;
            while (失败次数 < 3)
            {
                try
                {
                    return 商家收款接口信息.Get() != null;
                }
                catch (Exception ex)
                {
                    失败次数++;
                    if (失败次数 == 1)
                        记录异常(ex);
                    Thread.Sleep(3000 * 失败次数);
                }
            }
            return false;
        }
        /// <summary>
        /// Runs on the UI thread after a successful login. The part guarded by 视图列表 == null runs
        /// only once. A later call only refreshes the version, account and status controls.
        /// </summary>
        public void _登录成功窗口初始化()
        {
            // In 卸载模式, every other process named 收钱快报 is killed, skipping this one by Id. Failures
            // are ignored. 卸载 is called inside the loop, so it runs once per matching process.
            if (卸载模式)
            {
                Process[] ps = Process.GetProcessesByName("收钱快报");
                int id = Process.GetCurrentProcess().Id;
                foreach (var item in ps)
                {
                    try
                    {
                        if (item.Id != id)
                            item.Kill();
                    }
                    catch
                    {

                    }
                    卸载();
                }
            }

            label版本号.Text = $"版本号:{在线服务.软件版本号}";

            if (微信账号信息控件1 != null)
                微信账号信息控件1.set(微信.用于登录的微信);

            if (在线服务.No登陆)
            {
                Def.tabPage账号充值.Text = "登录";
            }
            else
            {
                // The share address is put in the title only for a 微信号 that does not start with
                // "wxid_". It also needs 显示下载地址 to be set or 使用期 to be at most one whole day. For
                // example, 1 day 5 hours gives Days = 1, which fails "> 1", so the address is
                // shown.
                if (!微信.微信号.StartsWith("wxid_") && (软件设置.显示下载地址 || !(在线服务.登陆值.使用期.Days > 1)))
                    Def.Text = $"收钱快报:" + 窗口.分享.取分享地址();
                账号信息更新显示();
                Def.微信状态button.Enabled = true;
                Def.支付宝状态button.Visible = true;
                // The renew button is shown, and 默认收费 is set, only when 隐藏默认收费方式 returns false for
                // the 收费方式 value cast to int.
                if (!隐藏默认收费方式((int)在线服务.登陆值.收费方式))
                {
                    Def.button续费.Visible = 默认收费 = true;
                }
            }
            if (软件设置.悬浮展示合并收款码)
                悬浮展示合并收款码(true);
            if (视图列表 == null)
            {
                查询工具条.Controls.Add(视图列表 = new 查询视图列表());
                查询工具条.SizeChanged += delegate
                {
                    // Centres the list vertically in the toolbar. With a 40-pixel toolbar and a
                    // 24-pixel list, the top margin is (40 - 24) / 2 = 8.
                    视图列表.Margin = new Padding(3,(查询工具条.Height - 视图列表.Height)/2, 0, 0);
                };
                视图列表.BringToFront();
                视图列表.刷新();
                视图列表.SelectedIndex = 0;
                // Payment monitoring starts only after the view list exists, and only on this
                // first pass.
                启用收款监控播报();
                刷新快捷键();

                if (授权模式)
                    收钱快报.窗口.账号.配置授权信息();
            }
        }

        /// <summary>
        /// 启用收款监控播报
        /// </summary>
        private void 启用收款监控播报()
        {
            // Automatic or silent mode goes straight to 微信 monitoring. Otherwise, unless 支付宝自动化 is
            // already on, the user is asked in turn: merchant collection, then 微信, then bank
            // monitoring. The last answer is stored in 支付宝自动化.
            if (软件设置.自动运行微信程序 || 静默模式)
                启用微信收款监控();
            else if (!软件设置.支付宝自动化)
            {
                // A successful merchant setup returns early, which skips both the 支付宝 start and
                // the final merchant call below.
                if (启用商家收款())
                    return;
                if (信息框("是否启用个人微信收款播报?"))
                    启用微信收款监控();
                else if (信息框("是否监控银行收款播报?"))
                    打开收款管理器();
                else 软件设置.支付宝自动化 = 信息框("是否启用个人支付宝收款播报?");
            }
            if (软件设置.支付宝自动化)
                支付宝账号.启用支付宝();

            // Runs on every path except that early return, so the merchant check and its retries
            // can run twice in a single call.
            启用商家收款();
        }

        /// <summary>
        /// The optional sound effect is queued before the spoken prompt, so it plays first.
        /// </summary>
        internal void 播报正在扫码()
        {
            if (软件设置.播报音效)
                a语音.添加(语音.扫码音效);
            a语音.添加(收款播报.开始支付提示语s.get());
        }
    

        
        
        /// <summary>
        /// Clears 登陆成功 and announces the failure. On the UI, the renew button becomes a retry
        /// button and the 账号充值 tab is selected.
        /// </summary>
        private void 登陆失败()
        {
            登陆成功 = false;
            提醒("软件登录失败!");
            开始执行(() =>
            {
                button续费.Text = "尝试登录";
                选项卡.SelectedTab = tabPage账号充值;
            });
        }
        
        /// <summary>
        /// 设置微信账号备份
        /// </summary>
        /// <param name="b">是否备份</param>
        public static void 启用备份微信账号功能(bool b)
        {
            // True starts watching config.data under the 微信 documents "All Users\config" folder;
            // false stops the watcher.
            if (b)
                微信.监听文件.启动监听处理器(微信.微信文档目录 + "\\All Users\\config\\", "config.data", false);
            else
            {
                微信.监听文件.Sopt();
            }
        }
        
        /// <summary>
        /// 在线服务.正在登陆 acts as a re-entry guard, so a second call made during a login returns at
        /// once. The side task waits 3 seconds and then polls every second. The first time the last
        /// service exception is an EndpointNotFoundException, it shows the offline notice. Once
        /// login ends, the notice goes back to the user's 断网通知 setting.
        /// </summary>
        public static void 登陆()
        {
            if (在线服务.正在登陆)
                return;
            在线服务.正在登陆 = true;
            Task.Factory.StartNew(() =>
            {
                var showtip = true;
                Thread.Sleep(3000);
                while (在线服务.正在登陆)
                {
                    if (showtip && ServiceInvoke.异常 is EndpointNotFoundException)
                    {
                        消息处理.断网通知(true);
                        showtip = false;
                    }
                    Thread.Sleep(1000);
                }
                if (!showtip) 消息处理.断网通知(软件设置.断网通知);
            });
                                
            微信.设置软件账号();
            启用备份微信账号功能(软件设置.备份微信账号);
            在线服务.id = 微信.wxid;
            收钱快报服务.SetWxid(微信.wxid);                    
            提示("正在登录...");
            // Blocks until the service replies, then handles the reply on this same background
            // thread.
            Def.处理登陆结果(在线服务.登陆(微信.微信号, 微信.微信昵称, 微信.手机号));
            // Clearing the flag ends the polling loop of the side task started above.
            在线服务.正在登陆 = false;
        }

        /// <summary>
        /// Loads the first C runtime that is available, trying the listed DLLs from msvcr120 down
        /// to msvcr71. It then calls its _controlfp export through a marshalled delegate with fixed
        /// arguments and frees the library. If no DLL loads, or the export is missing, it returns
        /// without calling anything.
        /// </summary>
        internal void ResetFPCR()
        {
            int hModule = Win32API.LoadLibrary("msvcr120.dll");
            if (hModule == 0)
                hModule = Win32API.LoadLibrary("msvcr110.dll");
            if (hModule == 0)
                hModule = Win32API.LoadLibrary("msvcr100.dll");
            if (hModule == 0)
                hModule = Win32API.LoadLibrary("msvcr80.dll");
            if (hModule == 0)
                hModule = Win32API.LoadLibrary("msvcr71.dll");
            if (hModule == 0)
            {
                return;
            }
            IntPtr procAddress = Win32API.GetProcAddress(hModule, "_controlfp");
            if (procAddress == IntPtr.Zero)
                return;
            My_controlfp invokeMethod = (My_controlfp)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(My_controlfp));
            invokeMethod.Invoke(0x9001F, 0xfffff);
            Win32API.FreeLibrary(hModule);
        }

        /// <summary>
        /// Returns true at once when the enhanced 微信 connection is up. Otherwise it asks the user,
        /// queues the enabling of 自动确认收款 and the advanced feature on a yes, and returns the current
        /// Checked state of 加强微信转账checkBox.
        /// </summary>
        internal bool 询问打开微信高级功能()
        {
            if (微信.增强微信已连接)
                return true;
            if (信息框("确认收款失败,是否启用微信高级功能?"))
            {
                执行(() =>
                {
                    软件设置.自动确认收款 = true;
                    启用高级微信功能(加强微信转账checkBox);
                });
            }
            return 加强微信转账checkBox.Checked;
        }
        #endregion
        #region 初始化
        /// <summary>
        /// Runs after the form is shown, through BeginInvoke. It connects 在线服务 to this window:
        /// account display updates are marshalled through base.执行, and heartbeats go to 在线服务心跳执行.
        /// In silent mode the window is hidden and no tray icon is created.
        /// </summary>
        void 初始化()
        {
            在线服务.账号信息更新显示 = delegate
            {
                base.执行(账号信息更新显示);
            };
            在线服务.主窗口心跳 = 在线服务心跳执行;
            try
            {
                主数据表格.IsAccessible = false;
                收钱快报.窗口.统计汇总.设置定时();
                base.设置窗口位置(软件设置.主窗口位置);
                窗口尺寸发生改变();
                关闭扩展功能();
                安装设置();
                初始化应用设置();
                if (静默模式)
                {
                    Visible = false;
                }
                else
                {
                    收款语音托盘 = new NotifyIcon();
                    收款语音托盘.ContextMenuStrip = 退出;
                    收款语音托盘.Icon = Icon;
                    收款语音托盘.Text = 快捷方式名称;
                    收款语音托盘.Visible = true;
                    收款语音托盘.MouseDown += 收款语音_MouseDown;

                    if (软件设置.启动时隐藏主窗口)
                        Visible = false;
                    Opacity = 1;
                }
            }
            catch (Exception ex)
            {
                记录异常(ex);
            }
        }

        /// <summary>
        /// Subscribes to SettingChanging before anything else, so later setting changes are
        /// applied, uploaded and tracked. It then starts each optional feature whose setting is on.
        /// The database backup event repeats every 30 minutes, starting from 网络时间.Now.
        /// </summary>
        private void 初始化应用设置()
        {
            软件设置.SettingChanging += SettingChangingEvent;
            if (软件设置.一直显示催促付款按钮)
                提醒付款按钮.Show();
            if (软件设置.调出窗口快捷键)
                注册显示软件快捷键();
            if (软件设置.悬浮展示微信收款码)
                悬浮展示微信收款码(true);
            if (软件设置.悬浮展示支付宝收款码)
                悬浮展示支付宝收款码(true);
            if (软件设置.启用自动收银操作)
                自动收银.开启(true);
            if (软件设置.断网通知)
                消息处理.断网通知(软件设置.断网通知);
            if (收款通知配置.one.接收另一台电脑的通知)
                MyHttpServer.开启(收款通知配置.one.接收端口号);
            if (软件设置.到账触发按键)
                到账触发按键功能.开启();
            if (软件设置.自动备份数据库)
                添加定时事件("备份数据库", 网络时间.Now, TimeSpan.FromMinutes(30), 数据库.默认.备份数据库, null);
        }

        private void 调整工具条控件位置()
        {
            // Pins the toolbar to the top-right corner. A client width of 800 and a toolbar width
            // of 200 give Left = 600.
            扩展工具条.Top = 2;
            扩展工具条.Left = ClientSize.Width - 扩展工具条.Width;
            扩展工具条.BringToFront();
        }
        #endregion
        public static void 记录登录信息(string s)
        {
            // Each call appends its text plus CRLF, so the label builds up the full login log.
            Def.开始执行(delegate
            {
                Control t = Def.label告知1;
                t.Text += s + "\r\n";                
            });
        }
        #region 窗口函数
        private void 主窗口类_Load(object sender, EventArgs e)
        {                     
            // The speech system is created before the login thread starts, because 提醒 speaks
            // through a语音.
            a语音 = new 语音播报系统();
            功能函数.唯一后台线程(登陆);
            应用窗口设置();
            if (授权模式)
            {
                // In 授权模式 the recharge tab is removed; 切换选项卡 can add it back later.
                选项卡.Controls.Remove(tabPage账号充值);
            }
            选项卡.SelectedTab = tabPage记录;
        }

        private void Form1_Shown(object sender, EventArgs e)
        {
            try
            {
                if (!软件设置.启动时隐藏主窗口)
                    激活窗口();
                播报人comboBox.Items.Add(软件设置.播报人);
                播报人comboBox.Text = 软件设置.播报人;
                基础功能.写注册项值("RALVANEX", "状态", "显示窗口");
            }
            catch (Exception ex)
            {
                记录异常(ex);
            }
            // Queued after the try block, so 初始化 still runs even if the steps above threw.
            BeginInvoke(new Action(初始化));
        }

        /// <summary>
        /// Every change is applied locally and uploaded first. When 自动保存设置 is on and 禁止保存设置 is off,
        /// Save is queued. Otherwise the change is tracked in 设置已更改内容 against 软件设置.初始值. That map
        /// drives the save button and its tooltip. Window geometry, 窗口状态 and 微信版本号 are never
        /// tracked. Exceptions in the tracking part are ignored.
        /// </summary>
        public static void SettingChangingEvent(object sender, SettingChangingEventArgs e)
        {
            string SettingKey = e.SettingName;
            object NewValue = e.NewValue;
            Settings.应用设置(SettingKey, NewValue);
            在线服务.上传设置(SettingKey, NewValue?.ToString());
            if (配置.def.自动保存设置 && !软件设置.禁止保存设置)
            {
                添加唯一空闲执行(软件设置.Save);
            }
            else
            {
                if (SettingKey.Contains("窗口位置") || SettingKey.Contains("悬浮位置")
                    || SettingKey == "窗口大小"
                    || SettingKey == "微信版本号")
                {
                    return;
                }
                if (SettingKey == "窗口状态")
                {
                    return;
                }
                try
                {
                    // Removing the old entry first keeps one entry per key and lets a return to
                    // the default drop it. For example, if the default is True, setting False adds
                    // "False"; setting True again removes the entry, Count drops to 0 and the save
                    // button is hidden.
                    if (Def.设置已更改内容.ContainsKey(SettingKey))
                        Def.设置已更改内容.Remove(SettingKey);
                    object defaultVal = 软件设置.初始值[SettingKey];
                    // A null value is tracked only when the default is not also null.
                    if (NewValue == null)
                    {
                        if (defaultVal == null)
                            return;
                        Def.设置已更改内容.Add(SettingKey, null);
                    }
                    else if (!NewValue.Equals(defaultVal))
                    {
                        // Line breaks inside a value become ";" so each setting takes one line in
                        // the tooltip.
                        Def.设置已更改内容.Add(SettingKey, NewValue.ToString().Replace("\r\n", ";"));
                    }
                    if (Def.设置已更改内容.Count == 0)
                        Def.开始执行(() => Def.设置保存设置按钮显示(false));
                    else
                    {
                        Def.开始执行(() => Def.设置保存设置按钮显示(true));
                        string str = "";
                        foreach (KeyValuePair<string, string> i in Def.设置已更改内容)
                        {
                            // 翻译 shows "True"/"False" as 是/否 in the tooltip.
                            str += i.Key + ":" + Def.翻译(i.Value) + "\r\n";
                        }

                        Def.开始执行(() =>
                        {
                            Def.toolTip.SetToolTip(Def.保存设置button, str);
                        });

                    }
                }
                catch (Exception ex)
                {
                }
            }

        }
        #endregion

        private void Form1_Deactivate(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 切换选项卡
        /// </summary>
        /// <param name="TabPage">要切换到的选项卡</param>
        public void 切换选项卡(TabPage TabPage)
        {
            // Adds back a tab that was removed (for example, the recharge tab in 授权模式) before
            // selecting it.
            if (!选项卡.Controls.Contains(TabPage))
                选项卡.Controls.Add(TabPage);
            激活窗口();
            选项卡.Show();
            选项卡.SelectedTab = TabPage;
        }
        
        /// <summary>
        /// 强制打开记录页
        /// </summary>
        internal void 显示记录页()
        {
            激活窗口();
            选项卡.SelectedTab = tabPage记录;
        }
        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            退出软件();
        }
        /// <summary>
        /// Called on every online-service heartbeat, as set in 初始化. It may start the scan-notice
        /// service and invokes 上传 when that has been assigned. It then reads 心跳时间间隔 from the login
        /// reply. A value of -2 forces an exit with a message, -3 ends the process at once with no
        /// UI, and any other value returns true.
        /// </summary>
        public static bool 在线服务心跳执行()
        {
            if (配置.开启合并收款码扫码通知())
                开启扫码提示服务(true);
            上传?.Invoke();
            if (在线服务.登陆值.心跳时间间隔 == -2)
            {
                强制退出("强制退出软件,请使用最新版本");
                Def.执行(Def.退出软件);
                return false;
            }
            else if (在线服务.登陆值.心跳时间间隔 == -3)
            {
                // 正常运行 is cleared before ending the process, so anything still checking it stops
                // its work.
                正常运行 = false;
                Environment.Exit(0);
                Process.GetCurrentProcess().Kill();
                return false;
            }
            else
                return true;
        }

        private void 退出ToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            退出软件Invoke();
        }

        /// <summary>
        /// 强制退出
        /// </summary>
        /// <param name="理由">退出的理由</param>
        public static void 强制退出(string 理由)
        {
            // The connection is closed and the user logged out first. The thread started next ends
            // the process after 20 seconds, even while the blocking MessageBox below is still
            // open.
            ServiceInvoke.关闭();
            在线服务.退出();
            new Thread(delegate (object state)
            {
                Thread.Sleep(20000);
                Environment.Exit(0);
                Process.GetCurrentProcess().Kill();
            }).Start();
            提醒(理由);
            MessageBox.Show(理由);
            Def.执行(Def.退出软件);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // On Windows shutdown, closing is not cancelled, and the app force-exits.
            if (e.CloseReason == CloseReason.WindowsShutDown)
            {
                正常运行 = false;
                base.OnFormClosing(e);
                功能函数.强制退出软件();
                return;
            }
            // Once shutdown has begun (正常运行 false), the form is allowed to close normally.
            if (!正常运行)
            {
                base.OnFormClosing(e);
                return;
            }
            // A visible window is hidden and the close is cancelled, so the close button sends it
            // to the tray. If the window is already hidden, the close is not cancelled.
            if (this.Visible) // 判断窗口是否已经关闭，如果没有，这就关闭，同时终止关闭过程(e.Cancel = true)
            {
                this.Visible = false;
                e.Cancel = true;
            }
            // Only a TWizardForm window whose title starts with "安装" and contains 收钱 or 收款 causes
            // an exit.
            IntPtr hwndInstall = Win32API.FindWindow("TWizardForm", null);// 查找安装程序窗口            
            if (hwndInstall != IntPtr.Zero)// 安装程序窗口是否存在
            {
                string winTitle = Win32API.获取窗口标题(hwndInstall);    // 获取安装程序窗口的标题                        
                if (winTitle.StartsWith("安装"))
                {
                    if (winTitle.Contains("收钱") || winTitle.Contains("收款"))
                    {
                        提醒("有安装程序,正在退出收钱快报");
                        // Waits in 100 ms steps until speech stops. Because it is a do-while, it
                        // always waits at least 100 ms.
                        do
                        {
                            Thread.Sleep(100);
                        } while (a语音.正在播放);
                        // Clearing the pending changes stops 退出软件 from asking whether to save.
                        设置已更改内容.Clear();
                        启动.关闭进程守护();
                        退出软件();
                    }
                }
            }
        }

        /// <summary>
        /// 数字显示收款界面
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {

            base.OnKeyPress(e);
            // A digit opens 收款界面 with that digit, unless focus is in an editable text box. If
            // finding the focused control throws, the digit still opens it.
            if (e.KeyChar >= '0' && e.KeyChar <= '9')
            {
                try
                {
                    Control c;
                    c = GetFocusedControl();
                    if ((c as TextBoxBase)?.ReadOnly == false)
                        return;
                }
                catch
                {

                }
                收款界面.Show(e.KeyChar);
            }


        }

        /// <summary>
        /// 窗口消息
        /// </summary>
        /// <param name="m"></param>
        protected override void DefWndProc(ref Message m)
        {
            try
            {
                // Default processing runs first for every message. Each early return below only
                // skips the remaining checks, so only the 786 and 17 branches change anything.
                base.DefWndProc(ref m);
                if (m.Msg == 0x47)
                    return;
                if (m.Msg == 0x1C)
                    return;
                #region 
                if (m.Msg == 0x0086)
                {

                    return;
                }

                if (m.Msg == 0x0006)
                {
                    return;
                }

                if (m.Msg == 0x0046)
                {

                    return;
                }
                if (m.Msg == 0x0084)
                {

                    return;
                }

                if (m.Msg == 0x0AE)
                {

                    return;
                }

                if (m.Msg == 0x0020)
                {
                    return;
                }

                if (m.Msg == 0xC1DC)
                {
                    return;
                }

                if (m.Msg == 512)
                {
                    return;
                }

                if (m.Msg == 675)
                {
                    return;
                }

                if (m.Msg == 528)
                {
                    return;
                }

                if (m.Msg == 160)
                {
                    return;
                }

                if (m.Msg == 674)
                {
                    return;
                }

                if (m.Msg == 33)
                {
                    return;
                }

                if (m.Msg == 10)
                {
                    return;
                }

                if (m.Msg == 127)
                {
                    return;
                }

                if (m.Msg == 55)
                {
                    return;
                }

                if (m.Msg == 31)
                {
                    return;
                }

                if (m.Msg == 10)
                {
                    return;
                }

                if (m.Msg == 258 || m.Msg == 262)
                {
                    return;
                }
                if (m.Msg == 646)
                {                    
                    return;
                }

                // WParam holds the registered hotkey id. For a hotkey with no modifiers, the key
                // is unregistered, pressed by simulation and registered again, so it still arrives
                // as a normal keystroke. The hotkey's action then runs, and its exceptions are
                // ignored.
                if (m.Msg == 786)
                {
                    var id = m.WParam.ToInt32();
                    var q = 注册快捷键.list.Find(a => a.id == id);
                    if (q != null)
                    {
                        try
                        {
                            if (q.fsModifiers == Win32API.KeyModifiers.None)
                            {
                                q.UnregisterHotKey();
                                Win32API.模拟按键(q.vk);
                                q.RegisterHotKey();
                            }
                            q.action();//消息循环，接受到快捷键被按下的消息，并执行定义的方法                      
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
                if (m.Msg == 256)
                {
                    return;
                }
                // Clears 正常运行, so a later OnFormClosing lets the form close instead of hiding it.
                if (m.Msg == 17)
                {
                    正常运行 = false;
                    return;
                }

                if (m.Msg == 133 || m.Msg == 134)
                {
                    return;
                }
                #endregion
            }
            catch (Exception ex)
            {
                记录异常(ex);
            }
        }
        private void 安装设置()
        {
            try
            {
                // Uses the text that 取中间字段 returns for the "(" and ")" delimiters in 安装包路径. If
                // that text is "播报音效, 开机启动", both settings are set to true. Blank names are
                // skipped, and a name that fails is skipped on its own.
                string ds = 取中间字段(在线服务.安装包路径, "(", ")");
                string[] a = ds.Split(',');
                foreach (var item in a)
                {
                    try
                    {
                        string s = item.Trim();
                        if (s != "")
                            软件设置[s] = true;
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        public void _显示软件()
        {
            激活窗口();
        }
        public void 显示软件()
        {
            // Marshalled through base.执行 so it can be called from any caller.
            base.执行(_显示软件);
        }

        public void 退出软件Invoke()
        {
            // Invoke waits until 退出软件 finishes on the UI thread.
            base.Invoke(new Action(退出软件));
        }
        string 翻译(string s)
        {
            switch (s)
            {
                case "True":
                    return "是";
                case "False":
                    return "否";                
                default:
                    return s;
            }
        }

        /// <summary>
        /// 当退出软件时执行的实践
        /// </summary>
        public event Action 退出软件要执行的;
        /// <summary>
        /// With pending setting changes, it offers to save. Choosing not to save asks again whether
        /// to quit, and a no there cancels the exit. It recreates the Startup-folder shortcut if
        /// 开机启动 is on and the shortcut is missing. After that it hides the window, stops services,
        /// closes the database and ends the process from two background threads.
        /// </summary>
        public void 退出软件()
        {
            if (正常运行&&设置已更改内容!=null&&设置已更改内容.Count!=0)
            {
                提示(toolTip.GetToolTip(保存设置button));
                if (信息框("设置已更改,是否保存更改?"))
                {
                    保存设置();
                }
                else
                {
                    if (!t询问是否("是否退出软件?"))
                        return;
                }
            }
            if (软件设置.开机启动)
            {
                string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "收钱快报.lnk");
                if (!File.Exists(file))
                    应用开机启动(true);
            }
            Hide();
            提示("正在退出软件");
            支付宝账号.退出支付宝s();
            try
            {
                // Subscriber exceptions are logged so that one failing handler cannot stop the
                // shutdown.
                退出软件要执行的?.Invoke();
            }
            catch (Exception ex)
            {
                记录异常(ex);
            }
            if (软件设置.自动备份数据库)
                数据库.默认.备份数据库(null);            
            // From here on, OnFormClosing no longer hides the window and cancels the close.
            正常运行 = false;
            a语音?.清空();
            启动.退出();
            收钱快报服务.退出();
            try
            {
                // The tray icon is disposed through base.执行 so the work happens on the form's
                // thread.
                base.执行(() =>
                {
                    Hide();
                    收款语音托盘.Visible = false;
                    收款语音托盘.Dispose();
                });
                a语音.清空();
                if (软件设置.删除收款记录)
                {
                    数据库.默认.DeleteAll<收款记录类>();
                    提示("收款记录已被自动清空!");
                }
                数据库.默认.Close();
            }
            catch (Exception ex)
            {
            }
            // Backstop that ends the process about 3 seconds later, even if the logout thread
            // below hangs.
            new Thread(delegate (object state)
            {
                Thread.Sleep(3000);
                Environment.Exit(0);
                Process.GetCurrentProcess().Kill();
            }).Start();
            // Logs out of 收款播报 and 在线服务, then ends the process; a logout exception does not block
            // the exit.
            new Thread(delegate ()
            {
                try
                {
                    收款播报.退出();
                    在线服务.退出();
                }
                catch (Exception ex)
                {

                }
                Environment.Exit(0);
                Process.GetCurrentProcess().Kill();
                Close();
            }).Start();

        }

        /// <summary>
        /// 悬浮窗
        /// </summary>
        public static 悬浮窗口 悬浮窗
        {
            get
            {
                // Created lazily, and only while 显示悬浮窗 is on. With the setting off, the getter
                // returns null or the existing, possibly disposed, instance.
                if (_悬浮窗 == null || _悬浮窗.IsDisposed)
                {
                    if (软件设置.显示悬浮窗)
                    {
                        _悬浮窗 = 创建悬浮窗();
                    }
                }
                return _悬浮窗;
            }
        }

        /// <summary>
        /// Invoked on each heartbeat when assigned.
        /// </summary>
        public static Action 上传 { get; internal set; }

        private static 悬浮窗口 创建悬浮窗()
        {
            // Cleared first so that the wait loop below waits for the new instance, not a stale
            // disposed one.
            _悬浮窗 = null;
            // The window runs its own message loop on a dedicated STA thread, independent of the
            // main UI thread.
            Thread thread = new Thread(delegate ()
            {
                try
                {
                    _悬浮窗 = new 悬浮窗口();
                    Application.Run(_悬浮窗);
                }
                catch (Exception ex)
                {
                    记录异常(ex);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Name = "悬浮窗";
            thread.Start();
            // Polls every 10 ms until the new window exists and has a handle, so 开始执行 can marshal
            // onto its thread.
            while (_悬浮窗 == null || !_悬浮窗.IsHandleCreated)
                Thread.Sleep(10);
            _悬浮窗.开始执行(() =>
            {
                _悬浮窗.初始化窗口位置(软件设置.悬浮位置);
                if (软件设置.桌面提示双屏)
                    _悬浮窗.开启双屏(true);
            });
            return _悬浮窗;
        }

        /// <summary>
        /// 设置微信状态
        /// </summary>
        /// <param name="paytype">账户类型</param>
        /// <param name="online">账户状态</param>
        public static int 状态通知(string paytype, string account, string online)
        {
            if (paytype == "wxpay")
                Def.BeginInvoke(new Action(() =>
                {
                    Def.微信状态button.Text = online;
                }));
            else if (paytype == "alipay")
            {
                if (Def.支付宝状态button == null)
                    return 0;
                添加唯一空闲执行(() => 设置支付宝状态(online));
                if (online.StartsWith("申请授权"))
                {
                    if (在线服务.多开账号("支付宝" + account))
                        return 1;
                    if (软件运行.到期充值到期("如需支持多账号支付宝,请充值"))
                    {
                        MessageBox.Show("多支付宝账号失败!");
                        return 0;
                    }
                    if (在线服务.多开账号("支付宝" + account))
                        return 1;
                }
                else
                    在线服务.设置关闭倒计时时间(65);
            }
            return 0;
        }
        public static void 设置支付宝状态(string online)
        {
            Def.支付宝状态button.Show();
            Def.支付宝状态button.Text = online;
            // "请登录" is checked before "登录成功"; text containing neither leaves the 登录成功 flag
            // unchanged.
            if (online.Contains("请登录"))
                支付宝账号.主.登录成功 = false;
            else if (online.Contains("登录成功"))
                支付宝账号.主.登录成功 = true;
            在线服务.设置状态("", online);
        }

        private void listView收款记录_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Draws only the focus rectangle; the text is drawn in DrawSubItem.
            if ((e.State & ListViewItemStates.Focused) != 0)
            {
                e.DrawFocusRectangle();
            }
        }

        private void listView收款记录_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            try
            {
                Rectangle itemRect = e.Bounds;

                //如果是第一列
                if (e.ColumnIndex == 0)
                {
                    //如果该项被选中
                    if (e.Item.Selected)
                    {
                        // A selected row's background is filled only for the first column.
                        e.Graphics.FillRectangle(Brushes.Bisque, itemRect);
                    }
                }

                StringFormat flags = new StringFormat(StringFormatFlags.NoWrap);
                // Column 0 text is right-aligned.
                if (e.Header.Index <= 0)
                {
                    flags.Alignment = StringAlignment.Far;
                    flags.Trimming = StringTrimming.None;
                }
                收款记录类 t;
                // Rows show newest first. With 10 records, row 0 maps to 账单[9] and row 9 to 账单[0].
                t = 收款记录处理队列.账单[收款记录处理队列.账单.Count - 1 - e.ItemIndex];
                Brush b;
                // Failed records are red, 微信 records Indigo, 支付宝 records Blue and everything else
                // black.
                if (!t.is成功)
                    b = Brushes.Red;
                else if (t.类型.StartsWith("微信"))
                    b = Brushes.Indigo;
                else if (t.类型.StartsWith("支付宝"))
                    b = Brushes.Blue;
                else b = Brushes.Black;
                if(e.ColumnIndex==0)
                {
                    if (e.Item.ImageIndex!=-1)
                        e.Item.ImageList.Draw(e.Graphics, new Point(e.Bounds.Left, e.Bounds.Top + (e.Bounds.Height - e.Item.ImageList.ImageSize.Height) / 2), e.Item.ImageIndex);
                     // The text is shifted by the image width even when the row has no image, so
                     // first-column text keeps the same alignment.
                     itemRect.X += e.Item.ImageList.ImageSize.Width;
                    itemRect.Width -= e.Item.ImageList.ImageSize.Width;
                }
                e.Graphics.DrawString(e.SubItem.Text, e.SubItem.Font, b, itemRect, flags);
            }
            catch (Exception ex)
            {

            }
        }

        private void listView收款记录_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        public static void 提醒(string nr) => 提醒(nr, null);
        /// <summary>
        /// Does nothing in silent mode. Otherwise the text is always shown, but repeated identical
        /// text is spoken at most once every 11 seconds. The same message at 0 s and 5 s is spoken
        /// once; at 12 s it is spoken again.
        /// </summary>
        public static void 提醒(string nr, Image image)
        {
            if (静默模式)
                return;
            try
            {
                提示(nr, image);
                DateTime now = DateTime.Now;
                if (提醒内容 == nr && (now - 提醒时间).TotalSeconds < 11.0)
                    return;
                提醒内容 = nr;
                提醒时间 = now;
                a语音?.添加(nr);
            }
            catch (ThreadAbortException taex)
            {
            }
            catch (Exception ex)
            {
                记录异常(ex);
            }
        }
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            // Only a focused checkbox (a user click) acts. Unchecking disposes the window on its
            // own thread and clears the field, so the next access to 悬浮窗 creates a fresh window.
            if (桌面提示checkBox.Focused)
                if (桌面提示checkBox.Checked)
                    悬浮窗口.展示("hello,老板!", Icon.ToBitmap());
                else
                {
                    if (_悬浮窗 != null && !_悬浮窗.IsDisposed)
                    {
                        _悬浮窗.开始执行(_悬浮窗.Dispose);
                        _悬浮窗 = null;
                    }                    
                }
        }

        /// <summary>
        /// 通过收钱快速管理器界面显示文本信息
        /// </summary>
        /// <param name="nr"></param>
        public static void 提示(string nr)
        {
            提示(nr, null);
        }
        /// <summary>
        /// 通过收钱快速管理器界面显示文本信息
        /// </summary>
        /// <param name="nr"></param>
        public static void 提示(string nr, Image i)
        {
            try
            {
                悬浮窗口.展示(nr, i);
            }
            catch (Exception ex)
            {
                // Reading 悬浮窗 here can create the window when 显示悬浮窗 is on. The error is logged
                // only if that window exists and has been created.
                if (悬浮窗 != null && 悬浮窗.Created)
                    记录异常(ex);
            }
        }

        private void 启用微信收款监控()
        {
            // Cancelling the guide aborts the setup; the guide is skipped when its setting flag is
            // off.
            if(!引导提示("微信引导提示", "为了您能安心使用,建议您给账号和资金上(免费的)保险!\r\n" +
                "手机端微信>我>支付>钱包>安全保障>百万保障\r\n", Resources.微信百万保障))
                return;

            // A window that needs handling blocks monitoring and shows which process to deal with.
            // If 微信 is not running, the monitor starts in the background, and a false result from
            // 唯一后台线程 opens the manager instead. If 微信 is running but the user declines monitoring,
            // the manager is queued.
            if (微信.处理要处理的窗口())
            {
                微信.设置状态仅("请先处理:" + 微信.要处理的窗口进程.ProcessName);
            }
            else if (!微信.微信已启动)
            {
                if (!功能函数.唯一后台线程(收款播报.启动微信消息监控程序))
                    开始执行(打开微信管理器);
            }
            else
            {
                try
                {
                    if (!微信.默认微信.询问开启收款监控())
                    {
                        添加唯一空闲执行(打开微信管理器);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 引导提示
        /// </summary>
        /// <param name="a"></param>
        /// <param name="提示内容"></param>
        /// <param name="图片"></param>
        /// <returns></returns>
        public static bool 引导提示(string a,string 提示内容, Bitmap 图片)
        {
            // The flag named by a must be a boolean setting. Ignore turns the flag off so the
            // guide never shows again, and Cancel announces the cancel and returns false. Any
            // other result, or a flag that is off, returns true.
            if ((bool)软件设置[a])
            {
                var rs = Def.切换窗口(new 窗口.引导提示
                    (提示内容, 
                    图片));
                if (rs == DialogResult.Ignore)
                    软件设置[a] = false;
                else if (rs == DialogResult.Cancel)
                {
                    提醒("已取消操作");
                    return false;
                }
            }
            return true;
        }

        private void button4_Click(object sender, EventArgs e)
        {
            启用微信收款监控();
        }
    }
}
