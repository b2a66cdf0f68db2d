/*
 * Exposes one channel of an endpoint's volume control. Each property read or write goes straight
 * to the shared IAudioEndpointVolume with the stored channel index, and
 * Marshal.ThrowExceptionForHR turns any failing HRESULT into an exception.
 */
using System;
using CoreAudioApi.Interfaces;
using System.Runtime.InteropServices;

namespace CoreAudioApi
{
    public class AudioEndpointVolumeChannel
    {
        private uint _Channel;
        private IAudioEndpointVolume _AudioEndpointVolume;

        /// <summary>
        /// INTERNAL !!! Represents a single channel on a AudioEndpointVolume
        /// </summary>
        /// <param name="parent">AudioEndPointVolume that holds the channel's interface</param>
        /// <param name="channel">Number of the channel to represent</param>
        internal AudioEndpointVolumeChannel(IAudioEndpointVolume parent, int channel)
        {
            _Channel = (uint)channel;
            _AudioEndpointVolume = parent;
        }

        /// <summary>
        /// Level in decibels as defined by IAudioEndpointVolume; nothing is cached, so every get is
        /// a fresh native call.
        /// </summary>
        public float VolumeLevel
        {
            get
            {
                float level;
                Marshal.ThrowExceptionForHR(_AudioEndpointVolume.GetChannelVolumeLevel(_Channel, out level));
                return level;
            }
            set
            {
                // Guid.Empty is passed as the event context, so volume notifications caused by
                // this change carry an empty context GUID.
                Marshal.ThrowExceptionForHR(_AudioEndpointVolume.SetChannelVolumeLevel(_Channel, value, Guid.Empty));
            }
        }

        /// <summary>
        /// Normalized 0.0 to 1.0 level, the scalar counterpart of VolumeLevel.
        /// </summary>
        public float VolumeLevelScalar
        {
            get
            {
                float level;
                Marshal.ThrowExceptionForHR(_AudioEndpointVolume.GetChannelVolumeLevelScalar(_Channel, out level));
                return level;
            }
            set
            {
                Marshal.ThrowExceptionForHR(_AudioEndpointVolume.SetChannelVolumeLevelScalar(_Channel, value, Guid.Empty));
            }
        }

    }
}
