using System;
using System.Drawing;
using System.Windows.Forms;
using 收钱快报.窗口.控件;

namespace 收钱快报
{
    /// <summary>
    /// 主窗口的控件与布局：选项卡 记录 / 账号充值 / 合并码 / 语音 / 设置，托盘菜单，表格右键菜单，定时器
    /// </summary>
    public partial class 主窗口类
    {
        /// <summary>
        /// 唯一的主窗口
        /// </summary>
        public static 主窗口类 Def;
        /// <summary>
        /// 语音播报队列，窗口加载时创建
        /// </summary>
        public static 语音播报系统 a语音;
        /// <summary>
        /// 以 un 参数启动：登录后卸载
        /// </summary>
        public static bool 卸载模式;
        static 悬浮窗口 _悬浮窗;

        private System.ComponentModel.IContainer components;
        public NotifyIcon 收款语音托盘;
        public ContextMenuStrip 退出, 表格右键菜单;
        ToolStripMenuItem 退出ToolStripMenuItem, 退出ToolStripMenuItem2, 添加ToolStripMenuItem, toolStripMenuItem4, 查看顾客ToolStripMenuItem, 添加收款ToolStripMenuItem2,
            添加更多列ToolStripMenuItem, 列ToolStripMenuItem, 行ToolStripMenuItem, 行详细数据ToolStripMenuItem, toolStripMenuItem9, 统计此列ToolStripMenuItem,
            删除最后一单ToolStripMenuItem1, 添加赊账ToolStripMenuItem2, 增强显示效果ToolStripMenuItem, 搜索ToolStripMenuItem, 所有行ToolStripMenuItem;
        Timer 定期;

        public 选项卡 选项卡;
        public TabPage tabPage记录, tabPage账号充值, tabPage合并码, tabPage语音, tabPage设置;
        /// <summary>
        /// 隐藏选项卡头时，设置按钮显示的那一页
        /// </summary>
        TabPage TabPage;
        TabPage 当前TabPage;

        // 记录页
        public Panel 记录panel, 汇总工具条Panel;
        public FlowLayoutPanel 记录页工具条Panel, 查询工具条, 扩展工具条, 筛选容器, 底部panel, 列表调节, 付款时面板;
        public 数据表格主 主数据表格;
        public 查询视图列表 视图列表;
        /// <summary>
        /// 今天、昨天、本周……的时间段按钮
        /// </summary>
        public 时间段视图列表 时间段视图列表;
        public 汇总控件容器 汇总控件容器;
        public 汇总按钮 汇总累计标签;
        public 按钮 button查询, 收款记录按钮, 今日记录, button日志, 添加收款按钮, 微信状态button, 支付宝状态button, 设置监控公众号收款按钮, 提醒付款按钮,
            按钮_启用商家支付宝, 关闭断网通知按钮, 设置按钮, 统计button, 删除按钮, 改为成功按钮, 确认收款按钮, 按钮联系顾客, button显示汇总金额, 窗口最大高度, 列表配置教程按钮, 显示收款记录, 确认收钱按钮, button交班;
        public 选择框 checkBox只显示成功的记录, checkBox隐藏总收款汇总, checkBox54;
        标签 时间标语标签;
        窗口.查询 查询窗口;

        // 账号充值页
        public 标签 label软件剩余时间, label告知1, label版本号, label6;
        public 按钮 button10, button续费, Button29, Button7, 按钮1, 预充值按钮, 充值设置按钮, Button13分享, 按钮11, 手机页面广告设置按钮, 按钮4, button12检查更新, 版本按钮,
            button反馈问题, 查看更新记录按钮, 远程帮助按钮, 帮助按钮, button5, 店主设置按钮, 卸载按钮, button12, button切换当前微信号登陆, 按钮设置微信, 按钮设置支付宝,
            关联支付宝按钮, 打开收款通道管理按钮, 按钮_管理公众号收款, 按钮开放接口, 按钮2, 退出软件按钮;
        public 选择框 显示下载地址选择框, checkBox6启用支付宝, 自动收款;
        public PictureBox PictureBox3;
        public 收钱快报.微信窗口.图片加信息控件 微信账号信息控件1;
        后台监控浏览器 主页webBrowser;
        /// <summary>
        /// 账号充值页的容器（也放升级控件）
        /// </summary>
        public FlowLayoutPanel 软件运行容器, 升级控件;
        public 选择框 checkBox禁止自动更新;
        public 按钮 button关闭广告;
        public 窗口.控件.列表容器 列表容器1;
        public 收钱快报.微信窗口.图片加信息控件 窗口进程信息图片加信息控件1;

