/*
 * Plain settings object for one announcement: which details to speak, plus a phrase.
 */
namespace 收钱快报
{
    /// <summary>
    /// 语音设置
    /// </summary>
    public class 语音设置
    {
        public bool 播报身份 { get; set; }
        public bool 播报昵称 { get; set; }
        public bool 播报备注 { get; set; }
        public string 短语 { get; set; }
    }
}
