using System.Runtime.Serialization;

namespace 收钱快报
{
    /// <summary>
    /// 服务器上的最新版本（在线服务.取最新版本信息）；与 stubs/供应商服务器 共用
    /// </summary>
    [DataContract(Namespace = "http://收钱快报/数据")]
    public class 最新版本信息类
    {
        /// <summary>
        /// 在线服务.转换版本号 得到的整数
        /// </summary>
        [DataMember] public int 版本号 { get; set; }
        /// <summary>
        /// 新版本的说明，提示给用户看
        /// </summary>
        [DataMember] public string 信息 { get; set; }
        /// <summary>
        /// 安装包的下载网址
        /// </summary>
        [DataMember] public string 安装包路径 { get; set; }
        /// <summary>
        /// 含“强制”时强制升级，含“测试”时是测试版，含“一次”时只提示一次
        /// </summary>
        [DataMember] public string 类型 { get; set; }
    }
}