        // 合并码页
        public GroupBox groupBox合并收款码;
        public PictureBox pictureBox微信收款码, pictureBox支付宝收款码;
        public 按钮 button微信收款码, button支付宝收款码;
        public PictureBox pictureBox合并收款码;
        TextBox 合并收款码说明TextBox;

        // 语音页
        public TabControl 语音时态tabControl;
        public TabPage 到账tabPage, 取消扫码tabPage, 付款提醒tabPage, 漏单处理tabPage;
        public TextBox 到账提示语Box, 开始支付提示语Box, 试听金额;
        public ComboBox 播报人comboBox;
        public 按钮 语音试听button, 停止语音按钮, 配置播报人按钮, 添加到账提示语, 删除到账提示语, 按钮3, 最大化音量按钮, 音量合成器按钮, 暂停播放音乐视频快捷键, 收款播报语音设置按钮, 按钮设置语音;
        public 选择框 语音开关checkBox, 压低其它软件音量checkBox;
        public FlowLayoutPanel 音量设置容器;
        扬声器选择控件 a扬声器选择控件;

        // 设置页
        public 选择框 桌面提示checkBox, checkBox6, checkBox3, checkBox23, checkBox42, 窗头显示提示选择框, 催促付款选择框, 显示催促付款选择框2, 加强微信转账checkBox, 客显测试checkBox, 显示合并码选项卡checkBox;
        public TrackBar trackBar2, 显示时长trackBar, 字体大小trackBar;
        public NumericUpDown numericUpDown3;
        public ColorComboBox comboBox提示文本颜色, color默认字体颜色;
        public ComboBox comboBox6;
        public 按钮 Button5, 增大字体按钮, 无焦点按钮1, 保存设置button, 撤销设置更改按钮, 主窗口快捷键设置, 按钮到账触发按键, 更多设置按钮;
        FlowLayoutPanel 设置容器;

        public 主窗口类()
        {
            InitializeComponent();
            // 添加唯一空闲执行 排进来的事，在主窗口线程空闲时一件件做
            Application.Idle += 空闲;
        }

        static 按钮 新按钮(string 名称, string 文本, EventHandler 点击)
        {
            var b = new 按钮 { Name = 名称, Text = 文本, AutoSize = true };
            if (点击 != null) b.Click += 点击;
            return b;
        }
        static 选择框 新选择框(string 名称, string 文本, string 设置名, EventHandler 改变)
        {
            var c = new 选择框 { Name = 名称, Text = 文本, AutoSize = true };
            if (设置名 != null) c.DataBindings.Add("Checked", 软件设置, 设置名, true, DataSourceUpdateMode.OnPropertyChanged);
            if (改变 != null) c.CheckedChanged += 改变;
            return c;
        }
        static FlowLayoutPanel 新容器(string 名称, DockStyle 停靠)
        {
            return new FlowLayoutPanel { Name = 名称, Dock = 停靠, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = true };
        }
        static ToolStripMenuItem 新菜单项(string 文本, EventHandler 点击) => new ToolStripMenuItem(文本, null, 点击);

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();

            // 托盘菜单
            退出ToolStripMenuItem = 新菜单项("退出软件", 退出ToolStripMenuItem_Click);
            退出ToolStripMenuItem2 = 新菜单项("退出", 退出ToolStripMenuItem2_Click);
            退出 = new ContextMenuStrip(components);
            退出.Items.AddRange(new ToolStripItem[] { 退出ToolStripMenuItem, 退出ToolStripMenuItem2 });

            // 表格右键菜单
            添加ToolStripMenuItem = 新菜单项("添加", 添加ToolStripMenuItem_Click);
            toolStripMenuItem4 = 新菜单项("复制", toolStripMenuItem4_Click);
            查看顾客ToolStripMenuItem = 新菜单项("查看顾客", 查看顾客ToolStripMenuItem_Click);
            添加收款ToolStripMenuItem2 = 新菜单项("添加收款", 添加收款ToolStripMenuItem2_Click);
            添加更多列ToolStripMenuItem = 新菜单项("添加更多列", 添加更多列ToolStripMenuItem_Click);
            列ToolStripMenuItem = 新菜单项("列样式", 列ToolStripMenuItem_Click);
            行ToolStripMenuItem = 新菜单项("行样式", 行ToolStripMenuItem_Click);
            所有行ToolStripMenuItem = 新菜单项("所有行样式", 所有行ToolStripMenuItem_Click);
            行详细数据ToolStripMenuItem = 新菜单项("行详细数据", 行详细数据ToolStripMenuItem_Click_1);
            toolStripMenuItem9 = 新菜单项("隐藏此列", toolStripMenuItem9_Click);
            统计此列ToolStripMenuItem = 新菜单项("统计此列", 统计此列ToolStripMenuItem_Click);
            搜索ToolStripMenuItem = 新菜单项("搜索", 搜索ToolStripMenuItem_Click);
            删除最后一单ToolStripMenuItem1 = 新菜单项("删除最后一单", 删除最后一单ToolStripMenuItem1_Click);
            添加赊账ToolStripMenuItem2 = 新菜单项("添加赊账", 添加赊账ToolStripMenuItem2_Click);
            增强显示效果ToolStripMenuItem = 新菜单项("增强显示效果", 增强显示效果ToolStripMenuItem_Click);
            表格右键菜单 = new ContextMenuStrip(components);
            表格右键菜单.Items.AddRange(new ToolStripItem[] { 添加ToolStripMenuItem, toolStripMenuItem4, 查看顾客ToolStripMenuItem, 添加收款ToolStripMenuItem2, 添加更多列ToolStripMenuItem,
                列ToolStripMenuItem, 行ToolStripMenuItem, 所有行ToolStripMenuItem, 行详细数据ToolStripMenuItem, toolStripMenuItem9, 统计此列ToolStripMenuItem, 搜索ToolStripMenuItem,
                删除最后一单ToolStripMenuItem1, 添加赊账ToolStripMenuItem2, 增强显示效果ToolStripMenuItem });

