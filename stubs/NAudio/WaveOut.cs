// 替身：NAudio.WinForms 里的 WaveOut 的两个静态成员（这里没有 NAudio.WinForms 包），交给 NAudio.WinMM 的 winmm 调用。
using System;
using System.Runtime.InteropServices;

namespace NAudio.Wave
{
    public static class WaveOut
    {
        public static int DeviceCount => WaveInterop.waveOutGetNumDevs();
        public static WaveOutCapabilities GetCapabilities(int 设备号)
        {
            var 能力 = new WaveOutCapabilities();
            MmException.Try(WaveInterop.waveOutGetDevCaps((IntPtr)设备号, out 能力, Marshal.SizeOf(能力)), "waveOutGetDevCaps");
            return 能力;
        }
    }
}
