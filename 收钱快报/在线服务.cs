using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading;
using 收钱快报.ServiceReference2;
using 微信支付宝收款语音播报.Properties;

namespace 收钱快报
{
    /// <summary>
    /// 厂商云服务的客户端：登录、心跳、设置、充值、推广、文件、语音合成、版本。
    /// 都经 ServiceInvoke 调用服务器，服务器地址是设置 服务器地址（主机:端口）
    /// </summary>
    public static class 在线服务
    {
        public delegate void 带参数的函数类型<T>(T 值);

        #region 服务器地址
        /// <summary>
        /// 服务器地址没有写端口时用的端口；推送连接用下一个端口
        /// </summary>
        public const int 默认端口 = 8733;

        static Uri 服务器Uri => new Uri("net.tcp://" + Settings.Default.服务器地址.Trim() + "/");

        /// <summary>
        /// 服务器的主机名或 IP
        /// </summary>
        public static string 服务器主机 => 服务器Uri.DnsSafeHost;

        public static int 服务器端口
        {
            get
            {
                var u = 服务器Uri;
                return u.IsDefaultPort || u.Port <= 0 ? 默认端口 : u.Port;
            }
        }

        /// <summary>
        /// 推送连接（收钱快报服务）的端口：服务器端口的下一个
        /// </summary>
        public static int 推送端口 => 服务器端口 + 1;

        internal static EndpointAddress 服务地址 => new EndpointAddress(ServerClient.取服务地址(服务器主机, 服务器端口));
        #endregion

        #region 登录状态
        /// <summary>
        /// 软件账号（微信的 wxid）
        /// </summary>
        public static string id { get; set; }

        public static 登陆返回值 t登陆值;

        public static 登陆返回值 登陆值
        {
            get => t登陆值;
            set => t登陆值 = value;
        }

        public static bool No登陆 => t登陆值 == null;

        public static bool 已登陆 => t登陆值 != null;

        public static volatile bool 正在登陆;

        /// <summary>
        /// 主窗口的心跳处理（软件运行.连接服务器心跳 调用），返回 false 时停止心跳
        /// </summary>
        public static Func<bool> 主窗口心跳;

        /// <summary>
        /// 会员时长等账号信息变了以后刷新显示
        /// </summary>
        public static Action 账号信息更新显示;

        /// <summary>
        /// 服务器回调（服务器回调接口实现），启动时设置
        /// </summary>
        public static InstanceContext 服务端回调;

        /// <summary>
        /// 启动参数给的推荐人，登录时交给服务器（新账号的推荐人）
        /// </summary>
        public static string 推荐人微信号;

        static string 登录微信号, 登录昵称, 登录手机号;
        static int 登录连接代;
        static readonly object 线程锁 = new object();
        static Thread 心跳线程;
        static volatile bool 已退出;

        /// <summary>
        /// 登录；连不上服务器时一直重试（ServiceInvoke.异常 是最近的网络错误），服务器拒绝时返回 null
        /// </summary>
        public static 登陆返回值 登陆(string 微信号, string 昵称, string 手机号)
        {
            已退出 = false;
            登录微信号 = 微信号;
            登录昵称 = 昵称;
            登录手机号 = 手机号;
            for (int 次数 = 1; ; 次数++)
            {
                try
                {
                    var 值 = 登录一次();
                    if (值 != null)
                        开始心跳();
                    return 值;
                }
                catch (Exception ex) when (ServiceInvoke.是通信异常(ex))
                {
                    if (已退出)
                        return null;
                    Thread.Sleep(Math.Min(次数, 10) * 3000);
                }
                catch (Exception ex)
                {
                    公共功能.记录异常(ex, "登录");
                    return null;
                }
            }
        }

        static 登陆返回值 登录一次()
        {
            var 值 = ServiceInvoke.调用(c => c.登陆(id, 登录微信号, 登录昵称, 登录手机号, 推荐人微信号, 版本号));
            登录连接代 = ServiceInvoke.连接代;
            if (值 != null && !string.IsNullOrEmpty(值.时间网址))
                网络时间.时间网址 = 值.时间网址;
            return 值;
        }

        /// <summary>
        /// 等到登录成功（或退出）
        /// </summary>
        public static void 等待登陆()
        {
            while (t登陆值 == null && !已退出)
                Thread.Sleep(500);
        }

        static void 开始心跳()
        {
            lock (线程锁)
            {
                if (心跳线程 != null && 心跳线程.IsAlive)
                    return;
                心跳线程 = new Thread(心跳循环) { IsBackground = true, Name = "在线服务心跳" };
                心跳线程.Start();
            }
        }

