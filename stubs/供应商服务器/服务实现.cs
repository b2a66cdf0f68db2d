// 厂商云服务器的替身：WCF 服务 服务客户端 的实现（协定在 收钱快报/ServiceReference2/ServiceReference2.cs）。
// 登录总是答“没有付费时长”（使用期为负，客户端按免费版运行）；充值只给二维码，不会到账；没有本地或离线的加时长办法。
using System;
using System.Linq;
using System.ServiceModel;
using 收钱快报;
using 收钱快报.ServiceReference2;

namespace 供应商服务器
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    class 服务实现 : 服务客户端
    {
        static 用户 要用户(string id) => 服务器数据.找用户(id) ?? throw new FaultException("账号没有登录:" + id);

        #region 登录与会话
        public 登陆返回值 登陆(string id, string 微信号, string 昵称, string 手机号, string 推荐人微信号, int 版本号)
        {
            // 还没有绑定微信的软件（id 为空）也登记为一个用户，同样没有付费时长
            id = id ?? "";
            var u = 服务器数据.登记用户(id, 微信号, 昵称, 手机号, 推荐人微信号, 版本号);
            var 上下文 = OperationContext.Current;
            var 旧会话 = 服务器数据.登记会话(id, 上下文.GetCallbackChannel<IServerCallback>(), 上下文.Channel);
            if (旧会话 != null)
            {
                服务器数据.日志("账号 " + id + " 在别处登录，挤出先前的会话");
                服务器数据.回调(旧会话, c => c.挤出(), "挤出");
            }
            服务器数据.日志("登录 " + id + " " + 微信号 + " " + 昵称 + "，使用期 " + u.使用期.TotalDays.ToString("0.00") + " 天");
            return new 登陆返回值
            {
                使用期 = u.使用期,
                心跳时间间隔 = 服务器数据.心跳间隔毫秒,
                收费方式 = 0,
                推广人说明 = "免费版：没有会员时长。本服务器是替身，充值只显示二维码，不会到账",
                联系方式链接 = 服务器数据.文件网址,
                广告率 = 100,
                软件名称 = "收钱快报（免费版）",
                时间网址 = 服务器数据.文件网址,
            };
        }

        public int 心跳(string id)
        {
            var h = 服务器数据.找会话(id);
            if (h != null && h.同一连接(OperationContext.Current.Channel))
                h.最后心跳 = DateTime.Now;
            return 服务器数据.心跳间隔毫秒;
        }

        public TimeSpan 取会员时长(string id) => 服务器数据.找用户(id)?.使用期 ?? TimeSpan.FromDays(-1);

        public void 退出(string id)
        {
            var h = 服务器数据.找会话(id);
            if (h != null && h.同一连接(OperationContext.Current.Channel))
                服务器数据.移除会话(h);
        }

        public void 卸载(string id)
        {
            var u = 要用户(id);
            u.已卸载 = true;
            服务器数据.日志("卸载 " + id);
        }

        public void 上传设置(string id, string 名称, string 值)
        {
            var u = 服务器数据.找用户(id);
            if (u == null || 名称 == null)
                return;
            lock (u.设置)
                u.设置[名称] = 值;
        }

        public void 设置状态(string id, string 名称, string 状态)
        {
            var u = 服务器数据.找用户(id);
            if (u == null)
                return;
            lock (u.状态)
                u.状态[名称 ?? ""] = 状态;
            服务器数据.日志("状态 " + id + " " + 名称 + "=" + 状态);
        }

        public bool 多开账号(string id, string 账号)
        {
            var u = 服务器数据.找用户(id);
            // 多开只给会员；这里的用户都没有付费时长
            bool 可以 = u != null && u.使用期 > TimeSpan.Zero;
            if (可以)
                lock (u.多开账号s)
                    if (!u.多开账号s.Contains(账号))
                        u.多开账号s.Add(账号);
            return 可以;
        }

        public void 设置关闭倒计时时间(string id, int 秒)
        {
            var h = 服务器数据.找会话(id);
            if (h != null)
                h.关闭期限 = DateTime.Now.AddSeconds(秒);
        }

        public float 上传统计金额(string id, float 金额)
        {
            var u = 服务器数据.找用户(id);
            if (u == null)
                return 0;
            lock (u)
                return u.统计金额 += 金额;
        }

        public decimal 上传授权统计金额(string id, string 商户编号, string 商户编号2, decimal 金额)
        {
            var 键 = 商户编号 ?? 商户编号2 ?? id ?? "";
            lock (服务器数据.锁)
            {
                服务器数据.授权统计金额s.TryGetValue(键, out var 累计);
                服务器数据.授权统计金额s[键] = 累计 + 金额;
            }
            return 0;
        }
        #endregion

        #region 充值
        static readonly int[] 充值天数 = { 31, 92, 365, 730 };

        public 充值选择表类 充值选择表(string id)
        {
            string 名称(int 天数) => 天数 == 31 ? "包月" : 天数 == 92 ? "一季" : 天数 == 365 ? "年会员" : 天数 / 365 + "年";
            return new 充值选择表类
            {
                告知 = new[] { "本服务器是替身：充值只显示付款二维码，不会收款，也不会到账" },
                选项 = 充值天数.Select(d => 名称(d) + " " + 服务器数据.价格(d) + "元").ToArray(),
                说明 = 充值天数.Select(d => 名称(d) + "：" + d + "天，" + 服务器数据.价格(d) + "元（替身服务器不收款）").ToArray(),
                天数 = 充值天数.ToArray(),
            };
        }

        public 充值返回值 充值(string id, int 天数)
        {
            要用户(id);
            if (天数 <= 0)
                throw new FaultException("充值天数不对:" + 天数);
            var 订单 = 服务器数据.新订单(id, 天数);
            var 付款网址 = 服务器数据.文件网址 + "充值订单/" + 订单.订单号;
            服务器数据.日志("充值订单 " + 订单.订单号 + "：" + id + " " + 天数 + "天 " + 订单.金额 + "元（不会到账）");
            return new 充值返回值 { 二维码 = 二维码.生成PNG(付款网址, 300), 金额 = 订单.金额 };
        }

        public void 取消充值(string id) => 服务器数据.取消订单(id);

        /// <summary>
        /// 这个替身不发充值卡，所有卡号都无效
        /// </summary>
        public string 卡号充值(string id, string 卡号)
        {
            要用户(id);
            服务器数据.日志("卡号充值 " + id + " " + 卡号 + "：卡号无效（替身不发充值卡）");
            return "卡号无效";
        }

        /// <summary>
        /// 把剩余的会员时长转给对方；没有时长（替身上总是这样）时不转
        /// </summary>
        public string 转让会员(string id, string 对方微信号)
        {
            var u = 要用户(id);
            var 对方 = 服务器数据.按微信号找用户(对方微信号);
            if (对方 == null)
                return "此微信未注册!";
            lock (服务器数据.锁)
            {
                var 剩余 = u.使用期;
                if (剩余 <= TimeSpan.Zero)
                    return "没有可转让的会员时长";
                var 现在 = DateTime.Now;
                对方.到期时间 = (对方.到期时间 > 现在 ? 对方.到期时间 : 现在) + 剩余;
                u.到期时间 = 现在;
            }
            服务器数据.日志("转让会员 " + id + " → " + 对方.wxid);
            return "已把会员转让给" + 对方微信号;
        }
        #endregion

        #region 推广与用户
        static int 推荐用户数(string id)
        {
            lock (服务器数据.锁)
                return 服务器数据.用户s.Values.Count(u => u.推荐人wxid == id);
        }

        public 分享说明返回值 取分享说明(string id)
        {
            var u = 要用户(id);
            return new 分享说明返回值
            {
                说明 = "把收钱快报分享给朋友：您已推荐 " + 推荐用户数(id) + " 位用户",
                会员timeSpan = u.使用期,
            };
        }

        public 推广人数据 取推荐人数据(string id)
        {
            要用户(id);
            return new 推广人数据 { 推荐用户数 = 推荐用户数(id), 推广说明 = "朋友用您的推荐链接安装后，就是您推荐的用户" };
        }

        public 收益记录类[] 取收益记录(string id, DateTime 起始时间)
        {
            lock (服务器数据.锁)
                return 服务器数据.收益记录s.Where(r => r.wxid == id && r.日期 > 起始时间).OrderBy(r => r.日期).ToArray();
        }

        public 用户类[] 取用户s(string id, DateTime 起始时间)
        {
            lock (服务器数据.锁)
                return 服务器数据.用户s.Values.Where(u => u.推荐人wxid == id && u.注册日期 > 起始时间).OrderBy(u => u.注册日期).Select(u => u.转用户类()).ToArray();
        }

        public 用户类 查询用户(string id, string 微信号) => 服务器数据.按微信号找用户(微信号)?.转用户类();

        public string 自助修改推荐人(string id, string 微信号)
        {
            要用户(id);
            lock (服务器数据.锁)
            {
                var u = 服务器数据.按微信号找用户(微信号);
                if (u == null)
                    return "此微信未注册!";
                if (u.wxid == id)
                    return "不能推荐自己";
                if (u.推荐人wxid == id)
                    return "已经是您的用户了";
                if (u.推荐人wxid != null)
                    return "该用户已有推荐人,不能修改";
                u.推荐人wxid = id;
                服务器数据.日志("推荐人 " + u.wxid + " → " + id);
                return "修改成功," + 微信号 + " 已是您的用户";
            }
        }

        public 天数排行记录[] 天数排行榜(string id)
        {
            lock (服务器数据.锁)
                return 服务器数据.用户s.Values
                    .Select(u => new 天数排行记录 { wxid = u.wxid, 天数 = Math.Max(0, u.使用期.Days) })
                    .OrderByDescending(r => r.天数).ThenBy(r => r.wxid, StringComparer.Ordinal)
                    .Take(100).ToArray();
        }

        public 用户广告信息 获取用户广告信息(string id) => 要用户(id).广告;

        public bool 保存用户广告信息(string id, 用户广告信息 信息)
        {
            var u = 服务器数据.找用户(id);
            if (u == null || 信息 == null)
                return false;
            u.广告 = 信息;
            return true;
        }
        #endregion

        #region 收款通道
        public 收款通道列表[] 下载收款通道(string id)
        {
            lock (服务器数据.锁)
                return 服务器数据.收款通道s.Values.OrderByDescending(a => a.更新时间).ToArray();
        }

        public void 上传收款通道(string id, 收款通道列表 通道)
        {
            if (通道?.消息标题_wxid == null)
                return;
            lock (服务器数据.锁)
            {
                if (服务器数据.收款通道s.TryGetValue(通道.消息标题_wxid, out var 旧) && 旧.更新时间 > 通道.更新时间)
                    return;
                服务器数据.收款通道s[通道.消息标题_wxid] = 通道;
            }
            服务器数据.日志("收款通道 " + 通道.消息标题_wxid + "（" + 通道.来源昵称 + "）来自 " + id);
        }

        /// <summary>
        /// 商家支付宝是商户用支付宝扫了 关联支付宝 窗口的二维码、在授权页面上关联的；这个替身没有那个页面，
        /// 由控制台命令“关联”扮演商户扫码（见 Program）。没有关联时返回 null
        /// </summary>
        public string 取商家收款接口信息(string id)
        {
            lock (服务器数据.锁)
                return 服务器数据.商家支付宝s.TryGetValue(id ?? "", out var 商户编号) ? 商户编号 : null;
        }
        #endregion

        #region 文件
        public string 上传文件(string id, byte[] 内容, string 文件名)
        {
            要用户(id);
            var 名称 = System.IO.Path.GetFileName((文件名 ?? "").Replace('\\', '/'));
            if (内容 == null || string.IsNullOrEmpty(名称))
                throw new FaultException("没有文件");
            return 服务器数据.保存文件("用户文件/" + id + "/" + 名称, 内容);
        }

        public byte[] 下载文件(string id, string 路径) => 服务器数据.读文件(路径);

        public string[] 取文件夹文件列表(string id, string 路径) => 服务器数据.文件夹文件列表(路径);

        public int 申请扫码获取文件(string id, string 类型, string 备注)
        {
            要用户(id);
            var 扫码id = 服务器数据.新扫码请求(id, 类型, 备注);
            服务器数据.日志("扫码上传编号 " + 扫码id + "：" + id + " " + 类型);
            return 扫码id;
        }

        public void 结束扫码获取文件(string id, int 扫码id) => 服务器数据.结束扫码请求(id, 扫码id);
        #endregion

        #region 语音与版本
        public byte[] 取讯飞语音合成文件(string 文本, string 发音人, int 语速, int 音调, int 音量)
        {
            try
            {
                服务器数据.日志("语音合成 " + 文本);
                return 语音合成.合成(文本, 发音人, 语速, 音调, 音量);
            }
            catch (Exception ex) when (!(ex is FaultException))
            {
                服务器数据.日志("语音合成失败:" + ex.Message);
                throw new FaultException("语音合成失败:" + ex.Message);
            }
        }

        /// <summary>
        /// 这个替身没有新版本的安装包：最新版本就是客户端自己的版本，安装包就是替身旁边的主程序（见 服务器数据.安装包）
        /// </summary>
        public 最新版本信息类 取最新版本信息(string id, int 版本号) => new 最新版本信息类
        {
            版本号 = 版本号,
            信息 = "已是最新版本",
            类型 = "",
            安装包路径 = 服务器数据.文件网址 + 服务器数据.安装包,
        };
        #endregion
    }
}
