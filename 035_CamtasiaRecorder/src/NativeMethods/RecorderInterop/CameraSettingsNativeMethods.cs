/*
 * Binds width and height getters and setters, plus a frame duration setter, for one camera
 * settings handle.
 */
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <summary>
    /// One camera's capture settings (GoTREC's CameraSettings_* C ABI); the frame duration is in
    /// 100-nanosecond units.
    /// </summary>
    internal static class CameraSettingsNativeMethods
    {
        private const string NativeDllName = "GoTREC.dll";

        /// <summary>
        /// Each setter has a matching getter except frame duration, which can only be set through
        /// this class.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void CameraSettings_SetWidth(nint cameraSettings, int width);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CameraSettings_Width(nint cameraSettings);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void CameraSettings_SetHeight(nint cameraSettings, int height);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CameraSettings_Height(nint cameraSettings);

        /// <summary>
        /// Frame duration is a long in 100-nanosecond units: 30 fps is 10,000,000 / 30, about
        /// 333,333, and 60 fps is about 166,667.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void CameraSettings_SetFrameDuration(nint cameraSettings, long frameDuration);
    }
}