            定期 = new Timer(components) { Interval = 1000, Enabled = true };
            定期.Tick += 定期_Tick;
            toolTip = new ToolTip(components);

            // 选项卡
            选项卡 = new 选项卡 { Name = "选项卡", Dock = DockStyle.Fill, ImageList = new ImageList(components) };
            tabPage记录 = new TabPage("记录") { Name = "tabPage记录" };
            tabPage账号充值 = new TabPage("账号充值") { Name = "tabPage账号充值", AutoScroll = true };
            tabPage合并码 = new TabPage("合并码") { Name = "tabPage合并码" };
            tabPage语音 = new TabPage("语音") { Name = "tabPage语音" };
            tabPage设置 = new TabPage("设置") { Name = "tabPage设置", AutoScroll = true };
            选项卡.Controls.AddRange(new Control[] { tabPage记录, tabPage账号充值, tabPage语音, tabPage设置 });
            选项卡.Click += 选项卡_Click;
            选项卡.Selecting += 选项卡_Selecting;
            选项卡.MouseMove += 选项卡_MouseMove;
            tabPage账号充值.Enter += tabPage账号充值_Enter;
            tabPage语音.Enter += tabPage语音_Enter;

            // 记录页：工具条、筛选、表格、汇总、底部按钮
            记录panel = new Panel { Name = "记录panel", Dock = DockStyle.Fill };
            记录panel.Enter += 记录panel_Enter;
            记录页工具条Panel = 新容器("记录页工具条Panel", DockStyle.Top);
            记录页工具条Panel.Click += 记录页工具条Panel_Click;
            记录页工具条Panel.MouseEnter += 记录页工具条Panel_MouseEnter;
            记录页工具条Panel.MouseLeave += 记录页工具条Panel_MouseLeave;
            记录页工具条Panel.VisibleChanged += 记录页工具条Panel_VisibleChanged;
            查询工具条 = new FlowLayoutPanel { Name = "查询工具条", AutoSize = true, WrapContents = false };
            扩展工具条 = new FlowLayoutPanel { Name = "扩展工具条", AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false };
            button查询 = 新按钮("button查询", "查询", button查询_Click);
            收款记录按钮 = 新按钮("收款记录按钮", "收款记录", 收款记录按钮_Click);
            今日记录 = 新按钮("今日记录", "今日", 今日记录_Click);
            button日志 = 新按钮("button日志", "日志", button日志_Click);
            添加收款按钮 = 新按钮("添加收款按钮", "添加收款", 添加收款按钮_Click);
            微信状态button = 新按钮("微信状态button", "启用微信", button4_Click);
            支付宝状态button = 新按钮("支付宝状态button", "启用支付宝", button支付宝状态_Click);
            设置监控公众号收款按钮 = 新按钮("设置监控公众号收款按钮", "监控公众号收款", 按钮_管理公众号收款_Click);
            提醒付款按钮 = 新按钮("提醒付款按钮", "催促付款", 按钮1_Click_1);
            按钮_启用商家支付宝 = 新按钮("按钮_启用商家支付宝", "启用商家支付宝", 按钮_启用商家支付宝_Click);
            关闭断网通知按钮 = 新按钮("关闭断网通知按钮", "关闭断网通知", 关闭断网通知按钮_Click);
            设置按钮 = 新按钮("设置按钮", "设置", 更多设置_Click);
            时间标语标签 = new 标签("") { Name = "时间标语标签", AutoSize = true };
            时间标语标签.Click += 时间标语标签_Click;
            提醒付款按钮.Visible = 按钮_启用商家支付宝.Visible = 关闭断网通知按钮.Visible = 设置监控公众号收款按钮.Visible = 设置按钮.Visible = false;
            扩展工具条.Controls.AddRange(new Control[] { 微信状态button, 支付宝状态button, 设置监控公众号收款按钮, 提醒付款按钮, 按钮_启用商家支付宝, 关闭断网通知按钮, 设置按钮 });
            时间段视图列表 = new 时间段视图列表 { Name = "时间段视图列表" };
            记录页工具条Panel.Controls.AddRange(new Control[] { 查询工具条, 时间段视图列表, button查询, 收款记录按钮, 今日记录, button日志, 添加收款按钮, 时间标语标签 });

