/*
 * Binds a native window masker whose handle comes from WindowMasker_Create and is released by
 * WindowMasker_Destroy. Callers can check availability first, then turn masking on or off for one
 * window at a time.
 */
using System;
using System.Runtime.InteropServices; 

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    internal static class WindowMaskerNativeMethods
    {
        private const string NativeDllName = "GoTREC.dll";

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr WindowMasker_Create();

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void WindowMasker_Destroy(IntPtr windowMaskerHandle);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool WindowMasker_IsWindowMaskingAvailable(IntPtr windowMaskerHandle);

        /// <summary>
        /// The window is a raw window handle. The third argument chooses between masking and
        /// unmasking, and the one-byte result reports the outcome.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool WindowMasker_MaskWindow(IntPtr windowMaskerHandle, IntPtr window, [MarshalAs(UnmanagedType.I1)] bool maskWindow);
    }
}
