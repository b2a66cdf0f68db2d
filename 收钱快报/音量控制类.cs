/*
 * Controls Windows audio with NAudio on the default communications output device. 获取音量峰值 reads the
 * current peak, and 最大化所有软件音量 sets wave-out volume, every session and the master level to full and
 * unmuted. 创建 returns an IInterface. On Windows 6 or later it is 音量独放器, which lowers other
 * sessions in 开始 and restores them in 结束, so each 开始 needs a matching 结束. Earlier systems get XP,
 * whose 开始 and 结束 do nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using NAudio.CoreAudioApi;
namespace 收钱快报
{
	public static class 音量控制类
	{
		private static MMDeviceEnumerator MM;
		private static MMDevice 默认音频设备;
		/// <summary>
		/// A failure here is logged and leaves both fields null.
		/// </summary>
		static 音量控制类()
		{
			try
			{
				MM = new MMDeviceEnumerator();
				默认音频设备 = MM.GetDefaultAudioEndpoint(DataFlow.Render, Role.Communications);
			}
			catch (Exception ex)
			{
				公共功能.记录异常(ex);
			}
		}

		public static float 获取音量峰值()
		{
			// Before Windows 6 the peak is reported as 1, as if at full level.
			var i = 1f;
			if (Environment.OSVersion.Version.Major >= 6)
				i = 默认音频设备.AudioMeterInformation.MasterPeakValue;
			return i;
		}

		public static void 最大化所有软件音量()
		{
			try
			{
				if(微信支付宝收款语音播报.Properties.Settings.Default.合成参数_音量!=60)
					微信支付宝收款语音播报.Properties.Settings.Default.合成参数_音量 = 60;
				// uint.MaxValue sets both the left (low word) and right (high word) channels to
				// 0xFFFF.
				音量api.waveOutSetVolume(IntPtr.Zero, uint.MaxValue);
				if (系统.xp以上)
				{
					// The device is looked up again so a changed default is used and cached.
					var 输出设备 = 默认音频设备 = MM.GetDefaultAudioEndpoint(DataFlow.Render, Role.Communications);
					for (var i = 输出设备.AudioSessionManager.Sessions.Count - 1; i >= 0; i--)
					{
						var Sessions = 输出设备.AudioSessionManager.Sessions[i];
						var SVolume = Sessions.SimpleAudioVolume;
						SVolume.Volume = 1;
						SVolume.Mute = false;
					}
					输出设备.AudioEndpointVolume.MasterVolumeLevelScalar = 1.0f;
					输出设备.AudioEndpointVolume.Mute = false;
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// If building 音量独放器 throws, the no-op XP control is returned.
		/// </summary>
		public static IInterface 创建()
		{
			IInterface 越控制级别;
			if (Environment.OSVersion.Version.Major < 6)
				越控制级别 = new XP();
			else
			{
				try
				{
					越控制级别 = new 音量独放器();
				}
				catch (Exception ex)
				{
					return new XP();
				}
			}
			return 越控制级别;
		}

		public class 音量独放器 : IInterface
		{
			/// <summary>
			/// Each session except those whose id contains "Bandicam" is recorded first and then
			/// scaled, e.g. 0.8 with a ratio of 0.3 becomes 0.24, while the program's own session
			/// is only unmuted. A second 开始 before 结束 records the lowered 0.24 as well, so 结束 ends
			/// on 0.24 rather than 0.8.
			/// </summary>
			public void 开始(float 其它音量比)
			{
				try
				{
					var 输出设备 = 音量控制类.默认音频设备 = MM.GetDefaultAudioEndpoint(DataFlow.Render, Role.Communications);
					for (var i = 输出设备.AudioSessionManager.Sessions.Count - 1; i >= 0; i--)
					{
						var Sessions = 输出设备.AudioSessionManager.Sessions[i];
						if (Sessions.GetSessionIdentifier.Contains("Bandicam"))
						{
							continue;
						}
						var 记录 = new 记录音量();
						记录.SVolume = Sessions.SimpleAudioVolume;
						记录.音量 = 记录.SVolume.Volume;
						Sessions记录.Add(记录);
						if (Sessions.GetProcessID == CurrentProcessId)
						{
							if (记录.SVolume.Mute == true)
								记录.SVolume.Mute = false;
						}
						else
							记录.SVolume.Volume = 记录.音量 * 其它音量比;
					}

				}
				catch (Exception ex)
				{
				}
			}

			public void 结束()
			{
				try
				{
					foreach (var 记录 in Sessions记录)
					{
						try
						{
							记录.SVolume.Volume = 记录.音量;
						}
						catch (Exception ex)
						{
						}
					}
					// Clearing lets the next 开始 record fresh volumes.
					Sessions记录.Clear();
				}
				catch (Exception ex)
				{
				}
			}

			List<记录音量> Sessions记录 { get; set; } = new List<记录音量>(5);
			int CurrentProcessId = Process.GetCurrentProcess().Id;
			private class 记录音量
			{
				public SimpleAudioVolume SVolume;
				public float 音量;
			}
		}

		class XP : IInterface
		{
			uint 系统音量, 软件音量;
			/// <summary>
			/// 65535/100 gives 655, one percent of a channel.
			/// </summary>
			const ushort 单份音量 = ushort.MaxValue / 100;

			public void 开始(float 其它音量比)
			{
			}

			public void 结束()
			{
			}

			/// <summary>
			/// It reads the high 16 bits, the right channel, as a short and divides by 655, e.g.
			/// 0x7FEE7FEE gives 32750/655 = 50.
			/// </summary>
			public uint 获取播报时音量()
			{
				var i = 软件音量;
				unsafe
				{
					return (uint)*(short*)((byte*)&i + 2) / 单份音量;
				}
			}

			/// <summary>
			/// It scales to channel units and copies the low word into the high word, e.g. 50 gives
			/// 32750 = 0x7FEE and then 0x7FEE7FEE.
			/// </summary>
			public void 设置播报时音量(uint vVolume)
			{
				vVolume = 单份音量 * vVolume;
				unsafe
				{
					*(ushort*)((byte*)&vVolume + 2) = (ushort)vVolume;
				}
				软件音量 = vVolume;
			}
		}

		public interface IInterface
		{
			void 开始(float 其它音量比);
			void 结束();
		}
	}

}
