/*
 * Binds the native camera device manager and adds two count-then-fill helpers that return exactly
 * sized arrays: one of devices and one of a single camera's video formats. Each import takes the
 * manager handle first, and strings cross as UTF-8 through their own MarshalAs.
 */
using System;
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <summary>
    /// The recorder SDK's camera device manager (GoTREC's CameraDeviceManager_* C ABI); the handle
    /// comes from RecorderManager_GetCameraDeviceManager.
    /// </summary>
    internal static class CameraDeviceManagerNativeMethods
    {
        private const string NativeDllName = "GoTREC.dll";

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CameraDeviceManager_GetCurrentCameraIndex(nint cameraDeviceManager);

        /// <summary>
        /// Failure comes back as a WebcamError value, not as an exception.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, CharSet = CharSet.Unicode, ThrowOnUnmappableChar = true)]
        internal static extern WebcamError CameraDeviceManager_ChangeCameraDeviceTo(nint cameraDeviceManager, [MarshalAs(UnmanagedType.LPUTF8Str)] string cameraName);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CameraDeviceManager_GetCameraDeviceCount(nint cameraDeviceManager);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CameraDeviceManager_GetCameraDevices(nint cameraDeviceManager, [Out] VideoDevice[] devices, int count);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, CharSet = CharSet.Unicode, ThrowOnUnmappableChar = true)]
        internal static extern int CameraDeviceManager_GetCameraVideoFormatCount(nint cameraDeviceManager, [MarshalAs(UnmanagedType.LPUTF8Str)] string cameraId);

        /// <summary>
        /// Must get the same cameraId as the count call, or the count will not describe this fill.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, CharSet = CharSet.Unicode, ThrowOnUnmappableChar = true)]
        internal static extern int CameraDeviceManager_GetCameraVideoFormats(nint cameraDeviceManager, [MarshalAs(UnmanagedType.LPUTF8Str)] string cameraId, [Out] CameraVideoFormat[] formats, int count);

        /// <summary>
        /// Count, then fill; only the filled entries are returned.
        /// </summary>
        internal static VideoDevice[] GetCameraDevices(nint cameraDeviceManager)
        {
            int count = CameraDeviceManager_GetCameraDeviceCount(cameraDeviceManager);
            // A zero or negative count returns an empty array without calling the fill.
            if (count <= 0)
            {
                return Array.Empty<VideoDevice>();
            }

            var devices = new VideoDevice[count];
            int filled = CameraDeviceManager_GetCameraDevices(cameraDeviceManager, devices, count);
            // The range makes a new array of only the first filled entries: count 4 with filled 2
            // returns two devices, and a fill larger than count is capped at count.
            return devices[..Math.Clamp(filled, 0, count)];
        }

        /// <summary>
        /// Same pattern, per camera id; if the formats change between the two calls, the clamp
        /// still keeps the result within the array allocated from the count.
        /// </summary>
        internal static CameraVideoFormat[] GetCameraVideoFormats(nint cameraDeviceManager, string cameraId)
        {
            int count = CameraDeviceManager_GetCameraVideoFormatCount(cameraDeviceManager, cameraId);
            if (count <= 0)
            {
                return Array.Empty<CameraVideoFormat>();
            }

            var formats = new CameraVideoFormat[count];
            int filled = CameraDeviceManager_GetCameraVideoFormats(cameraDeviceManager, cameraId, formats, count);
            return formats[..Math.Clamp(filled, 0, count)];
        }
    }
}
