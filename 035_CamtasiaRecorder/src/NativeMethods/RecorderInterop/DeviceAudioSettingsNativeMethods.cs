using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    internal static class DeviceAudioSettingsNativeMethods
    {
        [DllImport("GoTREC.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int DeviceAudioSettings_GetDeviceId(nint deviceAudioSettingsHandle, byte[] buffer, int bufferSize);

        /// <summary>
        /// The native function returns a one-byte bool; I1 keeps the default four-byte BOOL
        /// marshaling from reading extra bytes.
        /// </summary>
        [DllImport("GoTREC.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool DeviceAudioSettings_UseAudio(nint deviceAudioSettingsHandle);

        /// <summary>
        /// The mic's device ID, read from the native device audio settings with a UTF-8 two-call query.
        /// </summary>
        internal static string GetDeviceAudioSettingsDeviceId(nint deviceAudioSettingsHandle)
        {
            return QueryUtf8String((buffer, size) => DeviceAudioSettings_GetDeviceId(deviceAudioSettingsHandle, buffer, size));
        }

        /// <summary>
        /// Two-call UTF-8 query: first call gets the required byte count (including the NUL), second
        /// fills the buffer and the trailing NUL is trimmed.
        /// </summary>
        private static string QueryUtf8String(Func<byte[]?, int, int> nativeCall)
        {
            // A null buffer with size 0 asks only for the byte count, NUL included.
            int required = nativeCall(null, 0);
            // 0 or 1 means no text or only the NUL, so the second call is skipped and an empty
            // string returned.
            if (required <= 1) return string.Empty;
            byte[] buffer = new byte[required];
            nativeCall(buffer, buffer.Length);
            return Encoding.UTF8.GetString(buffer, 0, checked(required - 1));
        }
    }
}