            筛选容器 = 新容器("筛选容器", DockStyle.Top);
            筛选容器.Visible = false;
            checkBox只显示成功的记录 = 新选择框("checkBox只显示成功的记录", "只显示成功的记录", null, checkBox只显示成功的记录_CheckedChanged);
            checkBox隐藏总收款汇总 = 新选择框("checkBox隐藏总收款汇总", "隐藏总收款汇总", "隐藏总收款汇总", checkBox隐藏总收款汇总_CheckedChanged);
            checkBox54 = 新选择框("checkBox54", "列宽适应窗口", null, checkBox54_CheckedChanged);
            窗口最大高度 = 新按钮("窗口最大高度", "窗口最大高度", 窗口最大高度_Click);
            列表配置教程按钮 = 新按钮("列表配置教程按钮", "列表配置教程", 列表配置教程按钮_Click);
            筛选容器.Controls.AddRange(new Control[] { checkBox只显示成功的记录, checkBox隐藏总收款汇总, checkBox54, 窗口最大高度, 列表配置教程按钮 });

            列表调节 = 新容器("列表调节", DockStyle.Top);
            列表调节.Visible = false;
            列表调节.FontChanged += 列表调节_FontChanged;
            付款时面板 = 新容器("付款时面板", DockStyle.Top);

            主数据表格 = new 数据表格主 { Name = "主数据表格", Dock = DockStyle.Fill, ContextMenuStrip = 表格右键菜单 };
            主数据表格.CellMouseUp += 数据表格1_CellMouseUp;
            主数据表格.Enter += 主数据表格_Enter;
            主数据表格.Leave += 主数据表格_Leave;
            主数据表格.MouseClick += 主数据表格_Click;

            汇总工具条Panel = new Panel { Name = "汇总工具条Panel", Dock = DockStyle.Bottom, Height = 40 };
            汇总控件容器 = new 汇总控件容器 { Name = "汇总控件容器", Dock = DockStyle.Fill };
            汇总工具条Panel.Controls.Add(汇总控件容器);
            汇总工具条Panel.Click += 汇总工具条Panel_Click;
            汇总工具条Panel.SizeChanged += 汇总工具条Panel_SizeChanged;
            汇总工具条Panel.VisibleChanged += 汇总工具条Panel_VisibleChanged;

            底部panel = 新容器("底部panel", DockStyle.Bottom);
            统计button = 新按钮("统计button", "统计", 统计此列ToolStripMenuItem_Click);
            删除按钮 = 新按钮("删除按钮", "删除", 删除按钮_Click);
            改为成功按钮 = 新按钮("改为成功按钮", "改为成功", 改为成功按钮_Click);
            确认收款按钮 = 新按钮("确认收款按钮", "确认收款", 确认收款按钮_Click);
            按钮联系顾客 = 新按钮("按钮联系顾客", "联系顾客", 按钮联系顾客_Click);
            button显示汇总金额 = 新按钮("button显示汇总金额", "显示汇总金额", button显示汇总金额_Click);
            汇总累计标签 = new 汇总按钮 { Name = "汇总累计标签", AutoSize = true };
            汇总累计标签.TextChanged += 汇总累计标签_TextChanged;
            汇总累计标签.Enter += 汇总累计标签_Enter;
            显示收款记录 = 新按钮("显示收款记录", "收款记录", 收款记录按钮_Click);
            确认收钱按钮 = 新按钮("确认收钱按钮", "确认收钱", 确认收款按钮_Click);
            button交班 = 新按钮("button交班", "交班", 统计此列ToolStripMenuItem_Click);
            删除按钮.Visible = 改为成功按钮.Visible = 确认收款按钮.Visible = 显示收款记录.Visible = 确认收钱按钮.Visible = button交班.Visible = false;
            底部panel.Controls.AddRange(new Control[] { 显示收款记录, 确认收钱按钮, button交班, 统计button, 删除按钮, 改为成功按钮, 确认收款按钮, 按钮联系顾客, button显示汇总金额, 汇总累计标签 });

