namespace 微信支付宝收款语音播报.Properties {
    
    
    /// <summary>
    /// 软件设置，按用户保存（user.config），主窗口类.软件设置 就是 Settings.Default
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// 厂商服务器的地址（主机:端口；推送连接用下一个端口）。默认是本机的替身服务器 stubs/供应商服务器
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1:8733")]
        public string 服务器地址
        {
            get => ((string)(this["服务器地址"]));
            set => this["服务器地址"] = value;
        }

        /// <summary>
        /// 保存到本用户的 user.config。
        /// Mono 保存时把还是默认值的设置写成空值，下次读回来就成了空文本、Color.Empty、DateTime.MinValue，
        /// Keys 更会让再次保存出错；所以先把这些设置按它们的默认值标成已改动，让 user.config 写进实际的值。
        /// </summary>
        public override void Save()
        {
            写入默认值(this);
            base.Save();
        }

        /// <summary>
        /// 把还是默认值的设置标成已改动（不触发 SettingChanging）
        /// </summary>
        internal static void 写入默认值(global::System.Configuration.SettingsBase 设置)
        {
            foreach (global::System.Configuration.SettingsPropertyValue 值 in 设置.PropertyValues)
            {
                // 先取一次值，没读过的设置这时才知道是不是默认值
                object 当前值 = 值.PropertyValue;
                if (值.UsingDefaultValue)
                    值.PropertyValue = 当前值;
            }
        }

        private 设置初始值类 _初始值;

        /// <summary>
        /// 各设置在上次保存或载入后的值，用来判断设置是否已更改。
        /// 第一次取某个设置时记下它当前的值（SettingChanging 在值改变之前触发，所以记下的是改变前的值）；
        /// Clear() 之后重新开始记录。
        /// </summary>
        public 设置初始值类 初始值 => _初始值 ?? (_初始值 = new 设置初始值类(this));

        /// <summary>
        /// 设置的初始值表
        /// </summary>
        internal sealed class 设置初始值类
        {
            private readonly global::System.Configuration.ApplicationSettingsBase 设置;
            private readonly global::System.Collections.Generic.Dictionary<string, object> 值表 = new global::System.Collections.Generic.Dictionary<string, object>();

            internal 设置初始值类(global::System.Configuration.ApplicationSettingsBase 设置)
            {
                this.设置 = 设置;
            }

            /// <summary>
            /// 设置的初始值；还没有记录时记下设置当前的值
            /// </summary>
            public object this[string 设置名]
            {
                get
                {
                    lock (值表)
                    {
                        object 值;
                        if (!值表.TryGetValue(设置名, out 值))
                        {
                            值 = 设置[设置名];
                            值表[设置名] = 值;
                        }
                        return 值;
                    }
                }
            }

            /// <summary>
            /// 清空记录，以后按当前的值重新记录
            /// </summary>
            public void Clear()
            {
                lock (值表) 值表.Clear();
            }
        }

        #region 语音播报

