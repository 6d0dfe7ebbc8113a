/*
 * Binds the shared library's URL launcher: an initialize entry point and a launch entry point that
 * takes a UTF-8 target string.
 */
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.UrlLauncherInterop
{
    internal static class UrlLauncherNativeMethods
    {
        private const string NativeDllName = "TSCCamCommon.dll";

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void TSCUrlLauncher_Initialize();

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, CharSet = CharSet.Unicode, ThrowOnUnmappableChar = true)]
        internal static extern void TSCUrlLauncher_LaunchTarget([MarshalAs(UnmanagedType.LPUTF8Str)]string target);

    }
}