            记录panel.Controls.AddRange(new Control[] { 主数据表格, 付款时面板, 列表调节, 筛选容器, 记录页工具条Panel, 汇总工具条Panel, 底部panel });
            tabPage记录.Controls.Add(记录panel);

            // 账号充值页
            软件运行容器 = 新容器("软件运行容器", DockStyle.Top);
            微信账号信息控件1 = new 收钱快报.微信窗口.图片加信息控件 { Name = "微信账号信息控件1" };
            label软件剩余时间 = new 标签("") { Name = "label软件剩余时间", AutoSize = true };
            label软件剩余时间.TextChanged += label软件剩余时间_TextChanged_1;
            label告知1 = new 标签("") { Name = "label告知1", AutoSize = true };
            label版本号 = new 标签("") { Name = "label版本号", AutoSize = true };
            label6 = new 标签("分析收银窗口") { Name = "label6", AutoSize = true };
            label6.Click += label6_Click;
            button10 = 新按钮("button10", "登录", button10_Click);
            button续费 = 新按钮("button续费", "续费", button10_Click);
            Button29 = 新按钮("Button29", "充值卡号", Button29_Click);
            Button7 = 新按钮("Button7", "转移会员", Button7_Click_1);
            按钮1 = 新按钮("按钮1", "账号", 按钮1_Click);
            预充值按钮 = 新按钮("预充值", "会员预充值", 预充值);
            充值设置按钮 = 新按钮("充值设置", "充值活动设置", 充值设置_Click);
            Button13分享 = 新按钮("Button13分享", "免费获得会员", Button13_Click_1);
            按钮11 = 新按钮("按钮11", "推广收益", 按钮11_Click);
            显示下载地址选择框 = 新选择框("显示下载地址选择框", "标题显示下载地址", "显示下载地址", 显示下载地址选择框_CheckedChanged);
            手机页面广告设置按钮 = 新按钮("手机页面广告设置", "手机页面广告设置", 手机页面广告设置_Click);
            按钮4 = 新按钮("按钮4", "查询软件用户", 按钮4_Click);
            button12检查更新 = 新按钮("button12检查更新", "检查更新", button12_Click_1);
            版本按钮 = 新按钮("版本按钮", "更新", button12_Click_1);
            版本按钮.Visible = false;
            button反馈问题 = 新按钮("button反馈问题", "反馈问题", PictureBox3_Click);
            button反馈问题.Visible = false;
            查看更新记录按钮 = 新按钮("查看更新记录", "更新记录", 查看更新记录_Click);
            远程帮助按钮 = 新按钮("远程帮助", "远程帮助", 远程帮助_Click);
            帮助按钮 = 新按钮("帮助按钮", "帮助", Button13_Click);
            button5 = 新按钮("button5", "打开程序文件夹", button5_Click_1);
            店主设置按钮 = 新按钮("店主设置按钮", "店主设置", Button11_Click_2);
            卸载按钮 = 新按钮("卸载按钮", "卸载", Button1_Click_1);
            button12 = 新按钮("button12", "管理微信", button12_Click_2);
            button切换当前微信号登陆 = 新按钮("button切换当前微信号登陆", "切换登录微信", button切换当前微信号登陆_Click);
            按钮设置微信 = 新按钮("按钮设置微信", "设置微信收款", 按钮设置微信_Click);
            按钮设置支付宝 = 新按钮("按钮设置支付宝", "设置支付宝收款", 按钮设置支付宝_Click);
            关联支付宝按钮 = 新按钮("关联支付宝", "关联商家支付宝", 关联支付宝_Click);
            打开收款通道管理按钮 = 新按钮("打开收款通道管理", "收款通道管理", 打开收款通道管理);
            按钮_管理公众号收款 = 新按钮("按钮_管理公众号收款", "公众号收款", 按钮_管理公众号收款_Click);
            按钮开放接口 = 新按钮("按钮开放接口", "开放接口", 按钮开放接口_Click);
            按钮2 = 新按钮("按钮2", "打开收银软件", 按钮2_Click);
            退出软件按钮 = 新按钮("button8", "退出软件", button8_Click_1);
            checkBox6启用支付宝 = 新选择框("checkBox6启用支付宝", "支付宝收款", null, checkBox6_CheckedChanged_1);
            自动收款 = 新选择框("自动收款", "自动收银", "启用自动收银操作", 自动收款_CheckedChanged);
            PictureBox3 = new PictureBox { Name = "PictureBox3", Size = new Size(32, 32), SizeMode = PictureBoxSizeMode.Zoom };
            PictureBox3.Click += PictureBox3_Click;
            checkBox禁止自动更新 = 新选择框("checkBox禁止自动更新", "禁止自动更新", "禁止自动更新", null);
            升级控件 = 新容器("升级控件", DockStyle.None);
            升级控件.Controls.AddRange(new Control[] { 版本按钮, checkBox禁止自动更新 });
            升级控件.Visible = false;
            版本按钮.Visible = true;
            button关闭广告 = 新按钮("button关闭广告", "关闭广告", (s, e) => { var 广告 = 功能函数.唯一控件<窗口.百度一下>(); 广告?.开始执行(广告.Close); button关闭广告.Hide(); });
            button关闭广告.Visible = false;
            列表容器1 = new 窗口.控件.列表容器 { Name = "列表容器1", Size = new Size(200, 100) };
            窗口进程信息图片加信息控件1 = new 收钱快报.微信窗口.图片加信息控件 { Name = "窗口进程信息图片加信息控件1" };
            软件运行容器.Controls.AddRange(new Control[] { 升级控件, button关闭广告, 列表容器1, 窗口进程信息图片加信息控件1 });
            软件运行容器.Controls.AddRange(new Control[] { 微信账号信息控件1, label软件剩余时间, button10, button续费, Button29, Button7, 按钮1, 预充值按钮, 充值设置按钮, Button13分享, 按钮11,
                显示下载地址选择框, 手机页面广告设置按钮, 按钮4, label告知1, button12检查更新, button反馈问题, label版本号, 查看更新记录按钮, 远程帮助按钮, 帮助按钮, PictureBox3,
                button5, 店主设置按钮, 卸载按钮, button12, button切换当前微信号登陆, 按钮设置微信, 按钮设置支付宝, checkBox6启用支付宝, 关联支付宝按钮, 打开收款通道管理按钮,
                按钮_管理公众号收款, 按钮开放接口, 按钮2, label6, 自动收款, 退出软件按钮 });
            tabPage账号充值.Controls.Add(软件运行容器);

