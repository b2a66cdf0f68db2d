using 收钱快报;

namespace query
{
    /// <summary>
    /// 商家支付宝收款接口：用户用支付宝扫码把商家支付宝关联到本账号以后，服务器上记着它的商户编号。
    /// 本地表里存着最大的订单号（服务器下发的流水号加一），重连后服务器再下发旧流水号时可以认出来
    /// </summary>
    public class 商家收款接口信息 : 数据库.SQLiteHelper.存储类型
    {
        /// <summary>
        /// 已关联时是关联的信息；设为 null 后 Get() 重新向服务器查询
        /// </summary>
        public static 商家收款接口信息 def;

        public string 商户编号 { get; set; }

        long _Max订单号;
        bool 已加载;

        /// <summary>
        /// 处理过的最大订单号；改了就存进数据库
        /// </summary>
        public long Max订单号
        {
            get => _Max订单号;
            set
            {
                _Max订单号 = value;
                if (已加载)
                    数据库.默认.添加到保存组(this, false);
            }
        }

        /// <summary>
        /// 向服务器查询本账号关联的商家支付宝，没有关联时返回 null；连不上服务器时抛出异常
        /// </summary>
        public static 商家收款接口信息 Get()
        {
            var 信息 = def;
            if (信息 != null)
                return 信息;
            var 商户编号 = ServiceInvoke.调用(c => c.取商家收款接口信息(在线服务.id));
            if (string.IsNullOrEmpty(商户编号))
                return null;
            数据库.默认.CreateTables<商家收款接口信息>();
            信息 = 数据库.默认.查找<商家收款接口信息>("商户编号", 商户编号);
            if (信息 == null)
            {
                信息 = new 商家收款接口信息 { 商户编号 = 商户编号 };
                数据库.默认.Insert(信息);
            }
            信息.已加载 = true;
            return def = 信息;
        }
    }
}
