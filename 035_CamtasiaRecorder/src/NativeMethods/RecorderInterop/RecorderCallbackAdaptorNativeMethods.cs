/*
 * Binds the native callback adaptor's lifecycle: create it, set its five callbacks, clear them and
 * destroy it.
 */
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <summary>
    /// The adaptor that turns the recorder's state and error notifications into callbacks
    /// (GoTREC's RecorderCallbackAdaptor_* C ABI).
    /// </summary>
    internal static class RecorderCallbackAdaptorNativeMethods
    {
        private const string NativeDllName = "GoTREC.dll";

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern nint RecorderCallbackAdaptor_Create();

        /// <summary>
        /// All five delegates are set in one call; each must stay referenced by managed code until
        /// ClearCallback, since native code holds only function pointers to them.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderCallbackAdaptor_SetCallback(nint adaptor,
            RecorderStateChangeCallback recorderStateChangeCallback, WebcamStateChangeCallback webcamStateChangeCallback,
            RecorderErrorCallback recorderErrorCallback, WebcamErrorCallback webcamErrorCallback, TrecErrorCallback trecErrorCallback);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderCallbackAdaptor_ClearCallback(nint adaptor);

        /// <summary>
        /// Destroy takes the same handle that Create returned.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderCallbackAdaptor_Destroy(nint adaptor);
    }
}