            // 合并码页
            groupBox合并收款码 = new GroupBox { Name = "groupBox合并收款码", Text = "收款码", Dock = DockStyle.Fill };
            var 收款码容器 = 新容器("收款码容器", DockStyle.Fill);
            pictureBox微信收款码 = new PictureBox { Name = "pictureBox微信收款码", Size = new Size(200, 200), SizeMode = PictureBoxSizeMode.Zoom };
            pictureBox支付宝收款码 = new PictureBox { Name = "pictureBox支付宝收款码", Size = new Size(200, 200), SizeMode = PictureBoxSizeMode.Zoom };
            button微信收款码 = 新按钮("button微信收款码", "选择微信收钱码", (s, e) => 选择微信收款码图片());
            button支付宝收款码 = 新按钮("button支付宝收款码", "选择支付宝收钱码", Button17_Click);
            pictureBox合并收款码 = new PictureBox { Name = "pictureBox合并收款码", Size = new Size(200, 200), SizeMode = PictureBoxSizeMode.Zoom };
            合并收款码说明TextBox = new TextBox { Name = "合并收款码说明TextBox", ReadOnly = true, Multiline = true, Size = new Size(420, 40), Text = "选择微信和支付宝的收钱码图片后，这里显示收款码" };
            收款码容器.Controls.AddRange(new Control[] { 合并收款码说明TextBox, pictureBox微信收款码, button微信收款码, pictureBox支付宝收款码, button支付宝收款码, pictureBox合并收款码 });
            groupBox合并收款码.Controls.Add(收款码容器);
            tabPage合并码.Controls.Add(groupBox合并收款码);

