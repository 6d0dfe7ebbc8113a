/*
 * Binds the native recorder settings object that RecorderManager_Create consumes. A handle from
 * RecorderSettings_Create is filled through the setters, read back through the matching getters
 * and freed with RecorderSettings_Destroy. It also hands out handles to nested screen,
 * system-audio, device-audio and camera settings. Those are used with the other native method
 * classes here.
 */
using System;
using System.Runtime.InteropServices; 

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    internal static class RecorderSettingsNativeMethods
    {
        private const string NativeDllName = "GoTREC.dll";

        /// <summary>
        /// The returned handle is the one every other function in this class takes, and the one
        /// RecorderSettings_Destroy releases.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr RecorderSettings_Create();

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderSettings_Destroy(IntPtr recorderSettingsHandle);

        /// <summary>
        /// Each bool setter and getter here crosses a single byte through I1, so a value written
        /// with a setter reads back unchanged through its getter.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderSettings_SetStartPaused(IntPtr recorderSettingsHandle, [MarshalAs(UnmanagedType.I1)]bool startPaused);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderSettings_SetCaptureCamera(IntPtr recorderSettingsHandle, [MarshalAs(UnmanagedType.I1)]bool captureCamera);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool RecorderSettings_CaptureCamera(IntPtr recorderSettingsHandle);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderSettings_SetCaptureScreen(IntPtr recorderSettingsHandle, [MarshalAs(UnmanagedType.I1)]bool captureScreen);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool RecorderSettings_CaptureScreen(IntPtr recorderSettingsHandle);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderSettings_SetUseAudio(IntPtr recorderSettingsHandle, [MarshalAs(UnmanagedType.I1)]bool useAudio);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool RecorderSettings_UseAudio(IntPtr recorderSettingsHandle);

        /// <summary>
        /// Read this count first and size the array passed to
        /// RecorderSettings_GetDeviceAudioSettings from it. For example, a count of 2 means
        /// allocating new IntPtr[2] and passing 2.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int RecorderSettings_GetDeviceAudioSettingsCount(IntPtr recorderSettingsHandle);

        /// <summary>
        /// [Out] copies the handles the native side wrote back into the managed array after the
        /// call. The array has to be allocated by the caller and hold at least count elements.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderSettings_GetDeviceAudioSettings(IntPtr recorderSettingsHandle,
                                                                             [Out]IntPtr[] deviceAudioSettingsHandles, int count);

        /// <summary>
        /// Together with RecorderSettings_ClearSystemAudioSettings, this sets or removes the
        /// system-audio part that RecorderSettings_IsSystemAudioCapture reports on.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderSettings_SetSystemAudioSettingsToDefault(IntPtr recorderSettingsHandle);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderSettings_ClearSystemAudioSettings(IntPtr recorderSettingsHandle);

        /// <summary>
        /// The returned handle is what SystemAudioSettingsNativeMethods expects as its first
        /// argument.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr RecorderSettings_SystemAudioSettings(IntPtr recorderSettingsHandle);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool RecorderSettings_IsSystemAudioCapture(IntPtr recorderSettingsHandle);

        /// <summary>
        /// Both string setters send UTF-8 because the MarshalAs attribute on the parameter
        /// overrides the Unicode char set.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, CharSet = CharSet.Unicode, ThrowOnUnmappableChar = true)]
        internal static extern void RecorderSettings_SetOutputPath(IntPtr recorderSettingsHandle, [MarshalAs(UnmanagedType.LPUTF8Str)]string outputPath);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, CharSet = CharSet.Unicode, ThrowOnUnmappableChar = true)]
        internal static extern void RecorderSettings_SetTrecFileName(IntPtr recorderSettingsHandle, [MarshalAs(UnmanagedType.LPUTF8Str)]string trecFileName);

        /// <summary>
        /// The returned handle is the first argument to every function in
        /// ScreenSettingsNativeMethods.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr RecorderSettings_ScreenSettings(IntPtr recorderSettingsHandle);

        /// <summary>
        /// Camera handles follow the same two-step pattern as device audio: read the count,
        /// allocate an array that size, then fill it.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int RecorderSettings_GetCameraSettingsCount(IntPtr recorderSettingsHandle);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderSettings_GetCameraSettings(IntPtr recorderSettingsHandle,
                                                                        [Out]IntPtr[] cameraSettingsHandles,
                                                                        int count);

    }
}
