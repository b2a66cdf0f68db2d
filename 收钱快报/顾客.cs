/*
 * A customer row is stored in 数据库.默认 under the primary key id, with payment totals, a balance,
 * contact data and payment timing. The payment flow runs in order. 开始付款 stamps the start time and
 * queues the spoken text. 付款 adds the amount, may update the name, then 完成付款 stores the elapsed
 * time and saves. 付款失败 stores TimeSpan.MaxValue instead, which 漏单提醒 reports. The nested 账户类 is a
 * stored-value account kept in the 重要 database with an in-memory list; recharges and deductions
 * add 充值记录 rows. 关联账号 maps a wxid to a 虚id, loading its list lazily.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text ;
using System.Windows.Forms;
using SQLite;
using System.Drawing;
using 数据库;
using 收钱快报;
using 微信支付宝收款语音播报.Properties;

namespace 收钱快报
{
    public class 顾客 
    {
        /// <summary>
        /// TimeSpan.MaxValue is the marker 漏单提醒 checks.
        /// </summary>
        internal void 付款失败()
        {
            付款耗时 = TimeSpan.MaxValue;
            保存();
        }
        #region //绑定字段

        [Description("属于那个微信")]
        [System.ComponentModel.Category("信息")]
        [Localizable(true)]
        public string 所属账号id { get; set; }
        /// <summary>
        /// Cache behind 所属账号实体, filled on first successful lookup.
        /// </summary>
        private 微信账号 所属账号实体1;
        [Description("自动更新")]
        [System.ComponentModel.Category("信息")]
        public string 名称 { get; set; }
        [Description("可以先手动设置")]
        [System.ComponentModel.Category("信息")]
        [SQLite.Ignore]
        public Image 头像 { get; set; }
        /// <summary>
        /// 头像在数据库里存为 PNG 字节（sqlite-net 不认 Image）
        /// </summary>
        [Browsable(false), 可视(false), SQLite.Column("头像")]
        public byte[] 头像数据
        {
            // Encodes 头像 to PNG bytes on each read, because the image itself is excluded from the
            // table. A null image gives null and back.
            get { if (头像 == null) return null; using (var m = new System.IO.MemoryStream()) { 头像.Save(m, System.Drawing.Imaging.ImageFormat.Png); return m.ToArray(); } }
            set => 头像 = value == null ? null : Image.FromStream(new System.IO.MemoryStream(value));
        }
        [Description("用于语音播报昵称")]
        [System.ComponentModel.Category("信息")]
        public string 备注昵称 { get; set; }
        [Description("")]
        [System.ComponentModel.Category("统计")]
        [Localizable(true)]
        public float 余额 { get; set; }
        [Description("")]
        [System.ComponentModel.Category("统计")]
        [Localizable(true)]
        public int 付款次数总计 { get; set; }
        [Description("")]
        [System.ComponentModel.Category("统计")]
        [Localizable(true)]
        public float 付款金额总计 { get; set; }
        [Description("微信好友")]
        [System.ComponentModel.Category("信息")]
        [Localizable(true)]
        public bool 是微信朋友 { get; set; }
        public bool 已开通账户;

        /// <summary>
        /// Looks up 微信.微信账号信息s by 所属账号id and caches only a found account, so a miss is looked up
        /// again next time. The setter also copies the wxid into 所属账号id and needs a non-null value.
        /// </summary>
        [Ignore]
        internal 微信账号 所属账号实体
        {
            get
            {
                if (所属账号实体1 == null)
                {
                    所属账号实体1 = 微信.微信账号信息s.Find(a => a.wxid == 所属账号id);
                }
                return 所属账号实体1;
            }
            set
            {
                所属账号实体1 = value;
                所属账号id = value.wxid;
            }
        }

        /// <summary>
        /// A non-empty 备注昵称 takes precedence over 名称.
        /// </summary>
        internal string 昵称或备注
        {
            get
            {
                if (!string.IsNullOrEmpty(备注昵称))
                    return 备注昵称;
                return 名称;
            }
        }
        #endregion  //绑定字段
        public string 开始付款(bool 播报顾客昵称)
        {
            记录开始付款();
            string 当前活动 = 播报(播报顾客昵称);
            return 当前活动;
        }

        /// <summary>
        /// Builds the spoken text, queues it on 主窗口类.a语音 and returns it. Example: 付款次数总计 = 3 with
        /// 播报老顾客 on, and nickname 阿明88 with a limit of 3. The name is cut to 阿明8, digits become
        /// 阿明八, and the result is 老顾客|阿明八. 备注昵称 is appended with no separator when its own setting
        /// is on.
        /// </summary>
        internal string 播报(bool 播报顾客昵称)
        {
            string 语音 = "";
            if (付款次数总计 >= 2 && Settings.Default.播报老顾客)
                语音 = "老顾客";
            if (Settings.Default.显示顾客网名 & 播报顾客昵称)
            {
                var temp = 昵称或备注;
                if (文本.is非空(temp))
                {
                    // Keeps only the first 播报昵称字数 characters.
                    if (temp.Length > Settings.Default.播报昵称字数)
                        temp = temp.Substring(0, (int)Settings.Default.播报昵称字数);
                    temp = 把字符串中的数字替换为中文数字(temp);
                    if (文本.is非空(语音))
                        语音 += "|" + temp;
                    else
                        语音 = temp;
                }
            }
            if (Settings.Default.播报顾客备注昵称)
                语音 += 备注昵称;
            主窗口类.a语音.添加(语音);
            return 语音;
        }
        /// <summary>
        /// Replaces each ASCII digit on its own rather than reading the number, so "105" becomes
        /// 一零五; all other characters are kept.
        /// </summary>
        public static string 把字符串中的数字替换为中文数字(string input)
        {
            // 定义中文数字数组
            var chineseNumbers = new char[] { '零', '一', '二', '三', '四', '五', '六', '七', '八', '九' };

            // 使用StringBuilder来高效地构建修改后的字符串
            System.Text.StringBuilder resultBuilder = new System.Text.StringBuilder(input);

            // 遍历StringBuilder中的每个字符
            for (int i = 0; i < resultBuilder.Length; i++)
            {
                char currentChar = resultBuilder[i];

                // 检查字符是否是数字
                if (currentChar >= '0' && currentChar <= '9')
                {
                    // 将数字转换为中文数字并替换
                    resultBuilder[i] = chineseNumbers[currentChar - '0'];
                }
            }

            // 返回修改后的字符串
            return resultBuilder.ToString();
        }

        public 顾客() {
        }

        /// <summary>
        /// New customers start with registration and activity time both set to the network clock.
        /// </summary>
        public 顾客(string wxid) {
            this.id = wxid;
            登记时间  = 活跃时间= 网络时间.Now;
        }

        

        [Description("第一次记录时间")]
        [System.ComponentModel.Category("时间")]
        [Localizable(true)]
        public DateTime 登记时间 { get; set; }
        /// <summary>
        /// 扫码或者保存修改数据
        /// </summary>
        [Description("扫码或者保存修改数据")]
        [System.ComponentModel.Category("时间")]
        [Localizable(true)]
        public DateTime 活跃时间 { get; set; }
        [Description("区别身份,高级会员")]
        [System.ComponentModel.Category("区别")]
        public string 类型 { get; set; }

        [Description("性别")]
        [System.ComponentModel.Category("区别")]
        public string 性别 { get; set; }
        [Description("备注昵称")]
        [System.ComponentModel.Category("信息")]
        public string 备注信息 { get; set; }
         

        /// <summary>
        /// Example: with 余额 10 and 付款次数总计 2, paying 5 gives 余额 15, 付款次数总计 3 and adds 5 to 付款金额总计.
        /// </summary>
        public void 增加余额(float 金额)
        {
            付款金额总计 += 金额;
            付款次数总计 += 1;
            余额 += 金额;
        }

        #region 创建时字段

        [PrimaryKey]
        public string id { get; set; }

        #endregion// 创建时字段

        #region 可更改审查项目

        [System.ComponentModel.Category("联系")]
        [Localizable(true)]
        public string 手机号 { get; set; }
        [Description("联系")]
        [System.ComponentModel.Category("联系")]
        [Localizable(true)]
        public string 微信号 { get; set; }
        [Description("联系")]
        [System.ComponentModel.Category("联系")]
        [Localizable(true)]
        public string QQ号 { get; set; }


        /// <summary>
        /// Truncates balance/10, so 余额 25.9 gives 2 points.
        /// </summary>
        public int 积分 { get => (int)(余额 / 10f);  }
        [Description("这里写要输入的会员号/手机号,与收银系统相同")]
        [System.ComponentModel.Category("区别")]
        [Localizable(true)]
        public string 会员编号 { get; set; }

        #endregion 可更改审查项目

        #region  //账户
        /// <summary>
        /// Marked Ignore, so sqlite-net keeps it out of the table and id stays the key.
        /// </summary>
        [Browsable(false)]
        [PrimaryKey]
        [Ignore]
        public int 编号 { get; set; }
        /// <summary>
        /// 查询账户
        /// </summary>
        public 账户类 取账户类()
        {
            // A null id returns null without touching 已开通账户.
            if (id == null)
                return null;

            var re = 账户类.取账户类(this.id );
            已开通账户 = re != null;
            return re;
        }
        public void 记录开始付款()
        {
            活跃时间 =  开始付款时间 = DateTime.Now;
        }
        private enum 付款状态
        {
            正在付款=0,
            完成付款=1,
            取消付款=2,
            付款超时=3,
        }

        private enum 会员类型
        {
            充值=0,
            积分=1
        }
        public DateTime 开始付款时间;
        /// <summary>
        /// The duration is computed only when a start time is recorded. Resetting the start to
        /// default stops a second call from overwriting it. The row is saved in every case.
        /// </summary>
        public void 完成付款()
        {
            if (开始付款时间 != default(DateTime))
            {
                var e = DateTime.Now;
                this.付款耗时 = e - 开始付款时间;
                开始付款时间 = default(DateTime);
            }
             保存();
        }

        public bool 漏单提醒 { get => 付款耗时 == TimeSpan.MaxValue; }

        public TimeSpan 付款耗时 { get; set; }

        public 账户类 创建账户()
        {
            return 账户类.添加(this);
        }

        /// <summary>
        /// Refreshes 活跃时间 from the network clock before writing the row back.
        /// </summary>
        internal void 保存()
        {
            活跃时间 = 网络时间.Now;
            数据库.默认.Update(this);
        }

        /// <summary>
        /// Order matters: totals change first, then the name, then 完成付款 saves everything in one
        /// write.
        /// </summary>
        internal void 付款(float 金额, string 昵称)
        {
            增加余额(金额);
            if (文本.is非空(昵称))
                名称 = 昵称;
            完成付款();
        }

        internal string 返回昵称并设置活跃()
        {
            活跃时间 = 网络时间.Now;
            return 昵称或备注;
        }

        /// <summary>
        /// Strips special characters before storing the name.
        /// </summary>
        internal void Set名称(string 昵称)
        {
            名称 = 文本.删除特殊字符_(昵称);
        }

        public class 账户类
        {
            #region 自定义

            /// <summary>
            /// Points at SQLiteHelper.重要 once the static constructor has run.
            /// </summary>
            public static  数据库.SQLiteHelper 数据;
            [PrimaryKey]
            public string id { get; set; }

            public 账户类(顾客 顾客)
            {
                this.id = 顾客.id;
            }
            public 账户类() {
            }
            [Description("")]
            [System.ComponentModel.Category("统计")]
            [Localizable(true)]
            public float 余额 { get; set; }
            [Description("")]
            [System.ComponentModel.Category("统计")]
            [Localizable(true)]
            public int 累计充值次数 { get; set; }
            [Description("")]
            [System.ComponentModel.Category("统计")]
            [Localizable(true)]
            public float 累计充值金额 { get; set; }
            [Description("")]
            [System.ComponentModel.Category("统计")]
            [Localizable(true)]
            public float 累计赠送金额 { get; set; }
            /// <summary>
            /// Picks the last activity in list order whose threshold is at most the amount.
            /// Example: tiers 100 (ratio 0.1) and 500 (ratio 0.2), with 600 paid: both match, 500
            /// wins, the bonus is 120 and 720 is stored. With no match the payment is still
            /// credited, with no bonus and a notice. Returns the total credited.
            /// </summary>
            public float 活动充值(float 充值金额)
            {
                var 活动 = 会员营销.充值活动配置.清单.FindLast(item =>充值金额>=item.充值金额);
                float 赠送=0;
                if (活动 == null)
                    主窗口类.提醒("充值金额未匹配到活动项目");
                else
                {
                    赠送 = 充值金额 * 活动.赠送金额比例;
                }
                this.累计充值次数+=1;
                this.累计充值金额+=充值金额;
                var 共计储值 = 充值金额 + 赠送;
                this.余额+=共计储值;
                this.累计赠送金额+=赠送;
                数据.Update(this);
                主窗口类.提醒($"付款{充值金额}元,赠送{赠送}元,共计充值{共计储值}元,账号余额为{this.余额:0.##}元");
                充值记录.添加(this.id ,充值金额,赠送);
                return 共计储值;

            }
            /// <summary>
            /// Returns null on success or a message otherwise; a balance exactly equal to the
            /// amount is allowed. If the update touches no row, the in-memory deduction is undone.
            /// A successful deduction is logged as a negative amount with no bonus.
            /// </summary>
            internal string 扣款(float 金额)
            {
                if (金额 > this.余额 )
                    return $"账户余额不足{金额}元";
             
                    this.余额 -= 金额;
                    if (数据.Update(this)<1)
                    {
                        this.余额 += 金额;
                        return "数据更改失败";
                    }
                    充值记录.添加(this.id, -金额 ,0 );
                    return null;
                
            }
            #endregion  //自定义

            #region 私有
            /// <summary>
            /// One row per recharge or deduction. 添加's first parameter is the account id.
            /// </summary>
            private class 充值记录
            {
                [PrimaryKey,AutoIncrement]
                public int 编号 { get; set; }
                public string 账户Id { get; set; }
                public DateTime 充值时间 { get; set; }

                public float 充值金额 { get; set; }
                public float 赠送金额 { get; set; }
                public bool 停用 { get; set; }

                internal static void 添加(string 编号, float 充值金额, float 赠送金额)
                {
                    var rd = new 充值记录()
                    {
                        充值时间= 网络时间.Now,
                        充值金额 = 充值金额,
                        赠送金额 = 赠送金额,
                        账户Id = 编号
                    };
                    数据.Add(rd);
                }
            }

            #region //生成会员账户
            /// <summary>
            /// If the account list fails to load, the exception is logged, the store is reopened (a
            /// corrupt file was already deleted by 恢复ListAll) and the list starts empty. 数据 is set
            /// afterwards so it points at the reopened store.
            /// </summary>
            static 账户类()
            {
                // Opens the 重要 database only if another user of SQLiteHelper has not already
                // opened it.
                if (SQLiteHelper.重要 == null)
                    SQLiteHelper.重要 = SQLiteHelper .打开数据库( "重要数据库", "YOUR_DATABASE_PASSWORD");
                try
                {
                    List = SQLiteHelper.重要.恢复ListAll<账户类>();

                }
                catch (Exception e)
                {
                    公共功能.记录异常(e);
                    SQLiteHelper.重要 = SQLiteHelper.打开数据库( "重要数据库", "YOUR_DATABASE_PASSWORD");
                    List = new List<账户类>();
                }
                数据 = SQLiteHelper.重要;
                // Ensures the record table exists before 充值记录.添加 writes to it.
                数据.CreateTables<充值记录>();


            }
            /// <summary>
            /// In-memory copy that 取账户类 searches linearly. It gains an entry only after a
            /// successful insert in 添加.
            /// </summary>
            private static List<账户类> List;
            public static 账户类 取账户类(string 编号)
            {
                return List.Find(item => item.id == 编号);
            }
            

            /// <summary>
            /// Inserts first and adds to List only when the insert reports a row; otherwise returns
            /// null.
            /// </summary>
            internal static 账户类 添加(顾客 id)
            {
                var ac = new 账户类(id);
                if (数据.Add(ac) < 1)
                    return null;
                List.Add(ac);
                return ac;
            }
            #endregion //生成会员账户

            #endregion 私有

        }
        #endregion  //账户

        #region 关联
        public class 关联账号
        {
            public static List<关联账号> list_;
            /// <summary>
            /// A failed load is logged and list_ stays null, so the next read tries loading again.
            /// </summary>
            public static List<关联账号> list {
                get {
                    if (list_==null)
                    {
                        try
                        {
                            list_ = 数据库.默认.恢复ListAll<关联账号>();
                        }
                        catch (Exception e)
                        {
                            公共功能.记录异常(e);
                        }


                    }
                    return list_;
                }
            }

            [PrimaryKey]
            public string id { get; set; }
            public string 类型 { get; set; }
            public string 虚id { get; set; }
            /// <summary>
            /// Falls back to the wxid itself when no mapping exists.
            /// </summary>
            internal static string Get(string wxid)
            {
               var a= Find( wxid);
                if (a == null)
                    return wxid;
                return a.虚id;
            }

            public static 关联账号 Find(string wxid)
            {
                return  list .Find(i=>i.id == wxid);
            }

            /// <summary>
            /// Adds to the cached list before writing the row.
            /// </summary>
            internal static void Add(关联账号 关联账号)
            {
                list.Add(关联账号);
                数据库.默认.Add(关联账号);
            }
        }
        private static void 合并关联(关联账号 x, 顾客 a, 顾客 b)
        {

        }

        private void 合并关联(顾客 b)
        {
            throw new Exception();
        }
        #endregion //关联
    }

}
