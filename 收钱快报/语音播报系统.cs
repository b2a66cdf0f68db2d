/*
 * Extends the playback queue with the effects around each run of announcements. At start it can
 * pause other players, lower their volume and update the main window. At pause it undoes these and
 * releases the device. The first instance created becomes def.
 */
using System;
using static 收钱快报.功能函数;
using 微信支付宝收款语音播报.Properties;
using 收钱快报.窗口;
using NAudio.Wave;

namespace 收钱快报
{
    /// <summary>
    /// 语音播报服务类
    /// </summary>
    public class 语音播报系统 : 自带播放类
    {
        public static 语音播报系统 def;

        public override void 开始处理()
        {
            if (!主窗口类.正常运行) return;
            try
            {
                if (Settings.Default.暂停播放快捷键) 语音.暂停播放其它软件();
                // 其它软件音量 is a percentage, so a setting of 30 passes 0.3.
                if (Settings.Default.播报时调整音量) 公共语音类.音量控制器.开始(Settings.Default.其它软件音量 / 100f);
                收钱快报窗口类.添加唯一空闲执行(() => 主窗口类.Def.开始语音());
            }
            catch (Exception) { };
            base.开始处理();
        }
        public override void 暂停处理()
        {
            try
            {
                if (Settings.Default.暂停播放快捷键) 语音.继续播放其它软件();
                if (Settings.Default.播报时调整音量) 公共语音类.音量控制器.结束();
                收钱快报窗口类.添加唯一空闲执行(() => 主窗口类.Def.结束语音());
                base.暂停处理();
            }
            catch (Exception) { };
        }


        public 语音播报系统()
        {
            try
            {
                if (null == def) def = this;
            }
            catch (Exception) { }
        }
    }
}
