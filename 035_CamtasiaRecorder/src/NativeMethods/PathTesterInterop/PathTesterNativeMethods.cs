/*
 * Binds one native path check: the path crosses as UTF-8, and the result comes back as a one-byte
 * bool under the Cdecl convention.
 */
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.PathTesterInterop
{
    internal static class PathTesterNativeMethods
    {
        [DllImport("TSCCamCommon.dll", CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool PathTester_IsOneDrivePath([MarshalAs(UnmanagedType.LPUTF8Str)] string path);
    }
}
