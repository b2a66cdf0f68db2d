/*
 * Reads per-channel peak meter values from an IAudioMeterInformation; each indexer access fetches
 * the peaks of all channels and returns just one of them.
 */
using CoreAudioApi.Interfaces;
using System.Runtime.InteropServices;

namespace CoreAudioApi
{
    public class AudioMeterInformationChannels
    {
        private IAudioMeterInformation _AudioMeterInformation;

        public int Count
        {
            get
            {
                int count;
                Marshal.ThrowExceptionForHR(_AudioMeterInformation.GetMeteringChannelCount(out count));

                return count;
            }
        }

        public float this[int index]
        {
            get
            {
                float[] peakValues = new float[Count];

                // Pinning stops the garbage collector from moving the array while native code
                // writes the peaks through its address.
                GCHandle peakValuesHandle = GCHandle.Alloc(peakValues, GCHandleType.Pinned);

                Marshal.ThrowExceptionForHR(_AudioMeterInformation.GetChannelsPeakValues(peakValues.Length, peakValuesHandle.AddrOfPinnedObject()));

                peakValuesHandle.Free();

                // An index at or beyond the current count throws IndexOutOfRangeException.
                return peakValues[index];
            }
        }

        internal AudioMeterInformationChannels(IAudioMeterInformation parent)
        {
            _AudioMeterInformation = parent;
        }
    }
}
