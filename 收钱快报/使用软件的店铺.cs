/*
 * Keeps a shop's customer manager, created on construction, and a balance starting at zero.
 */
namespace 收钱快报
{
    public class 使用软件的店铺
    {
        public 顾客管理 店铺顾客;
        public 顾客管理 软件客户;
		public float 余额 { get; set; } = 0;

        public 使用软件的店铺()
        {
            店铺顾客 = new 顾客管理();
        }
    }
}
