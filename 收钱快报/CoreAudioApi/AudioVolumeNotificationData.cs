using System;
using System.Linq;

namespace CoreAudioApi
{
    public class AudioVolumeNotificationData
    {

        private Guid _EventContext;
        private bool _Muted;
        private float _MasterVolume;
        private int _Channels;
        private float[] _ChannelVolume;

        /// <summary>
        /// Creates a volume notification information data object
        /// </summary>
        /// <param name="eventContext">GUID of calling event</param>
        /// <param name="muted">true when audio is muted</param>
        /// <param name="masterVolume">current master volume of the endpoint devcie</param>
        /// <param name="channelVolume">array of current channel volumes of the endpoint device</param>
        public AudioVolumeNotificationData(Guid eventContext, bool muted, float masterVolume, float[] channelVolume)
        {
            _EventContext = eventContext;
            _Muted = muted;
            _MasterVolume = masterVolume;
            _Channels = channelVolume.Length;
            _ChannelVolume = channelVolume;
        }

        /// <summary>
        /// Event context GUID
        /// </summary>
        public Guid EventContext
        {
            get { return _EventContext; }
        }

        /// <summary>
        /// Mute state, true when sound is muted
        /// </summary>
        public bool Muted
        {
            get { return _Muted; }
        }

        /// <summary>
        /// Master volume of the endpoint device
        /// </summary>
        public float MasterVolume
        {
            get { return _MasterVolume; }
        }

        /// <summary>
        /// Number of channels on endpoint device
        /// </summary>
        public int Channels
        {
            get { return _Channels; }
        }

        /// <summary>
        /// Array holding a floating point value for each channel that represent the current volume level of that channel.
        /// The volume levels are normalized, with range from 0.0 to 1.0
        /// </summary>
        public float[] ChannelVolume
        {
            get { return _ChannelVolume; }
        }


    }
}
