using Microsoft.Win32;

namespace windows
{
    public static class api
    {
        /// <summary>
        /// 让 IE/WebBrowser 直接显示 JSON 而不是下载：application/json 按文本网页打开
        /// </summary>
        public static void 设置json自己显示IEWeb()
        {
            using (var k = Registry.ClassesRoot.CreateSubKey(@"MIME\Database\Content Type\application/json"))
            {
                k.SetValue("CLSID", "{25336920-03F9-11cf-8FD0-00AA00686F13}");
                k.SetValue("Encoding", 0x08000000, RegistryValueKind.DWord);
            }
        }
    }
}
