using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    internal delegate void RecorderErrorCallback(int errorCode);

    /// <summary>
    /// Raised when the primary microphone's level changes; it carries no value.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    internal delegate void AudioVolumeLevelChangedCallback();
}
