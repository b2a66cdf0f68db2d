/*
 * A form offering Alipay collection options: the merchant button switches to 关联支付宝, option 1
 * starts the personal web login, and option 4 opens the collection manager.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using 微信支付宝收款语音播报.Properties;
using 收钱快报;

namespace 微信支付宝收款语音播报.支付宝
{
	public partial class 支付宝收款方案 : 收钱快报窗口类
	{
        /// <summary>
        /// Holds the most recently constructed instance.
        /// </summary>
        public static 支付宝收款方案 def;
		public 支付宝收款方案()
		{
            def = this;
            InitializeComponent();
        }

        private void 支付宝收款方案_Load(object sender, EventArgs e)
        {

        }

        private void 商家版_Click(object sender, EventArgs e)
        {
            切换窗口(new 收钱快报.关联支付宝());
        }

        /// <summary>
        /// Stops unless 引导提示 returns true, then reports a starting status and enables the account.
        /// </summary>
        static void 个人版支付宝()
        {
            if (!收钱快报.主窗口类.引导提示("支付宝引导提示", "为了您能更安心的使用建议您\r\n登录支付宝前购买支付宝资金安全保险(资金被盗全额赔付)\r\n手机端支付宝->我的->总资产->免费申请或升级\r\n\r\n", Resources.支付宝资金保障)) return;

            收钱快报.在线服务.设置状态("支付宝状态", "开始启动");
            收钱快报.支付宝账号.启用支付宝();
        }

        private void 按钮1_Click(object sender, EventArgs e)
        {
            // The first-run dialog appears only when 支付宝账号.List is null and automation is off;
            // 个人版支付宝 runs afterwards in both cases.
            if(收钱快报.支付宝账号.List == null && !收钱快报.主窗口类.软件设置.支付宝自动化)
            {
                var 支付宝首次设置 = new 收钱快报.窗口.支付宝首次设置();
                支付宝首次设置.ShowDialog(收钱快报.主窗口类.Def);
            }

            个人版支付宝();
        }

        private void 按钮4_Click(object sender, EventArgs e)
        {
            收钱快报.主窗口类.Def.打开收款管理器();
        }
    }
}