            // 语音页
            语音时态tabControl = new TabControl { Name = "语音时态tabControl", Dock = DockStyle.Top, Height = 90 };
            到账tabPage = new TabPage("到账") { Name = "到账tabPage" };
            取消扫码tabPage = new TabPage("取消扫码") { Name = "取消扫码tabPage" };
            付款提醒tabPage = new TabPage("付款提醒") { Name = "付款提醒tabPage" };
            漏单处理tabPage = new TabPage("漏单处理") { Name = "漏单处理tabPage" };
            语音时态tabControl.TabPages.AddRange(new[] { 到账tabPage, 取消扫码tabPage, 付款提醒tabPage, 漏单处理tabPage });
            语音时态tabControl.Selected += 语音时态tabControl_Selected;
            到账提示语Box = new TextBox { Name = "到账提示语Box", Width = 200 };
            到账提示语Box.DataBindings.Add("Text", 软件设置, "完成付款时提示语", true, DataSourceUpdateMode.OnPropertyChanged);
            到账提示语Box.TextChanged += ComboBox5_TextChanged_1;
            添加到账提示语 = 新按钮("添加到账提示语", "添加", 添加到账提示语_Click);
            删除到账提示语 = 新按钮("删除到账提示语", "删除", 删除到账提示语_Click);
            到账tabPage.Controls.Add(new FlowLayoutPanel { Dock = DockStyle.Fill, Controls = { 到账提示语Box, 添加到账提示语, 删除到账提示语 } });
            开始支付提示语Box = new TextBox { Name = "开始支付提示语Box", Width = 200 };
            开始支付提示语Box.DataBindings.Add("Text", 软件设置, "开始支付提示语", true, DataSourceUpdateMode.OnPropertyChanged);
            开始支付提示语Box.TextChanged += ComboBox2_TextChanged;
            付款提醒tabPage.Controls.Add(开始支付提示语Box);
            var 语音容器 = 新容器("语音容器", DockStyle.Fill);
            试听金额 = new TextBox { Name = "试听金额", Width = 120 };
            试听金额.TextChanged += ComboBox5_TextChanged;
            语音试听button = 新按钮("语音试听button", "试听到账", 试听_Click);
            停止语音按钮 = 新按钮("Button10", "停止", Button10_Click_1);
            语音开关checkBox = 新选择框("CheckBox5", "语音播报", "is语音播报", CheckBox5_CheckedChanged);
            播报人comboBox = new ComboBox { Name = "播报人comboBox", Width = 120 };
            播报人comboBox.SelectedIndexChanged += comboBox播报人_SelectedIndexChanged;
            配置播报人按钮 = 新按钮("Button24", "配置播报人", Button24_Click);
            按钮3 = 新按钮("按钮3", "替换语音", 按钮3_Click);
            音量设置容器 = 新容器("音量设置容器", DockStyle.None);
            最大化音量按钮 = 新按钮("Button16", "最大化所有软件音量", Button16_Click);
            压低其它软件音量checkBox = 新选择框("CheckBox16", "播报时压低其它软件音量", "播报时调整音量", CheckBox16_CheckedChanged);
            音量合成器按钮 = 新按钮("Button22", "音量合成器", Button22_Click);
            暂停播放音乐视频快捷键 = 新按钮("暂停播放音乐视频快捷键", "暂停其它播放的按键", 暂停播放音乐视频快捷键_Click);
            收款播报语音设置按钮 = 新按钮("收款播报语音设置", "语音设置教程", 收款播报语音设置_Click_2);
            按钮设置语音 = 新按钮("按钮设置语音", "语音", 按钮设置语音_Click);
            音量设置容器.Controls.AddRange(new Control[] { 最大化音量按钮, 压低其它软件音量checkBox, 音量合成器按钮 });
            语音容器.Controls.AddRange(new Control[] { 试听金额, 语音试听button, 停止语音按钮, 语音开关checkBox, 播报人comboBox, 配置播报人按钮, 按钮3, 音量设置容器, 暂停播放音乐视频快捷键, 收款播报语音设置按钮 });
            tabPage语音.Controls.Add(语音容器);
            tabPage语音.Controls.Add(语音时态tabControl);

