/*
 * Builds the channel list for an endpoint volume control. The constructor asks the native
 * interface for the channel count once and creates one AudioEndpointVolumeChannel per index, all
 * sharing that interface.
 */
using CoreAudioApi.Interfaces;
using System.Runtime.InteropServices;

namespace CoreAudioApi
{
    public class AudioEndpointVolumeChannels
    {
        private IAudioEndpointVolume _AudioEndPointVolume;
        private AudioEndpointVolumeChannel[] _Channels;

        /// <summary>
        /// Queried from the native interface on every read, so it can differ from the length of the
        /// array built in the constructor.
        /// </summary>
        public int Count
        {
            get
            {
                int count;
                Marshal.ThrowExceptionForHR(_AudioEndPointVolume.GetChannelCount(out count));
                return count;
            }
        }

        public AudioEndpointVolumeChannel this[int index]
        {
            get
            {
                // Indexes the array fixed at construction; an index outside its bounds throws
                // IndexOutOfRangeException.
                return _Channels[index];
            }
        }

        /// <summary>
        /// INTERNAL !!! Represents a collection of channels of a AudioEndpointVolume
        /// </summary>
        /// <param name="parent">AudioEndpointVolume that holds the channels' interface</param>
        internal AudioEndpointVolumeChannels(IAudioEndpointVolume parent)
        {
            _AudioEndPointVolume = parent;
            int channels = Count;
            _Channels = new AudioEndpointVolumeChannel[channels];
            for (int i = 0; i < channels; i++)
            {
                _Channels[i] = new AudioEndpointVolumeChannel(_AudioEndPointVolume, i);
            }
        }
    }
}
