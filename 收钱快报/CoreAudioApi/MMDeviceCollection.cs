/*
 * Presents a native IMMDeviceCollection as a count plus an indexer that wraps each item in an
 * MMDevice.
 */
using System.Runtime.InteropServices;
using CoreAudioApi.Interfaces;

namespace CoreAudioApi
{
    public class MMDeviceCollection
    {
        private IMMDeviceCollection _MMDeviceCollection;

        public int Count
        {
            get
            {
                uint _Count;
                // Read from the native collection on every access and converted from uint.
                Marshal.ThrowExceptionForHR(_MMDeviceCollection.GetCount(out _Count));
                return (int)_Count;
            }
        }

        public MMDevice this[int index]
        {
            get
            {
                IMMDevice _Device;
                _MMDeviceCollection.Item((uint)index, out _Device);
                // Each indexer access builds a new MMDevice wrapper.
                return new MMDevice(_Device);
            }
        }

        internal MMDeviceCollection(IMMDeviceCollection parent)
        {
            _MMDeviceCollection = parent;
        }
    }
}
