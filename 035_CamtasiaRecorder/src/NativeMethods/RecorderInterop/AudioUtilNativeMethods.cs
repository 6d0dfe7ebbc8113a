/*
 * Binds the native audio utilities and wraps the recording device query in a count-then-fill
 * helper that returns an exactly sized array.
 */
using System;
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <summary>
    /// The SDK's audio utilities (GoTREC's AudioUtil_* C ABI).
    /// </summary>
    internal static class AudioUtilNativeMethods
    {
        private const string NativeDllName = "GoTREC.dll";

        /// <summary>
        /// I1 reads the result as a single byte, as a C bool, rather than as the four-byte Win32
        /// BOOL used by default.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool AudioUtil_CannotAccessAudioDevice();

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int AudioUtil_GetAudioRecordingDeviceCount();

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int AudioUtil_GetAudioRecordingDevices([Out] AudioDevice[] devices, int count);

        /// <summary>
        /// Count, then fill; only the filled entries are returned.
        /// </summary>
        internal static AudioDevice[] GetAudioRecordingDevices()
        {
            int count = AudioUtil_GetAudioRecordingDeviceCount();
            // A zero or negative count skips the fill call and returns an empty array.
            if (count <= 0)
            {
                return Array.Empty<AudioDevice>();
            }

            var devices = new AudioDevice[count];
            int filled = AudioUtil_GetAudioRecordingDevices(devices, count);
            // The clamp bounds the slice: count 3 with filled 5 gives three devices, and filled -1
            // gives none.
            return devices[..Math.Clamp(filled, 0, count)];
        }
    }
}
