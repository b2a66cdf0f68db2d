using CoreAudioApi.Interfaces;
using System.Runtime.InteropServices;

namespace CoreAudioApi
{
    public class AudioEndpointVolumeStepInformation
    {
        private uint _Step;
        private uint _StepCount;

        /// <summary>
        /// INTERNAL !!! Holds step information of the device the parent AudioEndpointVolume controls
        /// </summary>
        /// <param name="parent">AudioEndpointVolume reference</param>
        internal AudioEndpointVolumeStepInformation(IAudioEndpointVolume parent)
        {
            Marshal.ThrowExceptionForHR(parent.GetVolumeStepInfo(out _Step, out _StepCount));
        }

        public uint Step
        {
            get
            {
                return _Step;
            }
        }

        public uint StepCount
        {
            get
            {
                return _StepCount;
            }
        }
    }
}
