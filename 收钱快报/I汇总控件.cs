namespace 收钱快报
{
    /// <summary>
    /// 显示一组收款汇总（标题、笔数、金额）的控件
    /// </summary>
    public interface I汇总控件
    {
        void set(string 标题, int 笔数, double 金额);
    }
}
