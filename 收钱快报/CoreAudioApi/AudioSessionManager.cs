/*
 * Wraps an IAudioSessionManager2 and enumerates its audio sessions once, at construction, into a
 * SessionCollection that Sessions then returns unchanged.
 */
using CoreAudioApi.Interfaces;
using System.Runtime.InteropServices;

namespace CoreAudioApi
{
    public class AudioSessionManager
    {
        private IAudioSessionManager2 _AudioSessionManager;
        private SessionCollection _Sessions;


        internal AudioSessionManager(IAudioSessionManager2 realAudioSessionManager)
        {
            _AudioSessionManager = realAudioSessionManager;

            IAudioSessionEnumerator sessionEnumerator;
            // A failing HRESULT throws here, so no AudioSessionManager is created without its
            // session collection.
            Marshal.ThrowExceptionForHR(_AudioSessionManager.GetSessionEnumerator(out sessionEnumerator));

            _Sessions = (new SessionCollection(sessionEnumerator));
        }

        public SessionCollection Sessions
        {
            get
            {
                return _Sessions;
            }
        }
    }
}