        /// <summary>
        /// 按服务器给的间隔（至少一分钟）发心跳，服务器答的间隔放进 登陆值.心跳时间间隔（-2、-3 由 主窗口心跳 处理）。
        /// 连接换过（服务器重启、断网）时先重新登录，服务器才有这个会话的回调
        /// </summary>
        static void 心跳循环()
        {
            while (!已退出)
            {
                Thread.Sleep(Math.Max(t登陆值?.心跳时间间隔 ?? 0, 60000));
                // 被挤出（主窗口类.正常运行 已清掉）后不再重新登录
                if (已退出 || id == null || !主窗口类.正常运行)
                    continue;
                try
                {
                    int 间隔 = ServiceInvoke.调用(c => c.心跳(id));
                    if (ServiceInvoke.连接代 != 登录连接代)
                    {
                        var 值 = 登录一次();
                        if (值 != null && t登陆值 != null)
                            t登陆值.使用期 = 值.使用期;
                    }
                    if (t登陆值 != null)
                        t登陆值.心跳时间间隔 = 间隔;
                }
                catch (Exception ex)
                {
                    if (!ServiceInvoke.是通信异常(ex))
                        公共功能.记录异常(ex, "在线服务心跳");
                }
            }
        }

        /// <summary>
        /// 退出：告诉服务器，关掉连接，停止心跳
        /// </summary>
        public static void 退出()
        {
            if (!已退出 && id != null && ServiceInvoke.已连接)
                ServiceInvoke.Invoke(c => c.退出(id));
            已退出 = true;
            ServiceInvoke.关闭();
        }

        public static void 卸载()
        {
            ServiceInvoke.调用(c =>
            {
                c.卸载(id);
                return 0;
            });
        }

        /// <summary>
        /// 从服务器取会员时长，放进 登陆值.使用期
        /// </summary>
        public static void 同步会员时长()
        {
            if (id == null)
                return;
            var 时长 = ServiceInvoke.调用(c => c.取会员时长(id));
            if (t登陆值 != null)
                t登陆值.使用期 = 时长;
        }
        #endregion

        #region 版本
        public static Version 软件版本号 { get; set; }

        public static int 版本号 => 转换版本号(软件版本号);

        /// <summary>
        /// 1.5.23.57 → 1052357：每段取两位（超过 99 的按 99）
        /// </summary>
        public static int 转换版本号(Version 版本)
        {
            if (版本 == null)
                return 0;
            int 段(int v) => Math.Min(Math.Max(v, 0), 99);
            return Math.Min(版本.Major, 2000) * 1000000 + 段(版本.Minor) * 10000 + 段(版本.Build) * 100 + 段(版本.Revision);
        }

        public static string 版本号tostring(int 版本号)
            => $"{版本号 / 1000000}.{版本号 / 10000 % 100}.{版本号 / 100 % 100}.{版本号 % 100}";

        /// <summary>
        /// 服务器上的最新版本；连不上时返回 null
        /// </summary>
        public static 最新版本信息类 取最新版本信息() => ServiceInvoke.Invoke(c => c.取最新版本信息(id, 版本号));

        /// <summary>
        /// 安装本软件用的安装包路径（安装程序记在注册表里）；文件名里括号中逗号分开的设置名，安装后自动打开
        /// </summary>
        public static string 安装包路径 => 基础功能.读注册项值("RALVANEX", "安装包路径");
        #endregion

        #region 设置与状态
        static readonly BlockingCollection<Action<服务客户端>> 发送队列 = new BlockingCollection<Action<服务客户端>>();
        static Thread 发送线程;

        /// <summary>
        /// 不需要结果的调用排队，由一个后台线程按顺序发出，不卡界面；没有登录的账号时不发，网络出错时丢掉
        /// </summary>
        static void 后台发送(Action<服务客户端> 操作)
        {
            if (id == null)
                return;
            lock (线程锁)
            {
                if (发送线程 == null)
                {
                    发送线程 = new Thread(() =>
                    {
                        foreach (var a in 发送队列.GetConsumingEnumerable())
                            ServiceInvoke.Invoke(a);
                    }) { IsBackground = true, Name = "在线服务发送" };
                    发送线程.Start();
                }
            }
            发送队列.Add(操作);
        }

        public static void 上传设置(string 名称, string 值)
        {
            var 账号 = id;
            后台发送(c => c.上传设置(账号, 名称, 值));
        }

        public static void 设置状态(string 名称, string 状态)
        {
            var 账号 = id;
            后台发送(c => c.设置状态(账号, 名称, 状态));
        }

        /// <summary>
        /// 服务器允许多开这个账号时返回 true（会员才可以）
        /// </summary>
        public static bool 多开账号(string 账号) => ServiceInvoke.Invoke(c => c.多开账号(id, 账号));