            // 设置页
            设置容器 = 新容器("设置容器", DockStyle.Fill);
            设置容器.AutoScroll = true;
            桌面提示checkBox = 新选择框("桌面提示checkBox", "桌面悬浮提示", "显示悬浮窗", checkBox3_CheckedChanged);
            checkBox3 = 桌面提示checkBox;
            checkBox6 = 新选择框("checkBox6", "LED 数字效果", "LED数字效果", checkBox6_CheckedChanged);
            trackBar2 = new TrackBar { Name = "trackBar2", Minimum = 10, Maximum = 100, Width = 150 };
            trackBar2.DataBindings.Add("Value", 软件设置, "最低透明度", true, DataSourceUpdateMode.OnPropertyChanged);
            trackBar2.Scroll += trackBar2_Scroll;
            显示时长trackBar = new TrackBar { Name = "显示时长trackBar", Minimum = 10, Maximum = 300, Width = 150 };
            显示时长trackBar.DataBindings.Add("Value", 软件设置, "悬浮窗显示时长", true, DataSourceUpdateMode.OnPropertyChanged);
            显示时长trackBar.Scroll += trackBar3_Scroll_1;
            numericUpDown3 = new NumericUpDown { Name = "numericUpDown3", Minimum = 1, Maximum = 20, Width = 50 };
            numericUpDown3.DataBindings.Add("Value", 软件设置, "提示窗口最大行数", true, DataSourceUpdateMode.OnPropertyChanged);
            numericUpDown3.ValueChanged += numericUpDown3_ValueChanged;
            comboBox提示文本颜色 = new ColorComboBox { Name = "comboBox提示文本颜色", Width = 120 };
            comboBox提示文本颜色.SelectedIndexChanged += comboBox提示文本颜色_SelectedIndexChanged;
            color默认字体颜色 = new ColorComboBox { Name = "color默认字体颜色", Width = 120 };
            color默认字体颜色.SelectedIndexChanged += color默认字体颜色_SelectedIndexChanged;
            Button5 = 新按钮("Button5", "悬浮提示记录", Button5_Click);
            字体大小trackBar = new TrackBar { Name = "TrackBar1", Minimum = 5, Maximum = 40, Width = 150 };
            字体大小trackBar.DataBindings.Add("Value", 软件设置, "字体大小", true, DataSourceUpdateMode.OnPropertyChanged);
            字体大小trackBar.ValueChanged += TrackBar1_ValueChanged;
            增大字体按钮 = 新按钮("Button11", "字体加大", Button11_Click_1);
            无焦点按钮1 = 新按钮("无焦点按钮1", "字体减小", 无焦点按钮1_Click);
            窗头显示提示选择框 = 新选择框("窗头显示提示选择框", "窗口标题显示提示", null, 窗头显示提示选择框_CheckedChanged);
            催促付款选择框 = 新选择框("催促付款选择框", "催促付款", null, 催促付款选择框_CheckedChanged);
            显示催促付款选择框2 = 新选择框("显示催促付款选择框2", "一直显示催促付款按钮", "一直显示催促付款按钮", 显示催促付款选择框2_CheckedChanged);
            checkBox23 = 新选择框("checkBox23", "调出窗口快捷键", "调出窗口快捷键", CheckBox23_CheckedChanged);
            主窗口快捷键设置 = 新按钮("主窗口快捷键设置", "", 主窗口快捷键设置_Click);
            checkBox42 = 新选择框("checkBox42", "监控播报其它收款类型", "监控播报其它收款类型", checkBox42_CheckedChanged);
            加强微信转账checkBox = 新选择框("加强微信转账checkBox", "自动确认微信转账", "自动确认转账", null);
            comboBox6 = new ComboBox { Name = "comboBox6", Width = 100 };
            comboBox6.DataBindings.Add("Text", 软件设置, "客显端口", true, DataSourceUpdateMode.OnPropertyChanged);
            comboBox6.Enter += ComboBox6_Enter;
            comboBox6.SelectedIndexChanged += ComboBox6_SelectedIndexChanged;
            客显测试checkBox = 新选择框("CheckBox11", "顾客显示器", "POS顾客显示器", CheckBox11_CheckedChanged);
            按钮到账触发按键 = 新按钮("按钮到账触发按键", "到账触发按键", 按钮到账触发按键_Click);
            var 到账触发按键选择框 = 新选择框("到账触发按键选择框", "到账时按键", "到账触发按键", null);
            显示合并码选项卡checkBox = 新选择框("checkBox显示选项卡", "显示合并码选项卡", "显示合并码选项卡", checkBox显示选项卡_CheckedChanged);
            显示合并码选项卡checkBox.Tag = tabPage合并码;
            保存设置button = 新按钮("保存设置button", "保存设置", button3_Click);
            撤销设置更改按钮 = 新按钮("撤销设置更改按钮", "撤销更改", 撤销设置更改按钮_Click);
            保存设置button.Visible = 撤销设置更改按钮.Visible = false;
            更多设置按钮 = 新按钮("更多设置", "更多设置", 更多设置_Click);
            var 文件数据按钮 = 新按钮("文件数据按钮", "文件数据", (s, e) => 切换窗口<数据库窗口>());
            设置容器.Controls.AddRange(new Control[] { 桌面提示checkBox, checkBox6, new 标签("透明度"), trackBar2, new 标签("显示时长"), 显示时长trackBar, new 标签("行数"), numericUpDown3,
                new 标签("提示文字颜色"), comboBox提示文本颜色, new 标签("默认字体颜色"), color默认字体颜色, Button5, new 标签("字体大小"), 字体大小trackBar, 增大字体按钮, 无焦点按钮1,
                窗头显示提示选择框, 催促付款选择框, 显示催促付款选择框2, checkBox23, 主窗口快捷键设置, checkBox42, 加强微信转账checkBox, new 标签("客显端口"), comboBox6, 客显测试checkBox,
                到账触发按键选择框, 按钮到账触发按键, 显示合并码选项卡checkBox, 保存设置button, 撤销设置更改按钮, 更多设置按钮, 文件数据按钮 });
            tabPage设置.Controls.Add(设置容器);

            // 窗口
            Name = "主窗口类";
            Text = "收钱快报";
            ClientSize = new Size(900, 600);
            KeyPreview = true;
            Controls.Add(选项卡);
            Load += 主窗口类_Load;
            Shown += Form1_Shown;
            Deactivate += Form1_Deactivate;
            KeyDown += 主窗口类_KeyDown;
            VisibleChanged += 主窗口类_VisibleChanged;
            ResumeLayout(false);
        }
    }
}
