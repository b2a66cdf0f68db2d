/*
 * Shows a 200×200 QR code tied to the current online-service id and lets the user switch on
 * merchant Alipay collection. When the form closes without the checkbox having been handled, it
 * tells the user whether linking worked. On success it also switches to the collection tab, turns
 * Alipay automation off and persists 启用商家收款 as true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using query;

namespace 收钱快报
{
    public partial class 关联支付宝 : 收钱快报窗口类
    {
        bool 已设置过;
        public 关联支付宝()
        {
            InitializeComponent();
        }

        
       
        private void 关联支付宝_Load(object sender, EventArgs e)
        {
            pictureBox1.Image =(Image) BarQrCodeHelper.生成二维码("https://pay-portal.example/alipay/AuthCode.html?url=AssociateAlipay.aspx?wxid="+在线服务.id, null, 200, 200);
        }

        protected override void OnClosed(EventArgs e)
        {
           // 已设置过 is set by the checkbox handler, so closing after any checkbox change skips the
           // link report and the config changes below.
           if (已设置过) return;
            var 文字="已重新关联成功";
            if (商家收款接口信息.def == null ) 文字 = "已关联成功";
            else { 商家收款接口信息.def = null; 
            }
            if (商家收款接口信息.Get() == null) 文字 = "未关联,请重试!";
            else
            {
              
                主窗口类.收钱选项卡();
              
                主窗口类.软件设置.支付宝自动化 = false;
                if (! 配置.def.启用商家收款)
                {
            
                    配置.def.启用商家收款 = true;
                    配置.保存("启用商家收款", true);
                }
            }
            公共功能.提醒(文字);
            base.OnClosed(e);
        }

        private void 启用商家收款_CheckedChanged(object sender, EventArgs e)
        {
            if (配置.def.启用商家收款)
            {
                if (商家收款接口信息.Get() == null)
                    公共功能.提醒("请先使用支付宝扫一扫!");
                else
               
                {
                    已设置过 = true;
                    公共功能.提醒("已启用商家支付宝收款");
                }
            }
            else
                已设置过 = true;
            
        }
    }
}
