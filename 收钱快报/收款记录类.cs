/*
 * Holds one received payment and maps it to a SQLite table named after the class; members marked
 * Ignore are computed for display and are not stored. The customer object is looked up lazily from
 * the shop's customer list by the payer id and looked up again whenever that id changes, and the
 * nickname, running total, points and account state read through it. Static helpers read older
 * tab-separated text records from the 收款记录 folder, tag them with shift information, and then clear
 * the folder. 保存 only updates rows that already exist, while 更新或保存 falls back to an insert, and
 * both refresh the main window's grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SQLite;
using 数据库;
using 微信支付宝收款语音播报.Properties;

namespace 收钱快报{
    public class 收款记录类
    {
        
         
        private 顾客 _顾客;
        
        /// <summary>
        /// Used when the type and payer id are known; the parameterless constructor sets both to
        /// empty strings so that string checks and appends on them work.
        /// </summary>
        public 收款记录类(string 类型,string 付款wxid)
        {
 
            wxid = 付款wxid;
            this.类型 = 类型;
        }
        public 收款记录类()
        {  类型 = "";
            wxid = "";
        }

        public static 
           string[] 索引的列s = new[]  {"创建时间","类型","状态"  };
        /// <summary>
        /// Creates the index only when the connection reports it absent; any failure is logged and
        /// does not stop the caller.
        /// </summary>
        public static void 创建数据库索引()
        {
            try
            {
                if (SQLiteHelper.主.cnn.IndexExists(nameof(收款记录类), 索引的列s)==false)
                    SQLiteHelper.主.cnn.CreateIndex(nameof(收款记录类), 索引的列s, false);
            }
            catch (Exception err)
            {
                公共功能.记录异常(err);
            }
        }



        [System.ComponentModel.Browsable(false)]
        [PrimaryKeyAttribute]
        [AutoIncrementAttribute]
        public int id { get; set; }

        [System.ComponentModel.Browsable(false)]
        [IgnoreAttribute]
        internal string 无障碍
        {
            get
            {
                // Joins the creation time, type, amount in 元 and payer nickname into one line for
                // spoken or read-out use.
                return string.Format("{0:yy年M月d日H时m分} {1}{2}元{3}", 创建时间, 类型, 金额, 昵称);
            }

        }

        public DateTime 创建时间 { get; set; }

        public string 类型 { get; set; }

       

        [System.ComponentModel.Description("")]
        [System.ComponentModel.Category("金额信息")]
        public decimal 金额 { get; set; }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("可自行修改")]
        [System.ComponentModel.Category("附加信息")]
        [IgnoreAttribute]
        internal string 备注或留言或汇总
        {
            get
            {
                if (文本.is非空(备注))
                    return 备注;
                else if (类型.StartsWith("过期") == true)
                {
                    return "到账时间:" + 到账时间.ToString("M月d HH:mm");
                }
                else
                if (文本.is非空(留言))
                {
                   
                    return 留言;
                }
                else
                if (文本.is非空( 汇总) )
                {
                    // When totals are hidden the summary is cut just after the first 笔, e.g.
                    // "3笔共30元" becomes "3笔"; a summary whose 笔 is missing or is the first
                    // character is returned whole.
                    if (主窗口类.隐藏总收款汇总)
                    {
                        var 保留至字符序号 = 汇总.IndexOf('笔');
                        if (保留至字符序号 > 0)
                            return 汇总.Substring(0, 保留至字符序号 + 1);
                    }
                    return 汇总;
                }
                else
                if (this.状态== "创建")
                     return "请付款完成再离开!";
               else
               if (this.标题 == this.类型)
                    return this.消息发送者昵称;
               else
                    return this.标题;
            }
            set
            {
                备注= value;
            }

        }

        public string 汇总 { get; set; }

        public string 付款方式 { get; set; }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("")]
        [System.ComponentModel.Category("付款方信息")]
        [IgnoreAttribute]
        internal string 昵称
        {
            get
            {
                string 名称;
                if (_顾客 != null && string.IsNullOrEmpty(_顾客.昵称或备注) == false)
                {
                    名称 = _顾客.昵称或备注;

                }
                else
                    名称 = 付款方昵称;

          

                if (文本.is空(名称))
                    if (this.wxid != null && wxid.Length <= 6)
                        名称 = this.wxid;
                return 名称;
            }
        }
        [System.ComponentModel.Description("")]
        [System.ComponentModel.Category("付款方信息")]
        public string 付款方昵称 { get; set; }

        [System.ComponentModel.Description("")]
        [System.ComponentModel.Category("付款方信息")]
        [IgnoreAttribute]
        internal string 累计付款
        {
            get
            {
                if(this.顾客!=null)
                {
                    double rm;
                    if (this.顾客.付款金额总计 < 100)
                        rm = Math.Round(this.顾客.付款金额总计, 2);
                    else
                        rm = Math.Round(this.顾客.付款金额总计);
                    return rm+"元";
                }
                return null;
 
            }
        }
        [IgnoreAttribute]
        internal int 付款次数
        {
            get
            {
                if (this.顾客 != null)
                    return this.顾客.付款次数总计;
                return 0;
            }
        }

        [System.ComponentModel.Description("")]
        [System.ComponentModel.Category("付款方信息")]
        [IgnoreAttribute]
        [System.ComponentModel.Browsable(false)]
       

        internal  顾客 顾客
        {
            get
            {
                if (_顾客 == null || _顾客.id != this.wxid)
                {
                    _顾客 = null;
                    重取顾客();
                }
                return this._顾客;
            }
            set => this._顾客 = value;
        }
        public void 重取顾客()
        {
             
            // The lookup gets the payer id, the cleaned payer name and the receiver id, so it uses
            // whatever 收款方id holds at this moment.
            _顾客 = 收款播报.店铺.店铺顾客.wxid顾客(wxid, this.取付款者昵称(), this.收款方id);
        }

        /// <summary>
        /// Icon priority is transfer, then red packet, then WeChat, then Alipay; WeChat and Alipay
        /// are also recognised through 付款方式, e.g. type 微信转账 shows the transfer icon.
        /// </summary>
        internal System.Drawing.Image 类型图像
        {
            get
            {
                if (类型.Contains("转账"))
                    return 资源.转账;
                else
                    if (类型.Contains("红包"))
                    return 资源.红包;
                else
                    if ((类型.Contains("微信") || (付款方式 != null && 付款方式.Contains("微信"))))
                    return 资源.微信;
                else
                    if ((类型.Contains("支付宝") || (付款方式 != null && 付款方式.Contains("支付宝"))))
                    return 资源.支付宝;
                else
                    return null;
            }
        }

        internal bool 已开通账户
        {
            // Only true when the top-up promotion is switched on in the configuration and a
            // customer with an opened account is found.
            get => 配置.def.开启充值活动 && this.顾客 != null && this.顾客.已开通账户;


        }

        [System.ComponentModel.Description("")]
        [System.ComponentModel.Category("付款方信息")]
        internal bool is成功
        {
            // Counts a payment as successful when its status starts with 成功 or 已收 or is exactly
            // 已播报 or 到账.
            get => 状态 != null && (状态.StartsWith("成功") || 状态 == "已播报" || 状态.StartsWith("已收") || 状态 == "到账");
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("")]
        [System.ComponentModel.Category("付款方信息")]
        [IgnoreAttribute]
        internal string 积分
        {
            get
            {
                if (this.顾客 != null)
                {
                    // The "0" format rounds the points to a whole number.
                    return this.顾客.积分.ToString("0");
                }
                else
                {
                    return null;
                }
            }
        }
        [System.ComponentModel.Description("可自行修改")]
        [System.ComponentModel.Category("附加信息")]
        public string 备注 { get; set; }
        internal void 记录顾客付款()
        {
            // Adds this amount, as a float, to the customer's totals under the current payer name.
            this.顾客.付款((float)(float)this.金额, this.取付款者昵称());

        }
        /// <summary>
        /// Falls back to 昵称 when no payer nickname is stored; Alipay names lose their "***" mask,
        /// e.g. "A***B" becomes "AB", and other names go through the special-character filter.
        /// </summary>
        internal string 取付款者昵称()
        {
            if (文本.is空(this.付款方昵称))
                return this.昵称;
            if (this.类型.Contains("支付宝") == true)
                return this.付款方昵称.Replace("***", "");
            else
                return 文本.删除特殊字符_(this.付款方昵称);
        }



        [System.ComponentModel.Description("付款方备注")]
        [System.ComponentModel.Category("付款方信息")]
        public string 留言 { get; set; } 

        [NotNull()]
        public  string 状态 { get; set; }
        [System.ComponentModel.Description("")]
        [System.ComponentModel.Category("收款方信息")]
        public string 值班人 { get; set; }
        public DateTime 到账时间 { get; set; }
        [System.ComponentModel.Description("")]
        [System.ComponentModel.Category("交易单号")]
        public string 订单号 {  get; set; }
        [System.ComponentModel.Description("")]
        [System.ComponentModel.Category("消息信息")]
        public string 标题 { get; set; }
        [System.ComponentModel.Description("早班,晚班")]
        [System.ComponentModel.Category("附加信息")]
        public string 时段 { get; set; }
        [System.ComponentModel.Description("店铺名称")]
        [System.ComponentModel.Category("收款方信息")]
        public string 店铺 { get; set; }
        [System.ComponentModel.Description("付款方id")]
        [System.ComponentModel.Category("付款方信息")]
        public  string wxid { get; set; }
        [System.ComponentModel.Description("")]
        [System.ComponentModel.Category("付款方信息")]
        public string 收款方昵称 { get; set; }
        [System.ComponentModel.Description("")]
        [System.ComponentModel.Category("收款方信息")]
        public void 更新顾客信息(微信账号 账号, string 付款方昵称)
        {
            if (文本.is非空(付款方昵称))
                this.付款方昵称 = 付款方昵称;
            if (账号 != null)
            {
                if (this.收款方id == null)
                {
                    this.收款方id = 账号.wxid;
                    if (文本.is空(this.收款方昵称))
                        this.收款方昵称 = 账号.昵称;
                    try
                    {
                        if (this.顾客 != null)
                        {
                            var 昵称 = this.取付款者昵称();
                            if (昵称 != null)
                                this.顾客.名称 = 昵称;
                            this.顾客.所属账号实体 = 账号;

                            if(账号.微信窗口!=null)
                            {
                                账号.微信窗口.获取头像(this.顾客);
                            }

                        }
                    }
                    catch (Exception err)
                    {
                        公共功能.记录异常(err);
                    }
                }
            }
        }
        public string 收款方id { get; set; }
        [System.ComponentModel.Description("")]
        [System.ComponentModel.Category("交易单号")]
        public string 流水号 { get; set; }
        public DateTime 修改时间 { get; set; }

        [System.ComponentModel.Browsable(false)]
        public DateTime 过期时间 { get; set; }
        [System.ComponentModel.Description("")]
        [System.ComponentModel.Category("消息信息")]
        public string 消息发送者昵称 { get; set; }
        [System.ComponentModel.Description("")]
        [System.ComponentModel.Category("消息信息")]
        public string 消息发送者id { get; set; }

        [System.ComponentModel.Description("")]
        [System.ComponentModel.Category("金额信息")]
        public float 优惠 { get; set; }
        [System.ComponentModel.Description("")]
        [System.ComponentModel.Category("金额信息")]
        public float 手续费 { get; set; }

        [IgnoreAttribute]
        internal bool Is微信 => this.类型.Contains("微信") || (付款方式 != null && 付款方式.Contains("微信"));

        /// <summary>
        /// Builds a fake WeChat or Alipay test record with a random amount and a random existing
        /// customer; it is not saved here. The type is appended to the empty string set by the
        /// constructor.
        /// </summary>
        internal static 收款记录类 随机new()
        {
            var o = new 收款记录类();
            if (收款播报.店铺.店铺顾客.顾客s.Count > 0)
                o.顾客 = 收款播报.店铺.店铺顾客.顾客s[new Random().Next(收款播报.店铺.店铺顾客.顾客s.Count)];


            o.创建时间 = 网络时间.Now;
            o.到账时间 = 网络时间.Now;
            if (new Random().Next(2) == 0)
            {
                o.类型 += "微信";
            }
            else
            {
                o.类型 += "支付宝";
            }
            o.类型 += "收款测试";
            o.优惠 = 0.01f;
            o.金额= (decimal)功能函数.随机金额();
            o.wxid = "wxid_abcdefjhin22";
            o.订单号 = "1234567890";
            o.备注 = "备注";

            return o;
        }
 
        /// <summary>
        /// Reads one legacy file with one record per line, tab-separated as order number, creation
        /// time, amount, type, status, note, payer nickname. A line with fewer than seven fields or
        /// an unparsable time or amount is skipped silently; a missing file gives an empty list.
        /// </summary>
        public static List<收款记录类> 新c账单(string 文件名)
        {
            List<收款记录类> l = new List<收款记录类>(100);
            if (System.IO.File.Exists(文件名))
            {
                using (var sr = new System.IO.StreamReader(文件名))
                {
                    string str;
                    while ((str = sr.ReadLine()) != null)
                    {
                        var a = str.Split('\t');
                        try
                        {
                            var o = new 收款记录类
                            {
                                订单号 = a[0]
                                ,
                                创建时间 = DateTime.Parse(a[1])
                                ,
                                备注 = a[5]
                                ,
                                状态 = a[4],
                                付款方昵称 = a[6],
                                类型 = a[3],
                                金额 = decimal.Parse(a[2])
                            };
                            l.Add(o);
                        }
                        catch
                        {

                        }
                    }
                }
            }


            return l;
        }
        /// <summary>
        /// Returns whether the type actually changed, so callers can skip work on repeats.
        /// </summary>
        internal bool 设置类型(string v)
        {
            if (this.类型 == v)
                return false;
            else
            {
                this.类型 = v;
                return true;
            }
        }

        /// <summary>
        /// Imports all legacy .txt files in path order. Each file name becomes the records' shift
        /// and is matched against the stored summary entries containing 起始时间： plus that name to
        /// read the person on duty between 值班人： and ；. All records share one change timestamp.
        /// </summary>
        public static List<收款记录类> 获取旧收款记录()
        {
            List<收款记录类> l = new List<收款记录类>(1000);
            try
            {
    
                var f文件s = System.IO.Directory.GetFiles(".\\收款记录\\", "*.txt").ToList();
                f文件s.Sort();
                
                var 时间 = 网络时间.Now;
                foreach (var f文件 in f文件s)
                {
                    var 本文件记录 = 新c账单(f文件);
                    l.AddRange(本文件记录);
                    string f文件信息 = System.IO.Path.GetFileNameWithoutExtension(f文件);
                    string 值班人 = null;
                    try
                    {
                        foreach (var P in 微信支付宝收款语音播报.Properties.数据.Default.汇总记录)
                        {
                            if (P.Contains("起始时间：" + f文件信息))
                            {
                                值班人 = 文本.取中间字段(P, "值班人：", "；");
                                break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                      
                    }
                   
                    foreach (var o in 本文件记录)
                    {
                        o.值班人 = 值班人;
                        o.时段 = f文件信息;
                        o.修改时间 = 时间;
                    }
                }

                // The folder is only cleared after every file has been read; any earlier exception
                // skips this, and the records gathered so far are returned.
                功能函数.清空文件夹尽可能(@".\收款记录");
                    
            }
            catch (Exception e)
            {
                 
               
            }
            return l;
        }

        /// <summary>
        /// Returns the imported legacy records as plain objects, empty when there are none.
        /// </summary>
        public static List<object> 缺省创建()
        {
            var l = new List<object>(150);
            var 旧记录 = 获取旧收款记录();
            if (旧记录 != null)
            l.AddRange(旧记录);

            

            return l;
        }

        #region 数据存贮


        /// <summary>
        /// Deletes by primary key and reloads the whole list.
        /// </summary>
        internal void 删除()
        {
            数据库.默认.Delete(this);
            主窗口类.刷新数据列表();
        }
        /// <summary>
        ///  已有记录时更新到数据库，并刷新界面
        /// </summary>
        internal void 保存()
        {
 
            this.修改时间 = 网络时间.Now;

            // Unsaved records are not inserted here; use 更新或保存 for that. The view is refreshed
            // either way.
            if (id != 0 && id != -1)
                数据库.默认.Update(this);

            刷新界面();
        }

        public void 刷新界面()
        {
            try
            {
                // Runs through the main window's 执行 wrapper. If the grid shows payment records and
                // holds a row with this id, only that row and the totals are refreshed; otherwise,
                // including when no row matches and FirstOrDefault returns an empty pair, the
                // whole list is reloaded.
                主窗口类.Def.执行(() =>
                {
                    var dgv = 主窗口类.Def.主数据表格;
                    if (dgv.类信息?.类型 == typeof(收款记录类))
                    {
                        var o =
                           dgv.数据.行索引对象.FirstOrDefault(item => (item.Value as 收款记录类).id == this.id);
                        if (o.Value != null)
                        {
                            dgv.数据.重新设置行(o.Key, this);
                           dgv.刷新汇总();
                            return;
                        }
                    }
                    主窗口类.刷新数据列表();
                });
               
            }
            catch(Exception e)
            {
                公共功能.记录异常(e);
                
            }
        }

        internal static 收款记录类 创建() =>new 收款记录类
            {
                创建时间 = 网络时间.Now
            };

        #endregion

        #region 更新或保存
        /// <summary>
        /// Updates an existing row and, when the update touches no row or none exists, inserts
        /// instead. A failed insert sets id to -1, so the next call skips the update and tries an
        /// insert again. A successful update refreshes only this row; every other path ends by
        /// asking the main window to reload its data.
        /// </summary>
        internal void 更新或保存()
        {
            try
            {
                 
                this.修改时间 = 网络时间.Now;
                int msg = 0;
                if (id != 0 && id != -1)
                  msg = 数据库.默认.Update(this);

                if (msg == 0)
                {

                    try
                    {
                        lock (this)
                        {
                            msg = 数据库.默认.Insert(this);
                        }
                    }
                    catch (Exception ex)
                    {
                        id = -1;
                        公共功能.记录异常(ex);
                    }
                }
                else
                {
                   this.刷新界面();
                    return;
                }
            }
            catch (Exception e)
            {
                公共功能.记录异常(e);
            }
              
            主窗口类.Def.通知重载数据界面();
        }

        #endregion
    }

    /// <summary>
    /// Trigger kinds for an automatic program run and fields for the chosen trigger and program.
    /// </summary>
    internal class 自动执行程序
    {
        enum 触发条件enum
        {
            开机时,
            关机,
            软件启动时,
        }

        int 触发条件;
        private int 程序;
    }

}
