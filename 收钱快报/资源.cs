/*
 * Holds the program's shared images and LED-style font from embedded resources. The bitmaps are
 * built once, when the class is first used. The font family is built on the first read of
 * LEDfontFamily by ResoruceToFontFamily, which under Mono also tells pango that the font
 * configuration changed so the memory font can be drawn.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using 微信支付宝收款语音播报.Properties;

namespace 收钱快报
{
    public class 资源
    {
        private static FontFamily lEDfontFamily;
        /// <summary>
        /// The first read builds the family and caches it; later reads return the cached one.
        /// </summary>
        public static FontFamily LEDfontFamily => lEDfontFamily ?? (lEDfontFamily = ResoruceToFontFamily(Resources.Ni7seg));

        /// <summary>
        /// Each field holds a new Bitmap built from the resource image when the type initialises.
        /// </summary>
        public static Bitmap 微信收款助手 = new Bitmap(Resources.微信收款助手);
        public static Bitmap 微信支付 = new Bitmap(Resources.微信支付);
        public static Bitmap 微信 = new Bitmap(Resources.微信);
        public static Bitmap QQ钱包 = new Bitmap(Resources.QQ钱包);
        public static Bitmap 支付宝 = new Bitmap(Resources.支付宝);
        public static Bitmap 收益增长 = new Bitmap(Resources.收益增长);
        public static Bitmap 红包 = new Bitmap(Resources.红包);
        public static Bitmap 查找 = new Bitmap(Resources.查找);
        public static Bitmap 保存 = new Bitmap(Resources.保存);
        public static Bitmap 转账 = new Bitmap(Resources.转账);
        public static Bitmap 会员 = new Bitmap(Resources.会员1);
        public static Bitmap 花呗 = new Bitmap(Resources.花呗);


         
        /// <summary>
        /// 字体集合放在静态字段里，和它的字体族一样一直活着（只放在局部变量里会被回收，字体族随之失效）
        /// </summary>
        static PrivateFontCollection pfc;
        /// <summary>
        /// Called only when the Mono runtime type exists, so on other runtimes the native library
        /// is never loaded.
        /// </summary>
        [DllImport("libpangoft2-1.0.so.0")]
        static extern void pango_fc_font_map_config_changed(IntPtr 字体映射);
        /// <summary>
        /// The byte array is pinned only while AddMemoryFont copies it.
        /// </summary>
        unsafe public static FontFamily ResoruceToFontFamily(byte[] bytes)
        {
            // Each call replaces the stored collection with a new one.
            pfc = new PrivateFontCollection();
            fixed (byte* pFont = bytes)
            {
                //第一个参数是byte * 所以需要强制转换
                //第二个参数指定字体文件长度
                pfc.AddMemoryFont((IntPtr)pFont, bytes.Length);
            }
            // Mono 的 libgdiplus 在建字体集合时就把它的 pango 字体映射定下来，之后加进来的字体 pango 看不见，字都画成方框；
            // 加完字体后告诉这个映射字体配置变了（libgdiplus 的字体集合依次是 fontset、config、pango_font_map）
            if (Type.GetType("Mono.Runtime") != null)
                pango_fc_font_map_config_changed(Marshal.ReadIntPtr((IntPtr)typeof(FontCollection).GetField("_nativeFontCollection",
                    BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pfc), 2 * IntPtr.Size));
            // Returns the first family in the collection, which is the one added from the byte
            // array.
            return pfc.Families[0];
        }
    }
}
