using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using ZXing.QrCode.Internal;

namespace 收钱快报
{
    /// <summary>
    /// 条码、二维码：生成二维码（可在中心放图标，如微信、支付宝的标志）和识别图片里的码，用 ZXing.Net（zxing.dll）
    /// </summary>
    public static class BarQrCodeHelper
    {
        /// <summary>
        /// 生成 宽×高 的二维码图片；图标不为 null 时画在中心，这时用最高（H 级）纠错，遮住的部分仍能扫出
        /// </summary>
        public static Image 生成二维码(string 文本, Image 图标, int 宽, int 高)
        {
            var 生成器 = new BarcodeWriter
            {
                Format = BarcodeFormat.QR_CODE,
                Options = new QrCodeEncodingOptions
                {
                    CharacterSet = "UTF-8",
                    Width = 宽,
                    Height = 高,
                    Margin = 1,
                    ErrorCorrection = 图标 == null ? ErrorCorrectionLevel.M : ErrorCorrectionLevel.H
                }
            };
            // Mono 上 PictureBox 画不出 ZXing 直接给的（24 位）位图，屏幕上一片空白；复制成普通的 32 位位图再用
            Bitmap 图 = new Bitmap(生成器.Write(文本));
            if (图标 != null)
            {
                using (var g = Graphics.FromImage(图))
                {
                    // 图标边长取二维码的五分之一，外加白边，H 级纠错容得下这块遮挡
                    int 边长 = Math.Min(图.Width, 图.Height) / 5;
                    var 区域 = new Rectangle((图.Width - 边长) / 2, (图.Height - 边长) / 2, 边长, 边长);
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.FillRectangle(Brushes.White, Rectangle.Inflate(区域, 2, 2));
                    g.DrawImage(图标, 区域);
                }
            }
            return 图;
        }

        /// <summary>
        /// 识别图片里的条码或二维码，返回其文本；没有识别到返回空串（调用者按空串判断）
        /// </summary>
        public static string DecodeBarQrCode(Bitmap 图片)
        {
            var 识别器 = new BarcodeReader
            {
                AutoRotate = true,
                Options = new DecodingOptions { TryHarder = true, CharacterSet = "UTF-8" }
            };
            return 识别器.Decode(图片)?.Text ?? "";
        }
    }
}
