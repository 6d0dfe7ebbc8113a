/*
 * Binds one static native function that takes three paths, each sent as a null-terminated UTF-8
 * string, and reports success as a one-byte bool. Unlike the other recorder bindings, it needs no
 * handle.
 */
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    internal static class RecovererNativeMethods
    {
        private const string NativeDllName = "GoTREC.dll";

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, CharSet = CharSet.Unicode, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool Recoverer_Recover([MarshalAs(UnmanagedType.LPUTF8Str)]string directory,
                                                       [MarshalAs(UnmanagedType.LPUTF8Str)]string bustedTrecFilepath,
                                                       [MarshalAs(UnmanagedType.LPUTF8Str)]string recoveredTrecFilepath);
    }
}
