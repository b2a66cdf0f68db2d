/*
 * Runs the post-login tasks: an update check, scaling the ad rate, uploading settings and
 * optionally enabling the merged scan prompt. It may also start an STA thread with its own message
 * loop for the 百度一下 window.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using 收钱快报;

public class 登录成功
{

    static public void 要做的事()
    {
        try
        {
            软件运行.检查更新软件();


            在线服务.登陆值.广告率 *= 100;
            下载不影响操作的信息();

            if (配置.开启合并收款码扫码通知())//收款码没下发前，合并到附近联系人收款码
            {
                if (主窗口类.开启扫码提示服务(true) == false)
                    收钱快报窗口类.添加唯一空闲执行(new Action(() => 主窗口类.软件设置.合并二维码开启扫码提示 = false));
            }

            try
            {
                // Because the rate was multiplied by 100, a stored 3 becomes 300 and the window
                // opens about once in 300 logins; 0 or 1 opens it every time. A negative rate
                // throws, and the inner catch swallows it.
                if (new Random().Next(在线服务.登陆值.广告率) == 0)  //随机生成的数 
                {
                    Thread td = new Thread(初始化百度一下);
                    td.SetApartmentState(ApartmentState.STA);
                    td.Start();
                }
            }
            catch (Exception)
            {                    
            } 
        }
        catch (Exception e)
        {
            公共功能.记录异常(e);
        }
    }

    static void 下载不影响操作的信息()
    {
        微信支付宝收款语音播报.Properties.Settings.上传设置();
    }

    [STAThread]
    static public void 初始化百度一下(object obj)
    {
        主窗口类.Def.开始执行(主窗口类.Def.button关闭广告.Show);
        Application.Run(功能函数.创建唯一控件<收钱快报.窗口.百度一下>());
    }
}
