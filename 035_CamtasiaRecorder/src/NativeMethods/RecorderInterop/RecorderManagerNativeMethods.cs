/*
 * Binds the recorder manager functions of the native recording library. RecorderManager_Create
 * builds a manager from a settings handle, a window handle and a UTF-8 string. Every other
 * function here takes the returned handle as its first argument, up to RecorderManager_Destroy. In
 * between, the caller registers listeners, fetches sub-object handles, drives start, pause,
 * resume, stop and abort, and reads duration, error and engine state.
 */
using System;
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    internal static class RecorderManagerNativeMethods
    {
        /// <summary>
        /// Every import in this class binds to this library name, so a missing library or entry
        /// point surfaces as an exception on the first call rather than at load.
        /// </summary>
        private const string NativeDllName = "GoTREC.dll";

        /// <summary>
        /// The settings argument is a handle from RecorderSettings_Create. The string is sent as a
        /// null-terminated UTF-8 buffer because its MarshalAs attribute overrides the Unicode char
        /// set.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, CharSet = CharSet.Unicode, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr RecorderManager_Create(IntPtr recorderSettingshandle,
                                                             IntPtr clientHwnd,
                                                             [MarshalAs(UnmanagedType.LPUTF8Str)]string regBasePath);

        /// <summary>
        /// Listeners cross as raw pointers. If one wraps a delegate from CallbackDelegates, that
        /// delegate must stay referenced for as long as native code can call it, or the garbage
        /// collector may reclaim it.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderManager_AddRecorderStateChangeListener(IntPtr recorderManagerhandle, IntPtr listenerhandle);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderManager_AddWebcamStateChangeListener(IntPtr recorderManagerhandle, IntPtr listenerhandle);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderManager_RegisterErrorMessageListener(IntPtr recorderManagerhandle, IntPtr listenerhandle);

        /// <summary>
        /// Pass the same pointer that was given to RecorderManager_RegisterErrorMessageListener so
        /// that the native side can match the registration.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderManager_UnregisterErrorMessageListener(IntPtr recorderManagerhandle, IntPtr listenerhandle);

        /// <summary>
        /// Returns a handle owned by the manager; no matching destroy call for it is declared here.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr RecorderManager_GetAudioPeakListenerAdaptor(IntPtr recorderManagerhandle);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr RecorderManager_GetAudioDeviceManager(IntPtr recorderManagerhandle);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr RecorderManager_GetCameraDeviceManager(IntPtr recorderManagerhandle);

        /// <summary>
        /// RecorderManager_StopCameraPreview and RecorderManager_SetCameraPreviewMirror take the
        /// same window handle that was passed here.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderManager_ShowCameraPreview(IntPtr recorderManagerhandle, IntPtr hwnd, [MarshalAs(UnmanagedType.I1)]bool mirror);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderManager_StopCameraPreview(IntPtr recorderManagerhandle, IntPtr hwnd);

        /// <summary>
        /// I1 marshals each bool as a single byte, which matches a C++ bool rather than the
        /// four-byte Win32 BOOL default.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool RecorderManager_Start(IntPtr recorderManagerhandle, [MarshalAs(UnmanagedType.I1)]bool previewMode);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool RecorderManager_Stop(IntPtr recorderManagerhandle);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool RecorderManager_Abort(IntPtr recorderManagerhandle);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool RecorderManager_Pause(IntPtr recorderManagerhandle);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool RecorderManager_Resume(IntPtr recorderManagerhandle);

        /// <summary>
        /// As a uint this holds at most 4,294,967,295, which is about 49.7 days in milliseconds.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint RecorderManager_DurationMS(IntPtr recorderManagerhandle);

        /// <summary>
        /// The native int is taken as GoTRECErrorCode, and an integer with no named member still
        /// converts without error.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern GoTRECErrorCode RecorderManager_GetLastErrorCode(IntPtr recorderManagerhandle);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderManager_SetCameraPreviewMirror(IntPtr recorderManagerhandle, IntPtr hwnd, [MarshalAs(UnmanagedType.I1)]bool mirror);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool RecorderManager_StopWebcamEngine(IntPtr recorderManagerhandle);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool RecorderManager_IsYellowBorderToggleable(IntPtr recorderManagerhandle);

        /// <summary>
        /// The title is sent as UTF-8, while the timestamp crosses unchanged as a double.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, CharSet = CharSet.Unicode, ThrowOnUnmappableChar = true)]
        internal static extern void RecorderManager_WriteSlideTitle(IntPtr recorderManagerhandle, [MarshalAs(UnmanagedType.LPUTF8Str)]string title, double timestamp);

        /// <summary>
        /// Native values 0 to 4 map to None_Engine through WIN10_Engine. Any other integer becomes
        /// an unnamed enum value instead of throwing.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern ScreenCaptureEngineType RecorderManager_ScreenCaptureEngineType(IntPtr recorderManagerhandle);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RecorderManager_Destroy(IntPtr recorderManagerhandle);
    }

}
