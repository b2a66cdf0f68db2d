/*
 * Declares a configuration class whose nested private classes hold int fields; its 保存 returns
 * false for any input.
 */
namespace 数据库
{
    class 配置
    {
        bool 保存(运行环境 条件, int 值编号)
        {
            return false;
        }
        private class 运行环境
        {
            private class 字段
            {
                int 名称;
                int 值;
            }
        }
        private class 对象编号
        {
            int 编号;
            int 类型;
            int 值;
        }
    }
}
