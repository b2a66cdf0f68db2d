// 厂商云服务器的替身：服务器上的数据（用户、会话、收款通道、订单、文件）。
// 用户和列表放在内存里；文件放在数据目录的“文件”文件夹里，重启后还在。
// 这个替身不收款：新用户没有付费时长（使用期为负，客户端按免费版运行），充值只给二维码，永远不会到账。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using 收钱快报;
using 收钱快报.ServiceReference2;

namespace 供应商服务器
{
    /// <summary>
    /// 软件用户（按 wxid）
    /// </summary>
    class 用户
    {
        public string wxid, 微信号, 昵称, 手机号, 推荐人wxid;
        public DateTime 注册日期;
        /// <summary>
        /// 会员到期时间。登记时是注册前一天（没有付费时长）；这个替身没有任何加时长的途径
        /// </summary>
        public DateTime 到期时间;
        public int 版本号;
        public float 统计金额;
        public bool 已卸载;
        public readonly Dictionary<string, string> 设置 = new Dictionary<string, string>();
        public readonly Dictionary<string, string> 状态 = new Dictionary<string, string>();
        public readonly List<string> 多开账号s = new List<string>();
        public 用户广告信息 广告 = new 用户广告信息();

        public TimeSpan 使用期 => 到期时间 - DateTime.Now;

        public 用户类 转用户类() => new 用户类 { wxid = wxid, 推荐人wxid = 推荐人wxid, 注册日期 = 注册日期 };
    }

    /// <summary>
    /// 一个 WCF 会话（一个登录的客户端）
    /// </summary>
    class 会话
    {
        public string id;
        public IServerCallback 回调;
        public IContextChannel 通道;
        public DateTime 最后心跳 = DateTime.Now;
        /// <summary>
        /// 客户端要求的关闭期限（设置关闭倒计时时间）；在这之前没有心跳也不关闭
        /// </summary>
        public DateTime 关闭期限 = DateTime.MinValue;

        public bool 通道可用 => 通道.State == CommunicationState.Opened;

        /// <summary>
        /// 这次调用是不是从这个会话的连接来的。Mono 每次调用给的 OperationContext.Channel 是新的对象，
        /// 同一连接的 SessionId 不变
        /// </summary>
        public bool 同一连接(IContextChannel 调用的通道)
            => ReferenceEquals(通道, 调用的通道) || (通道.SessionId != null && 通道.SessionId == 调用的通道.SessionId);
    }

    class 充值订单
    {
        public int 订单号;
        public string id;
        public int 天数;
        public float 金额;
        public DateTime 创建时间 = DateTime.Now;
        /// <summary>
        /// 客户端经推送连接说它在显示二维码（开始充值）
        /// </summary>
        public bool 推送等待;
    }

    class 扫码请求
    {
        public int 扫码id;
        public string id, 类型, 备注;
    }

    static class 服务器数据
    {
        /// <summary>
        /// 没有心跳多久就当会话已关闭
        /// </summary>
        public static readonly TimeSpan 会话超时 = TimeSpan.FromMinutes(3);
        /// <summary>
        /// 充值订单多久没有付款就取消
        /// </summary>
        public static readonly TimeSpan 订单有效期 = TimeSpan.FromMinutes(5);
        public const int 心跳间隔毫秒 = 60000;

        public static readonly object 锁 = new object();
        public static readonly Dictionary<string, 用户> 用户s = new Dictionary<string, 用户>();
        public static readonly Dictionary<string, 会话> 会话s = new Dictionary<string, 会话>();
        public static readonly Dictionary<string, 收款通道列表> 收款通道s = new Dictionary<string, 收款通道列表>();
        /// <summary>
        /// 收益记录（充值分润、奖励等）；这个替身不收款，所以不会产生新记录
        /// </summary>
        public static readonly List<收益记录类> 收益记录s = new List<收益记录类>();
        public static readonly Dictionary<int, 充值订单> 充值订单s = new Dictionary<int, 充值订单>();
        public static readonly Dictionary<int, 扫码请求> 扫码请求s = new Dictionary<int, 扫码请求>();
        public static readonly Dictionary<string, decimal> 授权统计金额s = new Dictionary<string, decimal>();
        /// <summary>
        /// 账号（wxid）关联的商家支付宝的商户编号
        /// </summary>
        public static readonly Dictionary<string, string> 商家支付宝s = new Dictionary<string, string>();
        static int 上个订单号 = 10000, 上个扫码id = 1000;

        /// <summary>
        /// 充值价格（元）；表里没有的天数按每天 0.5 元
        /// </summary>
        public static readonly Dictionary<int, float> 价格表 = new Dictionary<int, float> { { 31, 15 }, { 92, 40 }, { 365, 120 }, { 730, 200 } };

        /// <summary>
        /// 文件都放在这里，按相对路径取（如 bin/x86/sqlite3.dll、翻译关键词.txt、用户文件/wxid/广告图片.png）
        /// </summary>
        public static string 文件目录;
        /// <summary>
        /// 文件网站的网址（http://主机:端口/）
        /// </summary>
        public static string 文件网址;

