/*
 * Plain user record holding a referrer, name bytes and an int expiry.
 */
namespace 服务端
{
    class 用户
    {
        public int 推荐人;
        public byte[] 名称;
        public int 到期时间;
    }
}
