/*
 * Binds setters on the screen settings object reached through RecorderSettings_ScreenSettings.
 * They set capture region, target window, frame rate, callback mode, codec and border, and the
 * region can be read back.
 */
using System;
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    internal static class ScreenSettingsNativeMethods
    {
        private const string NativeDllName = "GoTREC.dll";

        /// <summary>
        /// The rectangle is passed by value here, whereas ScreenSettings_Region fills one through
        /// an out parameter.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ScreenSettings_SetCaptureTargetRegion(IntPtr screenSettingsHandle, NativeRect region);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ScreenSettings_SetCaptureTargetWindowInformation(IntPtr screenSettingsHandle, IntPtr windowInformationHandle);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ScreenSettings_Region(IntPtr screenSettingsHandle, out NativeRect region);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ScreenSettings_SetDesiredFps(IntPtr screenSettingsHandle, int val);

        /// <summary>
        /// The enum crosses as its integer: TSC2 is 0, H264CompressedViaMF is 1 and
        /// UncompressedForPreview is 2.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ScreenSettings_SetScreenRecordingCallbackMode(IntPtr screenSettingsHandle, ScreenRecordingCallbackMode screenRecordingCallbackMode);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ScreenSettings_SetCodec(IntPtr screenSettingsHandle, int val);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ScreenSettings_SetEnableYellowBorder(IntPtr screenSettingsHandle, [MarshalAs(UnmanagedType.I1)]bool enableYellowBorder);

    }
}