        /// <summary>
        /// 多少秒没有心跳，服务器就当这个会话已关闭（要等很久的操作之前放宽）
        /// </summary>
        public static void 设置关闭倒计时时间(int 秒)
        {
            var 账号 = id;
            后台发送(c => c.设置关闭倒计时时间(账号, 秒));
        }

        /// <summary>
        /// 上传金额统计，返回余额；失败时抛出异常（调用者不清零统计）
        /// </summary>
        public static float 上传统计金额(float 金额) => ServiceInvoke.调用(c => c.上传统计金额(id, 金额));

        /// <summary>
        /// 授权模式下上传金额统计，返回还没有记上的金额；连不上时原样返回
        /// </summary>
        public static decimal 上传授权统计金额(string 商户编号, string 商户编号2, decimal 金额)
        {
            try
            {
                return ServiceInvoke.调用(c => c.上传授权统计金额(id, 商户编号, 商户编号2, 金额));
            }
            catch (Exception ex) when (ServiceInvoke.是通信异常(ex))
            {
                return 金额;
            }
        }
        #endregion

        #region 充值
        /// <summary>
        /// 最近一次充值下单的金额（元）
        /// </summary>
        public static float 实际充值金额;

        /// <summary>
        /// 在后台下单，拿到付款二维码（PNG）后交给 二维码回调；付款结果由服务器回调或推送连接通知
        /// </summary>
        public static void 充值(int 天数, Action<byte[]> 二维码回调)
        {
            执行(c => c.充值(id, 天数), 结果 =>
            {
                if (结果 == null)
                    return;
                实际充值金额 = 结果.金额;
                二维码回调(结果.二维码);
            });
        }

        /// <summary>
        /// 服务器说充值到账了：从服务器重新取会员时长并刷新显示（时长只由服务器决定）
        /// </summary>
        public static void 充值天数完成(int 天数)
        {
            try
            {
                同步会员时长();
            }
            catch (Exception ex)
            {
                公共功能.记录异常(ex, "充值" + 天数 + "天后同步会员时长");
            }
            账号信息更新显示?.Invoke();
        }

        public static void 取消充值()
        {
            var 账号 = id;
            后台发送(c => c.取消充值(账号));
        }
        #endregion

