/*
 * Receives Core Audio volume-change callbacks for an endpoint. OnNotify copies the native
 * notification header, then reads the per-channel volume array that follows it in the same memory
 * block. It packs everything into an AudioVolumeNotificationData and hands that to the owning
 * AudioEndpointVolume's FireNotification.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace CoreAudioApi
{
    class AudioEndpointVolumeCallback : CoreAudioApi.Interfaces.IAudioEndpointVolumeCallback
    {
        private AudioEndpointVolume _Parent;

        internal AudioEndpointVolumeCallback(AudioEndpointVolume parent)
        {
            _Parent = parent;
        }

        /// <summary>
        /// PreserveSig makes the returned int the raw HRESULT seen by the native caller, so it is
        /// not turned into an exception; returning 0 reports success.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        public int OnNotify(IntPtr NotifyData)
        {
            CoreAudioApi.Interfaces.AUDIO_VOLUME_NOTIFICATION_DATA notificationData
              = (CoreAudioApi.Interfaces.AUDIO_VOLUME_NOTIFICATION_DATA)
              Marshal.PtrToStructure(NotifyData, typeof(CoreAudioApi.Interfaces.AUDIO_VOLUME_NOTIFICATION_DATA));

            //calculating the position of the ChannelVolume pointer in the struct
            //Simply adding the size of the struct parts was not sufficient on .Net
            IntPtr ChannelVolumePtr = Marshal.OffsetOf(typeof(CoreAudioApi.Interfaces.AUDIO_VOLUME_NOTIFICATION_DATA), "ChannelVolume");
            IntPtr ptrChannelVolume = new IntPtr((long)NotifyData + (long)ChannelVolumePtr);

            // nChannels sets how many floats are read; with 2 channels, for example, the values
            // sit at the ChannelVolume offset and 4 bytes past it.
            float[] ChannelVolume = new float[notificationData.nChannels];
            for (int i = 0; i < notificationData.nChannels; i++)
            {
                ChannelVolume[i] = (float)Marshal.PtrToStructure(new IntPtr((long)ptrChannelVolume + i * sizeof(float)), typeof(float));
            }


            AudioVolumeNotificationData audioVolumeNotificationData
              = new AudioVolumeNotificationData(notificationData.guidEventContext, notificationData.bMuted, notificationData.fMasterVolume, ChannelVolume);

            _Parent.FireNotification(audioVolumeNotificationData);

            return 0;
        }
    }
}
