using System;
using System.Collections.Generic;
using System.Linq;

namespace 收钱快报.会员营销
{
    /// <summary>
    /// 会员储值的充值活动：充值满 充值金额 元送 充值金额 × 赠送金额比例 元。
    /// 存在 充值活动配置 表里；清单按充值金额从小到大排（账户类.活动充值 取最后一个够得着的档）
    /// </summary>
    public class 充值活动配置 : 数据库.SQLiteHelper.存储类型
    {
        public float 充值金额 { get; set; }
        /// <summary>
        /// 赠送金额占充值金额的比例，如 0.1 为送一成
        /// </summary>
        public float 赠送金额比例 { get; set; }

        static List<充值活动配置> t清单;
        /// <summary>
        /// 所有档位（第一次用时从数据库读出）
        /// </summary>
        public static List<充值活动配置> 清单
        {
            get
            {
                if (t清单 == null)
                    t清单 = 数据库.默认.恢复ListAll<充值活动配置>().OrderBy(a => a.充值金额).ToList();
                return t清单;
            }
        }
    }
}