        public static void 日志(string 内容)
        {
            lock (Console.Out)
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + 内容);
        }

        public static float 价格(int 天数) => 价格表.TryGetValue(天数, out var 元) ? 元 : 天数 * 0.5f;

        public static 用户 找用户(string wxid)
        {
            if (wxid == null)
                return null;
            lock (锁)
                return 用户s.TryGetValue(wxid, out var u) ? u : null;
        }

        /// <summary>
        /// 按微信号或 wxid 找用户
        /// </summary>
        public static 用户 按微信号找用户(string 微信号)
        {
            if (string.IsNullOrEmpty(微信号))
                return null;
            lock (锁)
                return 用户s.Values.FirstOrDefault(u => u.微信号 == 微信号) ?? (用户s.TryGetValue(微信号, out var u2) ? u2 : null);
        }

        /// <summary>
        /// 登录时登记用户：新用户没有付费时长，推荐人按微信号或 wxid 找，找不到时不记
        /// </summary>
        public static 用户 登记用户(string id, string 微信号, string 昵称, string 手机号, string 推荐人微信号, int 版本号)
        {
            lock (锁)
            {
                if (!用户s.TryGetValue(id, out var u))
                {
                    var 推荐人 = 按微信号找用户(推荐人微信号);
                    u = new 用户
                    {
                        wxid = id,
                        注册日期 = DateTime.Now,
                        到期时间 = DateTime.Now.AddDays(-1),
                        推荐人wxid = 推荐人 != null && 推荐人.wxid != id ? 推荐人.wxid : null,
                    };
                    用户s.Add(id, u);
                    日志("新用户 " + id + (u.推荐人wxid == null ? "" : "，推荐人 " + u.推荐人wxid));
                }
                u.微信号 = 微信号;
                u.昵称 = 昵称;
                u.手机号 = 手机号;
                u.版本号 = 版本号;
                u.已卸载 = false;
                return u;
            }
        }

        /// <summary>
        /// 记下账号的新会话，返回要挤出的旧会话（没有时返回 null）
        /// </summary>
        public static 会话 登记会话(string id, IServerCallback 回调, IContextChannel 通道)
        {
            lock (锁)
            {
                会话s.TryGetValue(id, out var 旧);
                if (旧 != null && 旧.同一连接(通道))
                {
                    旧.回调 = 回调;
                    旧.最后心跳 = DateTime.Now;
                    return null;
                }
                var 新 = new 会话 { id = id, 回调 = 回调, 通道 = 通道 };
                会话s[id] = 新;
                EventHandler 关闭了 = (s, e) => 移除会话(新);
                通道.Closed += 关闭了;
                通道.Faulted += 关闭了;
                return 旧;
            }
        }

        public static 会话 找会话(string id)
        {
            if (id == null)
                return null;
            lock (锁)
                return 会话s.TryGetValue(id, out var h) ? h : null;
        }

        public static void 移除会话(会话 h)
        {
            lock (锁)
            {
                if (会话s.TryGetValue(h.id, out var 现在) && ReferenceEquals(现在, h))
                {
                    会话s.Remove(h.id);
                    日志("会话结束 " + h.id);
                }
            }
        }

