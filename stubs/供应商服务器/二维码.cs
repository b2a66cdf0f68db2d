// 厂商云服务器的替身：付款二维码图片（ZXing.Net）。
using System.Drawing.Imaging;
using System.IO;
using ZXing;
using ZXing.QrCode;

namespace 供应商服务器
{
    static class 二维码
    {
        /// <summary>
        /// 把文本画成边长 边长 像素的二维码，返回 PNG 字节
        /// </summary>
        public static byte[] 生成PNG(string 文本, int 边长)
        {
            var 画 = new BarcodeWriter
            {
                Format = BarcodeFormat.QR_CODE,
                Options = new QrCodeEncodingOptions { Width = 边长, Height = 边长, Margin = 1, CharacterSet = "UTF-8" },
            };
            using (var 图 = 画.Write(文本))
            using (var ms = new MemoryStream())
            {
                图.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }
    }
}
