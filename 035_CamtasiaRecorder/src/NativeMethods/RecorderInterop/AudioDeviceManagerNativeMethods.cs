/*
 * Binds the native audio device manager's flat C functions, all Cdecl, each taking the manager
 * handle as an nint first argument. They cover the peak engine, switching the input device,
 * creating and destroying audio monitors, and reading or setting the microphone volume. The class
 * holds no state, so managing the handle's lifetime is left to the caller.
 */
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <summary>
    /// The recorder SDK's audio device manager (GoTREC's AudioDeviceManager_* C ABI); the handle
    /// comes from RecorderManager_GetAudioDeviceManager.
    /// </summary>
    internal static class AudioDeviceManagerNativeMethods
    {
        /// <summary>
        /// One library name is shared by every import; if the library cannot be loaded, the first
        /// call throws DllNotFoundException.
        /// </summary>
        private const string NativeDllName = "GoTREC.dll";

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void AudioDeviceManager_StopAudioPeakEngine(nint audioDeviceManager);

        /// <summary>
        /// The per-parameter MarshalAs overrides the Unicode CharSet, so the device data string is
        /// sent as UTF-8.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, CharSet = CharSet.Unicode, ThrowOnUnmappableChar = true)]
        internal static extern void AudioDeviceManager_ChangeAudioDeviceTo(nint audioDeviceManager, [MarshalAs(UnmanagedType.LPUTF8Str)] string audioDeviceData);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void AudioDeviceManager_CreateAndStartSystemAudioMonitor(nint audioDeviceManager);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void AudioDeviceManager_DestroyMicMonitors(nint audioDeviceManager);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void AudioDeviceManager_DestroySystemAudioMonitor(nint audioDeviceManager);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int AudioDeviceManager_MaxMicVolumeLevel(nint audioDeviceManager);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int AudioDeviceManager_CurMicVolumeLevel(nint audioDeviceManager);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void AudioDeviceManager_SetMicVolumeLevel(nint audioDeviceManager, int volume);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int AudioDeviceManager_AudioPlaybackDeviceCount(nint audioDeviceManager);
    }
}