        /// <summary>
        /// 在后台调用一个会话的回调（单向），出错只记下来
        /// </summary>
        public static void 回调(会话 h, Action<IServerCallback> 调用, string 说明)
        {
            if (h == null)
                return;
            System.Threading.ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    if (h.通道可用)
                        调用(h.回调);
                }
                catch (Exception ex)
                {
                    日志("回调 " + 说明 + " 给 " + h.id + " 失败:" + ex.Message);
                }
            });
        }

        #region 充值
        public static 充值订单 新订单(string id, int 天数)
        {
            lock (锁)
            {
                var 订单 = new 充值订单 { 订单号 = ++上个订单号, id = id, 天数 = 天数, 金额 = 价格(天数) };
                充值订单s.Add(订单.订单号, 订单);
                return 订单;
            }
        }

        public static 充值订单 找订单(int 订单号)
        {
            lock (锁)
                return 充值订单s.TryGetValue(订单号, out var d) ? d : null;
        }

        /// <summary>
        /// 客户端不等了：删掉它的未付订单
        /// </summary>
        public static void 取消订单(string id)
        {
            lock (锁)
            {
                foreach (var 订单 in 充值订单s.Values.Where(d => d.id == id).ToList())
                {
                    充值订单s.Remove(订单.订单号);
                    日志("充值订单 " + 订单.订单号 + " 已取消（未付款）");
                }
            }
        }

        public static void 推送等待充值(string id)
        {
            lock (锁)
                foreach (var 订单 in 充值订单s.Values.Where(d => d.id == id))
                    订单.推送等待 = true;
        }
        #endregion

        #region 扫码上传文件
        public static int 新扫码请求(string id, string 类型, string 备注)
        {
            lock (锁)
            {
                var 请求 = new 扫码请求 { 扫码id = ++上个扫码id, id = id, 类型 = 类型, 备注 = 备注 };
                扫码请求s.Add(请求.扫码id, 请求);
                return 请求.扫码id;
            }
        }

        public static void 结束扫码请求(string id, int 扫码id)
        {
            lock (锁)
                if (扫码请求s.TryGetValue(扫码id, out var 请求) && 请求.id == id)
                    扫码请求s.Remove(扫码id);
        }

        /// <summary>
        /// 手机扫码后上传了文件：存起来，通知客户端扫码成功并把文件发过去
        /// </summary>
        public static string 扫码上传(int 扫码id, byte[] 内容, string 扩展名)
        {
            扫码请求 请求;
            lock (锁)
            {
                if (!扫码请求s.TryGetValue(扫码id, out 请求))
                    return "没有这个扫码编号:" + 扫码id;
                扫码请求s.Remove(扫码id);
            }
            保存文件("扫码文件/" + 扫码id + 扩展名, 内容);
            var h = 找会话(请求.id);
            if (h == null)
                return "账号 " + 请求.id + " 不在线";
            回调(h, c => c.扫码获取文件扫码成功(扫码id), "扫码获取文件扫码成功");
            回调(h, c => c.处理扫码获取文件(扫码id, 内容), "处理扫码获取文件");
            return "已发给 " + 请求.id + "（" + 内容.Length + " 字节）";
        }
        #endregion

        #region 文件
        /// <summary>
        /// 相对路径：\ 换成 /，去掉 . 段；不允许 ..
        /// </summary>
        public static string 规范路径(string 路径)
        {
            var 段s = (路径 ?? "").Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Where(a => a != ".").ToArray();
            if (段s.Length == 0 || 段s.Contains(".."))
                return null;
            return string.Join("/", 段s);
        }

        public static string 本地路径(string 相对路径) => Path.Combine(文件目录, 相对路径.Replace('/', Path.DirectorySeparatorChar));

        /// <summary>
        /// 发给客户端的安装包：数据目录里没有放这个文件时，给替身旁边（构建输出里）的主程序 收钱快报.exe
        /// </summary>
        public const string 安装包 = "安装包/收钱快报.exe";

        public static byte[] 读文件(string 路径)
        {
            var 相对路径 = 规范路径(路径);
            if (相对路径 == null)
                return null;
            var 文件 = 本地路径(相对路径);
            if (相对路径 == 安装包 && !File.Exists(文件))
                文件 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "收钱快报.exe");
            return File.Exists(文件) ? File.ReadAllBytes(文件) : null;
        }

        /// <summary>
        /// 保存文件，返回它的网址
        /// </summary>
        public static string 保存文件(string 路径, byte[] 内容)
        {
            var 相对路径 = 规范路径(路径) ?? throw new ArgumentException("文件路径不对:" + 路径);
            var 文件 = 本地路径(相对路径);
            Directory.CreateDirectory(Path.GetDirectoryName(文件));
            File.WriteAllBytes(文件, 内容);
            日志("保存文件 " + 相对路径 + "（" + 内容.Length + " 字节）");
            return 文件网址 + string.Join("/", 相对路径.Split('/').Select(Uri.EscapeDataString));
        }

        public static string[] 文件夹文件列表(string 路径)
        {
            var 相对路径 = 规范路径(路径);
            if (相对路径 == null)
                return new string[0];
            var 目录 = 本地路径(相对路径);
            if (!Directory.Exists(目录))
                return new string[0];
            return Directory.GetFiles(目录, "*", SearchOption.AllDirectories)
                .Select(f => 相对路径 + "/" + f.Substring(目录.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/'))
                .OrderBy(f => f, StringComparer.Ordinal)
                .ToArray();
        }

        /// <summary>
        /// 图片（如“某某头像”）放在 图片/名称.png 或 .jpg
        /// </summary>
        public static byte[] 取图片(string 名称)
        {
            foreach (var 扩展名 in new[] { ".png", ".jpg" })
            {
                var bs = 读文件("图片/" + 名称 + 扩展名);
                if (bs != null)
                    return bs;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// 定时维护：关掉没有心跳的会话，取消过期的充值订单
        /// </summary>
        public static void 维护()
        {
            var 现在 = DateTime.Now;
            List<会话> 超时s;
            List<充值订单> 过期s;
            lock (锁)
            {
                超时s = 会话s.Values.Where(h => 现在 - h.最后心跳 > 会话超时 && 现在 > h.关闭期限).ToList();
                过期s = 充值订单s.Values.Where(d => 现在 - d.创建时间 > 订单有效期).ToList();
                foreach (var 订单 in 过期s)
                    充值订单s.Remove(订单.订单号);
            }
            foreach (var h in 超时s)
            {
                日志("会话超时 " + h.id);
                移除会话(h);
                h.通道.Abort();
            }
            foreach (var 订单 in 过期s)
            {
                日志("充值订单 " + 订单.订单号 + " 过期（未付款）");
                // 客户端还在等：告诉它取消了
                if (订单.推送等待 && 推送服务.发送(订单.id, 消息类型.取消付款) > 0)
                    continue;
                回调(找会话(订单.id), c => c.取消付款(), "取消付款");
            }
            推送服务.关闭空闲连接();
        }
    }
}
