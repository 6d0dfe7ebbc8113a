/*
 * Declares the managed callback signatures that native code calls with an int for recorder and
 * webcam state changes and error codes, and with a volume plus a system-audio flag for audio
 * levels; every delegate uses stdcall.
 */
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    internal delegate void RecorderStateChangeCallback(int oldState);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    internal delegate void TrecErrorCallback(int errorCode);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    internal delegate void VolumeUpdateCallback(int volume, [MarshalAs(UnmanagedType.I1)] bool isSystemAudio);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    internal delegate void WebcamStateChangeCallback(int oldState);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    internal delegate void WebcamErrorCallback(int errorCode);
}
