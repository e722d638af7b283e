// Stand-in of the NIM audio module (a device: recording and playback). There is no microphone or
// speaker here: capture records nothing and playback plays nothing.
using System;

namespace NIMAudio
{
    public enum NIMAudioType { kNIMAudioAAC = 0, kNIMAudioAMR = 1 }

    public static class AudioAPI
    {
        public static bool InitModule(string userDataPath) => true;

        public static bool UninitModule() => true;

        public static bool RegStopCaptureCb(Action<int, string, string, int, int> callback) => true;

        public static bool StartCapture(int audioFormat, int volume, int loudness, string captureDevice) => false;

        public static bool StopCapture() => false;

        public static bool CancelCapture() => false;

        public static bool PlayAudio(string filePath, NIMAudioType audioFormat) => false;
    }
}