        /// <summary>
        /// 是否语音播报（关掉后收款只提示不出声）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool is语音播报 {
            get => ((bool)(this["is语音播报"]));
            set => this["is语音播报"] = value;
        }

        /// <summary>
        /// 语音合成的播报人（"0" 与默认语音合成人相同）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string 播报人 {
            get => ((string)(this["播报人"]));
            set => this["播报人"] = value;
        }

        /// <summary>
        /// 语音合成音量
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int 合成参数_音量 {
            get => ((int)(this["合成参数_音量"]));
            set => this["合成参数_音量"] = value;
        }

        /// <summary>
        /// 语音合成音调
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int 语音播报音调 {
            get => ((int)(this["语音播报音调"]));
            set => this["语音播报音调"] = value;
        }

        /// <summary>
        /// 语音合成语速
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int 语音播报语速 {
            get => ((int)(this["语音播报语速"]));
            set => this["语音播报语速"] = value;
        }

        /// <summary>
        /// 语音播报音量
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int 语音播报音量 {
            get => ((int)(this["语音播报音量"]));
            set => this["语音播报音量"] = value;
        }

        /// <summary>
        /// 播放用的扬声器，-1 为默认扬声器
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int 扬声器DeviceId {
            get => ((int)(this["扬声器DeviceId"]));
            set => this["扬声器DeviceId"] = value;
        }

        /// <summary>
        /// 扫码时先播放音效
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 播报音效 {
            get => ((bool)(this["播报音效"]));
            set => this["播报音效"] = value;
        }

        /// <summary>
        /// 用原声播报金额
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 原声金额播报 {
            get => ((bool)(this["原声金额播报"]));
            set => this["原声金额播报"] = value;
        }

        /// <summary>
        /// 按付款者播报
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 采用付款者播报模式 {
            get => ((bool)(this["采用付款者播报模式"]));
            set => this["采用付款者播报模式"] = value;
        }

        /// <summary>
        /// 付款两次以上的顾客报“老顾客”
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 播报老顾客 {
            get => ((bool)(this["播报老顾客"]));
            set => this["播报老顾客"] = value;
        }

        /// <summary>
        /// 播报会员昵称
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 报会员昵称 {
            get => ((bool)(this["报会员昵称"]));
            set => this["报会员昵称"] = value;
        }

        /// <summary>
        /// 播报顾客的备注昵称
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 播报顾客备注昵称 {
            get => ((bool)(this["播报顾客备注昵称"]));
            set => this["播报顾客备注昵称"] = value;
        }

        /// <summary>
        /// 播报昵称最多的字数
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public decimal 播报昵称字数 {
            get => ((decimal)(this["播报昵称字数"]));
            set => this["播报昵称字数"] = value;
        }

        /// <summary>
        /// 顾客取消扫码时播报昵称
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 取消扫码时播报顾客昵称 {
            get => ((bool)(this["取消扫码时播报顾客昵称"]));
            set => this["取消扫码时播报顾客昵称"] = value;
        }

        /// <summary>
        /// 付款超时时播报昵称
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 付款超时时播报顾客昵称 {
            get => ((bool)(this["付款超时时播报顾客昵称"]));
            set => this["付款超时时播报顾客昵称"] = value;
        }

        /// <summary>
        /// 有优惠时播报会员价
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 播报会员价 {
            get => ((bool)(this["播报会员价"]));
            set => this["播报会员价"] = value;
        }

        /// <summary>
        /// 有优惠时播报优惠金额
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 播报优惠金额 {
            get => ((bool)(this["播报优惠金额"]));
            set => this["播报优惠金额"] = value;
        }

        /// <summary>
        /// 播报微信转账
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 播报微信收款转账 {
            get => ((bool)(this["播报微信收款转账"]));
            set => this["播报微信收款转账"] = value;
        }

        /// <summary>
        /// 多位顾客同时付款时提醒
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 多位顾客付款时提醒 {
            get => ((bool)(this["多位顾客付款时提醒"]));
            set => this["多位顾客付款时提醒"] = value;
        }

        /// <summary>
        /// 过期的订单不播报
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 订单过期不播报 {
            get => ((bool)(this["订单过期不播报"]));
            set => this["订单过期不播报"] = value;
        }

        /// <summary>
        /// 过期的收款不记录
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 过期不记录 {
            get => ((bool)(this["过期不记录"]));
            set => this["过期不记录"] = value;
        }

        /// <summary>
        /// 播报其它收款类型
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 监控播报其它收款类型 {
            get => ((bool)(this["监控播报其它收款类型"]));
            set => this["监控播报其它收款类型"] = value;
        }

        /// <summary>
        /// 不播报的收款类型，每行一个
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string 收款监控类型排除词 {
            get => ((string)(this["收款监控类型排除词"]));
            set => this["收款监控类型排除词"] = value;
        }

        /// <summary>
        /// 顾客开始付款时的提示语，每行一句，随机选一句
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string 开始支付提示语 {
            get => ((string)(this["开始支付提示语"]));
            set => this["开始支付提示语"] = value;
        }

        /// <summary>
        /// 完成付款时的提示语，每行一句，随机选一句（为空时添加界面会先填入示例）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string 完成付款时提示语 {
            get => ((string)(this["完成付款时提示语"]));
            set => this["完成付款时提示语"] = value;
        }

        /// <summary>
        /// 漏单顾客再次付款时的提示语
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string 补单提示语 {
            get => ((string)(this["补单提示语"]));
            set => this["补单提示语"] = value;
        }

        /// <summary>
        /// 取消付款的提示语，支付宝收款时其中的“微信”换成“支付宝”
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("微信取消付款")]
        public string 微信取消付款提示语 {
            get => ((string)(this["微信取消付款提示语"]));
            set => this["微信取消付款提示语"] = value;
        }

        /// <summary>
        /// 付款超时的提示语，其中的“时间”换成已经过的时间
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("付款超时时间")]
        public string 付款超时提示语 {
            get => ((string)(this["付款超时提示语"]));
            set => this["付款超时提示语"] = value;
        }

        /// <summary>
        /// 付款超时提醒的秒数，0 为不提醒
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal 付款超时时间 {
            get => ((decimal)(this["付款超时时间"]));
            set => this["付款超时时间"] = value;
        }

        /// <summary>
        /// 播报时暂停其它软件的播放
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 暂停播放快捷键 {
            get => ((bool)(this["暂停播放快捷键"]));
            set => this["暂停播放快捷键"] = value;
        }

        /// <summary>
        /// 用模拟组合按键暂停其它软件
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 快捷键方法 {
            get => ((bool)(this["快捷键方法"]));
            set => this["快捷键方法"] = value;
        }

        /// <summary>
        /// 暂停其它软件播放用的按键
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MediaPlayPause")]
        public global::System.Windows.Forms.Keys key {
            get => ((global::System.Windows.Forms.Keys)(this["key"]));
            set => this["key"] = value;
        }

        /// <summary>
        /// 暂停播放按键带 Ctrl
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Ctrl {
            get => ((bool)(this["Ctrl"]));
            set => this["Ctrl"] = value;
        }

        /// <summary>
        /// 暂停播放按键带 Alt
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Alt {
            get => ((bool)(this["Alt"]));
            set => this["Alt"] = value;
        }

        /// <summary>
        /// 暂停播放按键带 Shift
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Shift {
            get => ((bool)(this["Shift"]));
            set => this["Shift"] = value;
        }

        /// <summary>
        /// 播报时调低其它软件的音量
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 播报时调整音量 {
            get => ((bool)(this["播报时调整音量"]));
            set => this["播报时调整音量"] = value;
        }

        /// <summary>
        /// 播报时其它软件的音量（百分比）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int 其它软件音量 {
            get => ((int)(this["其它软件音量"]));
            set => this["其它软件音量"] = value;
        }

        #endregion 语音播报

        #region 顾客与收款

        /// <summary>
        /// 提示中显示顾客网名
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 显示顾客网名 {
            get => ((bool)(this["显示顾客网名"]));
            set => this["显示顾客网名"] = value;
        }

        /// <summary>
        /// 显示顾客付款总计
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 显示付款总计 {
            get => ((bool)(this["显示付款总计"]));
            set => this["显示付款总计"] = value;
        }

        /// <summary>
        /// 自动确认收款
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 自动确认收款 {
            get => ((bool)(this["自动确认收款"]));
            set => this["自动确认收款"] = value;
        }

        /// <summary>
        /// 自动确认微信转账
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 自动确认转账 {
            get => ((bool)(this["自动确认转账"]));
            set => this["自动确认转账"] = value;
        }

        /// <summary>
        /// 退出软件时清空收款记录
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 删除收款记录 {
            get => ((bool)(this["删除收款记录"]));
            set => this["删除收款记录"] = value;
        }

        /// <summary>
        /// 禁止修改收款数据
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 禁止修改数据 {
            get => ((bool)(this["禁止修改数据"]));
            set => this["禁止修改数据"] = value;
        }

        /// <summary>
        /// 启用收款通知接口
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 启用通知 {
            get => ((bool)(this["启用通知"]));
            set => this["启用通知"] = value;
        }

        /// <summary>
        /// 收款通知发送到的网址（默认是本机的接收端，端口与收款通知配置的接收端口号 8080 相同）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/")]
        public string 目标网址 {
            get => ((string)(this["目标网址"]));
            set => this["目标网址"] = value;
        }

        /// <summary>
        /// 备份微信账号
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 备份微信账号 {
            get => ((bool)(this["备份微信账号"]));
            set => this["备份微信账号"] = value;
        }

        /// <summary>
        /// 每 30 分钟及退出时备份数据库
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 自动备份数据库 {
            get => ((bool)(this["自动备份数据库"]));
            set => this["自动备份数据库"] = value;
        }

        #endregion 顾客与收款

        #region 收款码

        /// <summary>
        /// 微信收款码的文本
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string 微信收款码文本 {
            get => ((string)(this["微信收款码文本"]));
            set => this["微信收款码文本"] = value;
        }

        /// <summary>
        /// 支付宝收款码的文本
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string 支付宝收款码文本 {
            get => ((string)(this["支付宝收款码文本"]));
            set => this["支付宝收款码文本"] = value;
        }

        /// <summary>
        /// 合并收款码的文本
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string 合并收款码文本 {
            get => ((string)(this["合并收款码文本"]));
            set => this["合并收款码文本"] = value;
        }

        /// <summary>
        /// 展示原始收款码图片
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 使用原始收款码 {
            get => ((bool)(this["使用原始收款码"]));
            set => this["使用原始收款码"] = value;
        }

        /// <summary>
        /// 悬浮展示微信收款码
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 悬浮展示微信收款码 {
            get => ((bool)(this["悬浮展示微信收款码"]));
            set => this["悬浮展示微信收款码"] = value;
        }

        /// <summary>
        /// 悬浮展示支付宝收款码
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 悬浮展示支付宝收款码 {
            get => ((bool)(this["悬浮展示支付宝收款码"]));
            set => this["悬浮展示支付宝收款码"] = value;
        }

        /// <summary>
        /// 悬浮展示合并收款码
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 悬浮展示合并收款码 {
            get => ((bool)(this["悬浮展示合并收款码"]));
            set => this["悬浮展示合并收款码"] = value;
        }

        /// <summary>
        /// 合并收款码开启扫码提示
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 合并二维码开启扫码提示 {
            get => ((bool)(this["合并二维码开启扫码提示"]));
            set => this["合并二维码开启扫码提示"] = value;
        }

        /// <summary>
        /// 使用结合版合并收款码
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 结合版合并收款码 {
            get => ((bool)(this["结合版合并收款码"]));
            set => this["结合版合并收款码"] = value;
        }

        /// <summary>
        /// 使用二次跳转版合并收款码
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 二次跳转版合并收款码 {
            get => ((bool)(this["二次跳转版合并收款码"]));
            set => this["二次跳转版合并收款码"] = value;
        }

        /// <summary>
        /// 显示合并码选项卡
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 显示合并码选项卡 {
            get => ((bool)(this["显示合并码选项卡"]));
            set => this["显示合并码选项卡"] = value;
        }

        #endregion 收款码

        #region 悬浮提示窗口

        /// <summary>
        /// 显示悬浮提示窗口
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 显示悬浮窗 {
            get => ((bool)(this["显示悬浮窗"]));
            set => this["显示悬浮窗"] = value;
        }

        /// <summary>
        /// 悬浮提示窗口的位置
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point 悬浮位置 {
            get => ((global::System.Drawing.Point)(this["悬浮位置"]));
            set => this["悬浮位置"] = value;
        }

        /// <summary>
        /// 第二屏悬浮提示窗口的位置
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point 悬浮提示位置2 {
            get => ((global::System.Drawing.Point)(this["悬浮提示位置2"]));
            set => this["悬浮提示位置2"] = value;
        }

        /// <summary>
        /// 悬浮提示窗口的字体（滚轮调节，不小于 10）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("宋体, 24pt")]
        public global::System.Drawing.Font 悬浮字体 {
            get => ((global::System.Drawing.Font)(this["悬浮字体"]));
            set => this["悬浮字体"] = value;
        }

        /// <summary>
        /// 悬浮提示文字的颜色
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Brown")]
        public global::System.Drawing.Color 悬浮提示字体颜色 {
            get => ((global::System.Drawing.Color)(this["悬浮提示字体颜色"]));
            set => this["悬浮提示字体颜色"] = value;
        }

        /// <summary>
        /// 悬浮提示显示多少个计时（每个 100 毫秒）后收起
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int 悬浮窗显示时长 {
            get => ((int)(this["悬浮窗显示时长"]));
            set => this["悬浮窗显示时长"] = value;
        }

        /// <summary>
        /// 悬浮提示淡出后的透明度（百分比）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("40")]
        public int 最低透明度 {
            get => ((int)(this["最低透明度"]));
            set => this["最低透明度"] = value;
        }

        /// <summary>
        /// 悬浮提示最多显示的行数
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public decimal 提示窗口最大行数 {
            get => ((decimal)(this["提示窗口最大行数"]));
            set => this["提示窗口最大行数"] = value;
        }

        /// <summary>
        /// 悬浮提示窗口一直置顶
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 提示窗口一直置顶 {
            get => ((bool)(this["提示窗口一直置顶"]));
            set => this["提示窗口一直置顶"] = value;
        }

        /// <summary>
        /// 定时把悬浮提示窗口再置顶
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 加强提示窗口置顶 {
            get => ((bool)(this["加强提示窗口置顶"]));
            set => this["加强提示窗口置顶"] = value;
        }

        /// <summary>
        /// 悬浮提示用 LED 数字效果
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LED数字效果 {
            get => ((bool)(this["LED数字效果"]));
            set => this["LED数字效果"] = value;
        }

        /// <summary>
        /// 悬浮提示轮播历史记录
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 轮播 {
            get => ((bool)(this["轮播"]));
            set => this["轮播"] = value;
        }

        /// <summary>
        /// 第二个屏幕也显示悬浮提示
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 桌面提示双屏 {
            get => ((bool)(this["桌面提示双屏"]));
            set => this["桌面提示双屏"] = value;
        }

        #endregion 悬浮提示窗口

        #region 主窗口

        /// <summary>
        /// 主窗口的位置
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point 主窗口位置 {
            get => ((global::System.Drawing.Point)(this["主窗口位置"]));
            set => this["主窗口位置"] = value;
        }

        /// <summary>
        /// 启动时隐藏主窗口
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 启动时隐藏主窗口 {
            get => ((bool)(this["启动时隐藏主窗口"]));
            set => this["启动时隐藏主窗口"] = value;
        }

        /// <summary>
        /// 开机启动
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 开机启动 {
            get => ((bool)(this["开机启动"]));
            set => this["开机启动"] = value;
        }

        /// <summary>
        /// 启用调出窗口的快捷键
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 调出窗口快捷键 {
            get => ((bool)(this["调出窗口快捷键"]));
            set => this["调出窗口快捷键"] = value;
        }

        /// <summary>
        /// 调出窗口的快捷键（含 Ctrl/Shift/Alt）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public global::System.Windows.Forms.Keys 窗口快捷键 {
            get => ((global::System.Windows.Forms.Keys)(this["窗口快捷键"]));
            set => this["窗口快捷键"] = value;
        }

        /// <summary>
        /// 界面默认字体
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("宋体, 15.75pt")]
        public global::System.Drawing.Font 默认字体 {
            get => ((global::System.Drawing.Font)(this["默认字体"]));
            set => this["默认字体"] = value;
        }

        /// <summary>
        /// 界面默认背景色
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LightSteelBlue")]
        public global::System.Drawing.Color 默认背景色 {
            get => ((global::System.Drawing.Color)(this["默认背景色"]));
            set => this["默认背景色"] = value;
        }

        /// <summary>
        /// 字体大小（每次加减 3）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12")]
        public int 字体大小 {
            get => ((int)(this["字体大小"]));
            set => this["字体大小"] = value;
        }

        /// <summary>
        /// 收款列表的增强显示效果（重置视图时也会打开）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool 增强列表显示效果 {
            get => ((bool)(this["增强列表显示效果"]));
            set => this["增强列表显示效果"] = value;
        }

        /// <summary>
        /// 收款列表选中的时间段（时间段枚举的名称）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("今天")]
        public string 时间段 {
            get => ((string)(this["时间段"]));
            set => this["时间段"] = value;
        }

        /// <summary>
        /// 隐藏选项卡
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 隐藏选项卡 {
            get => ((bool)(this["隐藏选项卡"]));
            set => this["隐藏选项卡"] = value;
        }

        /// <summary>
        /// 隐藏汇总及笔数
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 隐藏汇总及笔数 {
            get => ((bool)(this["隐藏汇总及笔数"]));
            set => this["隐藏汇总及笔数"] = value;
        }

        /// <summary>
        /// 隐藏总收款汇总
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 隐藏总收款汇总 {
            get => ((bool)(this["隐藏总收款汇总"]));
            set => this["隐藏总收款汇总"] = value;
        }

        /// <summary>
        /// 一直显示催促付款按钮
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 一直显示催促付款按钮 {
            get => ((bool)(this["一直显示催促付款按钮"]));
            set => this["一直显示催促付款按钮"] = value;
        }

        /// <summary>
        /// 标题栏显示下载地址
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 显示下载地址 {
            get => ((bool)(this["显示下载地址"]));
            set => this["显示下载地址"] = value;
        }

        /// <summary>
        /// 断网时通知
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 断网通知 {
            get => ((bool)(this["断网通知"]));
            set => this["断网通知"] = value;
        }

        /// <summary>
        /// 禁止保存设置
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 禁止保存设置 {
            get => ((bool)(this["禁止保存设置"]));
            set => this["禁止保存设置"] = value;
        }

        /// <summary>
        /// 禁止自动更新
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 禁止自动更新 {
            get => ((bool)(this["禁止自动更新"]));
            set => this["禁止自动更新"] = value;
        }

        /// <summary>
        /// 只能扫店铺收款二维码打开店主设置
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 只能扫收款二维码打开店主设置 {
            get => ((bool)(this["只能扫收款二维码打开店主设置"]));
            set => this["只能扫收款二维码打开店主设置"] = value;
        }

        /// <summary>
        /// 开启进程守护
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 进程守护 {
            get => ((bool)(this["进程守护"]));
            set => this["进程守护"] = value;
        }

        /// <summary>
        /// 启用微信前显示引导提示（选择忽略后不再显示）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool 微信引导提示 {
            get => ((bool)(this["微信引导提示"]));
            set => this["微信引导提示"] = value;
        }

        /// <summary>
        /// 登录支付宝前显示引导提示（选择忽略后不再显示）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool 支付宝引导提示 {
            get => ((bool)(this["支付宝引导提示"]));
            set => this["支付宝引导提示"] = value;
        }

        #endregion 主窗口

        #region 微信与支付宝

        /// <summary>
        /// 自动运行微信程序
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 自动运行微信程序 {
            get => ((bool)(this["自动运行微信程序"]));
            set => this["自动运行微信程序"] = value;
        }

        /// <summary>
        /// 微信强度值（重置按钮恢复为 62）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("62")]
        public int 微信强度值 {
            get => ((int)(this["微信强度值"]));
            set => this["微信强度值"] = value;
        }

        /// <summary>
        /// 启用个人支付宝收款播报
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 支付宝自动化 {
            get => ((bool)(this["支付宝自动化"]));
            set => this["支付宝自动化"] = value;
        }

        /// <summary>
        /// 隐藏支付宝及旺旺窗口
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 隐藏支付宝及旺旺 {
            get => ((bool)(this["隐藏支付宝及旺旺"]));
            set => this["隐藏支付宝及旺旺"] = value;
        }

        #endregion 微信与支付宝

        #region 收银与顾显

        /// <summary>
        /// 启用自动收银操作
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 启用自动收银操作 {
            get => ((bool)(this["启用自动收银操作"]));
            set => this["启用自动收银操作"] = value;
        }

        /// <summary>
        /// 显示对接收银
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 显示对接收银 {
            get => ((bool)(this["显示对接收银"]));
            set => this["显示对接收银"] = value;
        }

        /// <summary>
        /// 语音播报收银软件的付款金额
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 语音播报付款金额 {
            get => ((bool)(this["语音播报付款金额"]));
            set => this["语音播报付款金额"] = value;
        }

        /// <summary>
        /// 语音播报收银软件增加的金额
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 语音播报增加的金额 {
            get => ((bool)(this["语音播报增加的金额"]));
            set => this["语音播报增加的金额"] = value;
        }

        /// <summary>
        /// 无操作一段时间后汇报累计金额
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 无操作一段时间后汇报累计金额 {
            get => ((bool)(this["无操作一段时间后汇报累计金额"]));
            set => this["无操作一段时间后汇报累计金额"] = value;
        }

        /// <summary>
        /// 到账后自动打开收款
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 自动打开收款 {
            get => ((bool)(this["自动打开收款"]));
            set => this["自动打开收款"] = value;
        }

        /// <summary>
        /// 自动填写会员编号
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 自动填写会员编号 {
            get => ((bool)(this["自动填写会员编号"]));
            set => this["自动填写会员编号"] = value;
        }

        /// <summary>
        /// 自动复制会员编号到粘贴板
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 自动复制会员编号到粘贴板 {
            get => ((bool)(this["自动复制会员编号到粘贴板"]));
            set => this["自动复制会员编号到粘贴板"] = value;
        }

        /// <summary>
        /// 自动跳出会员号输入框
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 自动跳出会员号输入框 {
            get => ((bool)(this["自动跳出会员号输入框"]));
            set => this["自动跳出会员号输入框"] = value;
        }

        /// <summary>
        /// 到账时触发按键
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 到账触发按键 {
            get => ((bool)(this["到账触发按键"]));
            set => this["到账触发按键"] = value;
        }

        /// <summary>
        /// 自动创建虚拟串口
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 自动创建虚拟串口 {
            get => ((bool)(this["自动创建虚拟串口"]));
            set => this["自动创建虚拟串口"] = value;
        }

        /// <summary>
        /// 额外多创建一对虚拟串口
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 额外多创建一对虚拟串口 {
            get => ((bool)(this["额外多创建一对虚拟串口"]));
            set => this["额外多创建一对虚拟串口"] = value;
        }

        /// <summary>
        /// 获取金额的串口（为空时自动生成可用端口）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string 获取金额串口 {
            get => ((string)(this["获取金额串口"]));
            set => this["获取金额串口"] = value;
        }

        /// <summary>
        /// 桌面提示获取的金额
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 桌面显示获取的金额 {
            get => ((bool)(this["桌面显示获取的金额"]));
            set => this["桌面显示获取的金额"] = value;
        }

        /// <summary>
        /// 使用 POS 顾客显示器
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool POS顾客显示器 {
            get => ((bool)(this["POS顾客显示器"]));
            set => this["POS顾客显示器"] = value;
        }

        /// <summary>
        /// 顾客显示器的串口
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string 客显端口 {
            get => ((string)(this["客显端口"]));
            set => this["客显端口"] = value;
        }

        #endregion 收银与顾显
    }

    /// <summary>
    /// 交班汇总数据，按用户保存（user.config）
    /// </summary>
    internal sealed partial class 数据 : global::System.Configuration.ApplicationSettingsBase {
        
        private static 数据 defaultInstance = ((数据)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new 数据())));
        
        public static 数据 Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// 保存到本用户的 user.config（还是默认值的设置也写进实际的值，见 Settings.Save）
        /// </summary>
        public override void Save()
        {
            Settings.写入默认值(this);
            base.Save();
        }

        #region 交班汇总

        /// <summary>
        /// 本班的起始时间
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01 00:00:00")]
        public global::System.DateTime 起始时间 {
            get => ((global::System.DateTime)(this["起始时间"]));
            set => this["起始时间"] = value;
        }

        /// <summary>
        /// 本班聚合码微信收款共计（元）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double 聚合码微信收款共计 {
            get => ((double)(this["聚合码微信收款共计"]));
            set => this["聚合码微信收款共计"] = value;
        }

        /// <summary>
        /// 本班聚合码微信收款笔数
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int 聚合码微信收款笔数 {
            get => ((int)(this["聚合码微信收款笔数"]));
            set => this["聚合码微信收款笔数"] = value;
        }

        /// <summary>
        /// 本班聚合码支付宝收款共计（元）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double 聚合码支付宝收款共计 {
            get => ((double)(this["聚合码支付宝收款共计"]));
            set => this["聚合码支付宝收款共计"] = value;
        }

        /// <summary>
        /// 本班聚合码支付宝收款笔数
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int 聚合码支付宝收款笔数 {
            get => ((int)(this["聚合码支付宝收款笔数"]));
            set => this["聚合码支付宝收款笔数"] = value;
        }

        /// <summary>
        /// 本班其它收款码收款共计（元）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double 其它收款码收款共计 {
            get => ((double)(this["其它收款码收款共计"]));
            set => this["其它收款码收款共计"] = value;
        }

        /// <summary>
        /// 本班其它收款码收款笔数
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int 其它收款码收款笔数 {
            get => ((int)(this["其它收款码收款笔数"]));
            set => this["其它收款码收款笔数"] = value;
        }

        /// <summary>
        /// 最近一笔支付宝收款的汇总
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string 支付宝收款汇总 {
            get => ((string)(this["支付宝收款汇总"]));
            set => this["支付宝收款汇总"] = value;
        }

        /// <summary>
        /// 交班汇总的记录，每班一条
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection 汇总记录 {
            get => ((global::System.Collections.Specialized.StringCollection)(this["汇总记录"]));
            set => this["汇总记录"] = value;
        }

        #endregion 交班汇总

        #region 定时交班

        /// <summary>
        /// 当前值班人
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string 值班人 {
            get => ((string)(this["值班人"]));
            set => this["值班人"] = value;
        }

        /// <summary>
        /// 启用第 1 个定时记录汇总
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 启用定时记录汇总1 {
            get => ((bool)(this["启用定时记录汇总1"]));
            set => this["启用定时记录汇总1"] = value;
        }

        /// <summary>
        /// 第 1 个定时记录汇总的时间（只用时分秒）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01 00:00:00")]
        public global::System.DateTime 定时记录汇总时间1 {
            get => ((global::System.DateTime)(this["定时记录汇总时间1"]));
            set => this["定时记录汇总时间1"] = value;
        }

        /// <summary>
        /// 第 1 个定时记录汇总的值班人
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string 值班人1 {
            get => ((string)(this["值班人1"]));
            set => this["值班人1"] = value;
        }

        /// <summary>
        /// 启用第 2 个定时记录汇总
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 启用定时记录汇总2 {
            get => ((bool)(this["启用定时记录汇总2"]));
            set => this["启用定时记录汇总2"] = value;
        }

        /// <summary>
        /// 第 2 个定时记录汇总的时间（只用时分秒）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01 00:00:00")]
        public global::System.DateTime 定时记录汇总时间2 {
            get => ((global::System.DateTime)(this["定时记录汇总时间2"]));
            set => this["定时记录汇总时间2"] = value;
        }

        /// <summary>
        /// 第 2 个定时记录汇总的值班人
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string 值班人2 {
            get => ((string)(this["值班人2"]));
            set => this["值班人2"] = value;
        }

        /// <summary>
        /// 启用第 3 个定时记录汇总
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 启用定时记录汇总3 {
            get => ((bool)(this["启用定时记录汇总3"]));
            set => this["启用定时记录汇总3"] = value;
        }

        /// <summary>
        /// 第 3 个定时记录汇总的时间（只用时分秒）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01 00:00:00")]
        public global::System.DateTime 定时记录汇总时间3 {
            get => ((global::System.DateTime)(this["定时记录汇总时间3"]));
            set => this["定时记录汇总时间3"] = value;
        }

        /// <summary>
        /// 第 3 个定时记录汇总的值班人
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string 值班人3 {
            get => ((string)(this["值班人3"]));
            set => this["值班人3"] = value;
        }

        /// <summary>
        /// 启用第 4 个定时记录汇总
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool 启用定时记录汇总4 {
            get => ((bool)(this["启用定时记录汇总4"]));
            set => this["启用定时记录汇总4"] = value;
        }

        /// <summary>
        /// 第 4 个定时记录汇总的时间（只用时分秒）
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01 00:00:00")]
        public global::System.DateTime 定时记录汇总时间4 {
            get => ((global::System.DateTime)(this["定时记录汇总时间4"]));
            set => this["定时记录汇总时间4"] = value;
        }

        /// <summary>
        /// 第 4 个定时记录汇总的值班人
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string 值班人4 {
            get => ((string)(this["值班人4"]));
            set => this["值班人4"] = value;
        }

        #endregion 定时交班
    }
}
