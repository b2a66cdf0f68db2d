using System;
using System.Diagnostics;
using SQLite;

namespace 收钱快报
{
    /// <summary>
    /// 一个电脑版微信账号，存在 微信账号 表里：身份、会员到期日期、是否自动打开、是否监控收款。
    /// 连接状态、进程和窗口是运行时由微信钩子报告的（见 微信.win消息处理），不存。
    /// </summary>
    public class 微信账号 : 数据库.SQLiteHelper.存储类型
    {
        public string wxid { get; set; }
        public string 微信号 { get; set; }
        public string 昵称 { get; set; }
        public string 手机号 { get; set; }
        /// <summary>头像图片的网址或本地文件</summary>
        public string 头像路径 { get; set; }
        /// <summary>启动软件时自动打开这个微信</summary>
        public bool 自动打开 { get; set; }
        /// <summary>播报这个微信收到的收款消息</summary>
        public bool 监控收款 { get; set; }
        public DateTime 会员到期日期 { get; set; }

        /// <summary>微信进程 Id（钩子报告的，0 为不知道）</summary>
        [Ignore]
        public int 进程id { get; set; }
        /// <summary>增强微信钩子接收命令的窗口（如确认收款），普通钩子没有</summary>
        [Ignore]
        public IntPtr 钩子窗口 { get; set; }
        /// <summary>钩子已报告登录，消息会传过来</summary>
        [Ignore]
        public bool 已连接微信 { get; set; }
        [Ignore]
        public 微信窗口类 微信窗口 { get; set; }
        /// <summary>每收到一条消息重新计时；很久没有消息时激活一下微信，让它收取消息</summary>
        [Ignore]
        public 节奏器 激活节奏器 { get; set; } = new 节奏器(TimeSpan.FromMinutes(30));

        /// <summary>微信进程还在运行（不知道进程时看是否已连接）</summary>
        [Ignore]
        public bool 进程已打开
        {
            get
            {
                if (进程id == 0)
                    return 已连接微信;
                try
                {
                    using (var p = Process.GetProcessById(进程id))
                        return !p.HasExited;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>交给收款消息处理（钩子传来的一条消息：发送者 id 加消息 XML）</summary>
        public void 处理消息(string s)
        {
            收款播报.微信消息处理类.处理微信消息(this, s);
        }

        /// <summary>软件登录或同步会员时长后：到期日期 = 现在 + 剩余使用期</summary>
        public void 更新会员到期日期()
        {
            会员到期日期 = 网络时间.Now + (在线服务.登陆值?.使用期 ?? TimeSpan.Zero);
        }

        /// <summary>这个微信已登录就返回 true；没有时提醒并打开它</summary>
        public bool 确保登录()
        {
            if (已连接微信)
                return true;
            主窗口类.提醒("请先登录微信" + 昵称);
            显示and运行();
            return false;
        }

        /// <summary>已监控收款返回 true；没有时问是否开启，开启就保存并运行</summary>
        public bool 询问开启收款监控()
        {
            if (!已连接微信)
                return false;
            if (监控收款)
                return true;
            if (!主窗口类.信息框("是否开启微信" + 昵称 + "的收款监控?"))
                return false;
            监控收款 = true;
            if (编号 != 0)
                数据库.默认.Update(this);
            开始运行();
            return true;
        }

        /// <summary>微信没有运行就打开它（钩子随微信加载，登录后会报告连接）</summary>
        public void 开始运行()
        {
            if (进程已打开)
            {
                if (!已连接微信)
                    微信.设置状态仅("等待微信" + 昵称 + "连接");
                return;
            }
            var 路径 = 微信.微信程序路径;
            if (路径 == null)
            {
                主窗口类.提醒("没有找到电脑版微信,请先安装微信");
                return;
            }
            try
            {
                using (var p = Process.Start(路径))
                    进程id = p.Id;
                微信.设置状态仅("正在打开微信" + 昵称);
            }
            catch (Exception ex)
            {
                主窗口类.提醒("打开微信失败:" + ex.Message);
                公共功能.记录异常(ex);
            }
        }

        /// <summary>已打开就显示微信窗口，否则打开微信</summary>
        public void 显示and运行()
        {
            if (进程已打开)
                激活微信();
            else
                开始运行();
        }

        /// <summary>把微信窗口显示到前台，让它收取消息</summary>
        public void 激活微信()
        {
            激活节奏器.reset();
            IntPtr h = 微信窗口?.hWnd ?? IntPtr.Zero;
            if (h == IntPtr.Zero)
                return;
            Win32API.ShowWindowAsync(h, Win32API.CmdShowEnum.SW_SHOW);
            Win32API.激活窗口(h);
        }

        /// <summary>自动确认转账：在后台确认这笔待收的转账</summary>
        public void 添加点击收款行动(收款记录类 收款记录)
        {
            功能函数.后台线程(() =>
            {
                try
                {
                    确认微信转账(收款记录);
                }
                catch (Exception ex)
                {
                    公共功能.记录异常(ex, "确认微信转账");
                }
            });
        }

        /// <summary>
        /// 确认收款：增强微信钩子收到命令（转账单号、付款人 wxid）后确认；普通钩子做不到，就打开微信请店主点收款。
        /// 确认后微信会再传来“已收款”的转账消息，由它把记录改为成功。
        /// </summary>
        public void 确认微信转账(收款记录类 收款记录)
        {
            if (钩子窗口 == IntPtr.Zero)
            {
                激活微信();
                主窗口类.提示("请在微信" + 昵称 + "里点击确认收款:" + 收款记录.金额 + "元");
                return;
            }
            Win32API.发送数据(钩子窗口, 微信.确认收款, 收款记录.订单号 + "\n" + 收款记录.wxid);
        }

        /// <summary>结束这个微信的进程</summary>
        public void 退出()
        {
            已连接微信 = false;
            微信窗口 = null;
            if (进程id == 0)
                return;
            try
            {
                using (var p = Process.GetProcessById(进程id))
                    if (!p.HasExited) p.Kill();
            }
            catch (Exception)
            {
                // 已经退出了
            }
            进程id = 0;
        }
    }

    /// <summary>计时器：reset 重新计时，超过 间隔 时 到了 为 true</summary>
    public class 节奏器
    {
        public TimeSpan 间隔 { get; set; }
        DateTime 上次 = DateTime.Now;

        public 节奏器(TimeSpan 间隔)
        {
            this.间隔 = 间隔;
        }

        public void reset()
        {
            上次 = DateTime.Now;
        }

        public bool 到了 => DateTime.Now - 上次 > 间隔;
    }
}
