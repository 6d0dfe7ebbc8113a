using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <summary>
    /// The last error of each engine, as the native recorder returns it; zero means no error.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct GoTRECErrorCode
    {
        public int RecorderSDKError;
        public int TrecSDKError;
        public int WebcamSDKError;
    }
}
