/*
 * Binds two calls on the system audio handle from RecorderSettings_SystemAudioSettings: one limits
 * capture to a process id, the other takes no target.
 */
using System;
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    internal static class SystemAudioSettingsNativeMethods
    {
        private const string NativeDllName = "GoTREC.dll";

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SystemAudioSettings_SetSystemAudioForProcess(IntPtr systemAudioSettingsHandle, uint processId);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SystemAudioSettings_SetSystemAudio(IntPtr systemAudioSettingsHandle);
    }
}