        #region 通用调用
        /// <summary>
        /// 在后台线程调用服务器，成功后在同一线程里把结果交给 回调；失败时不回调
        /// </summary>
        public static void 执行<T>(Func<服务客户端, T> 调用, 带参数的函数类型<T> 回调)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                T 结果;
                try
                {
                    结果 = ServiceInvoke.调用(调用);
                }
                catch (Exception ex)
                {
                    if (!ServiceInvoke.是通信异常(ex))
                        公共功能.记录异常(ex, "在线服务.执行");
                    return;
                }
                try
                {
                    回调?.Invoke(结果);
                }
                catch (Exception ex)
                {
                    公共功能.记录异常(ex, "在线服务.执行的回调");
                }
            });
        }
        #endregion

        #region 用户与推广
        /// <summary>
        /// 按微信号查询软件用户，没有注册或连不上时返回 null
        /// </summary>
        public static 用户类 查询用户(string 微信号) => ServiceInvoke.Invoke(c => c.查询用户(id, 微信号));

        /// <summary>
        /// 手机收款页面的广告设置；连不上时给一个空的
        /// </summary>
        public static 用户广告信息 获取用户广告信息() => ServiceInvoke.Invoke(c => c.获取用户广告信息(id)) ?? new 用户广告信息();

        /// <summary>
        /// 保存广告设置，成功时返回 true
        /// </summary>
        public static bool 获取用户广告信息(用户广告信息 新值) => ServiceInvoke.Invoke(c => c.保存用户广告信息(id, 新值));

        /// <summary>
        /// 天数排行榜表的内容（数据显示 的构造函数，表不存在时调用）
        /// </summary>
        public static List<object> 天数排行榜()
        {
            var 排行 = ServiceInvoke.Invoke(c => c.天数排行榜(id)) ?? new 天数排行记录[0];
            return 排行.Select(a => (object)new 天数排行榜class { wxid = a.wxid, 天数 = a.天数 }).ToList();
        }

        /// <summary>
        /// 天数排行榜（本地表，每次显示前重建）
        /// </summary>
        public class 天数排行榜class
        {
            [SQLite.PrimaryKey]
            public string wxid { get; set; }
            public int 天数 { get; set; }
        }
        #endregion

        #region 文件
        /// <summary>
        /// 上传文件，返回它的网址；失败时返回 null
        /// </summary>
        public static string 上传文件(byte[] 内容, string 文件名) => ServiceInvoke.Invoke(c => c.上传文件(id, 内容, 文件名));

        /// <summary>
        /// 取文本文件（路径相对工作文件夹，如 .\翻译关键词.txt）：本地有就读本地的，没有就从服务器下载；都没有时返回 null
        /// </summary>
        public static string 获取文件(string 路径)
        {
            var 服务器路径 = 转服务器路径(路径);
            var 本地路径 = 转本地路径(服务器路径);
            if (!File.Exists(本地路径) && 下载到本地(服务器路径) == null)
                return null;
            return File.ReadAllText(本地路径, Encoding.UTF8);
        }

        /// <summary>
        /// 模块文件（功能函数.dll、zxing.dll、sqlite3.dll、支付宝.exe……）的本地路径：先找程序目录，
        /// 再找模块目录（数据库.默认.Dll目录），都没有时从服务器下载到模块目录；服务器也没有时返回 null。
        /// 文件名为空时返回模块目录
        /// </summary>
        public static string 获取本地可执行文件路径(string 文件名)
        {
            var 模块目录 = 数据库.默认.Dll目录;
            Directory.CreateDirectory(模块目录);
            if (string.IsNullOrEmpty(文件名))
                return 模块目录;
            foreach (var 目录 in new[] { AppDomain.CurrentDomain.BaseDirectory, 模块目录 })
            {
                var 路径 = Path.Combine(目录, 文件名);
                if (File.Exists(路径))
                    return 路径;
            }
            // 模块目录是 工作文件夹/bin/x86（或 x64），服务器上是 bin/x86/文件名（或 x64）
            return 下载到本地("bin/" + Path.GetFileName(模块目录.TrimEnd('\\', '/')) + "/" + 文件名, Path.Combine(模块目录, 文件名));
        }

        /// <summary>
        /// 把服务器上的一个文件夹（相对工作文件夹，如 dll\vspdctl\NT10x64）下载到工作文件夹，返回本地文件夹。
        /// 本地已有的文件不再下载；连不上时返回本地文件夹（可能是空的）
        /// </summary>
        public static string 下载文件夹(string 相对路径)
        {
            var 服务器路径 = 转服务器路径(相对路径);
            var 本地目录 = 转本地路径(服务器路径);
            try
            {
                var 文件s = ServiceInvoke.调用(c => c.取文件夹文件列表(id, 服务器路径)) ?? new string[0];
                foreach (var 文件 in 文件s)
                    if (!File.Exists(转本地路径(文件)))
                        下载到本地(文件);
            }
            catch (Exception ex)
            {
                公共功能.记录异常(ex, "下载文件夹" + 相对路径);
            }
            Directory.CreateDirectory(本地目录);
            return 本地目录;
        }

        /// <summary>
        /// 从服务器下载一个文件，存到 本地路径（不给时是工作文件夹下同样的相对路径），返回本地路径；服务器没有或连不上时返回 null
        /// </summary>
        static string 下载到本地(string 服务器路径, string 本地路径 = null)
        {
            byte[] 内容;
            try
            {
                内容 = ServiceInvoke.调用(c => c.下载文件(id, 服务器路径));
            }
            catch (Exception ex) when (ServiceInvoke.是通信异常(ex))
            {
                return null;
            }
            if (内容 == null)
                return null;
            本地路径 = 本地路径 ?? 转本地路径(服务器路径);
            Directory.CreateDirectory(Path.GetDirectoryName(本地路径));
            File.WriteAllBytes(本地路径, 内容);
            return 本地路径;
        }

        /// <summary>
        /// .\dll\a.txt → dll/a.txt
        /// </summary>
        static string 转服务器路径(string 路径)
        {
            var 段s = 路径.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Where(a => a != ".");
            return string.Join("/", 段s);
        }

        static string 转本地路径(string 服务器路径)
            => Path.Combine(数据库.默认.工作文件夹, 服务器路径.Replace('/', Path.DirectorySeparatorChar));

        /// <summary>
        /// 结束扫码上传文件（关闭选择文件窗口时）
        /// </summary>
        public static void 结束扫码获取文件(int 扫码id)
        {
            var 账号 = id;
            后台发送(c => c.结束扫码获取文件(账号, 扫码id));
        }
        #endregion

        #region 语音合成
        /// <summary>
        /// 服务器合成语音，返回 WAV 字节（16 kHz 单声道 16 位）；失败时抛出异常
        /// </summary>
        public static byte[] 取讯飞语音合成文件(string 文本, string 发音人, int 语速, int 音调, int 音量)
            => ServiceInvoke.调用(c => c.取讯飞语音合成文件(文本, 发音人, 语速, 音调, 音量));
        #endregion
    }
}
