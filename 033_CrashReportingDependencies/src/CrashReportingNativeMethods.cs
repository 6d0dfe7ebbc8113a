/*
 * Declares P/Invoke entry points into one native library, all using the cdecl convention. Four of
 * them create, initialize, suppress the next dump for, and destroy a crash handler handle. The
 * other three take no arguments and are called by NativeCrasher. The delegate type describes the
 * feedback callback that is passed to the native side at creation.
 */
using System.Runtime.InteropServices;

namespace CrashReportingDependencies
{
    internal static class CrashReportingNativeMethods
    {
        private const string NativeCrashReportingDll = "CrashReportingNativeConnector.dll";

        /// <summary>
        /// The bool crosses as a single byte in both directions, and comments is a pointer that the
        /// managed side fills with a COM task memory string or zero.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        internal delegate void GetCrashFeedbackCallback(
            [MarshalAs(UnmanagedType.I1)] ref bool sendCrash,
            out nint comments);

        [DllImport(NativeCrashReportingDll, CallingConvention = CallingConvention.Cdecl, EntryPoint = "CrashReportingNative_CreateCrashHandler")]
        internal static extern nint CrashReportingNative_CreateCrashHandler(GetCrashFeedbackCallback callback);

        /// <summary>
        /// The directory is sent as UTF-16 because of CharSet.Unicode, while the token is
        /// overridden to UTF-8. The result is read as a one-byte bool.
        /// </summary>
        [DllImport(NativeCrashReportingDll, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "CrashReportingNative_InitializeCrashHandler", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool CrashReportingNative_InitializeCrashHandler(
            nint handle,
            string nativeCrashDirectory,
            [MarshalAs(UnmanagedType.LPUTF8Str)]string submissionToken);

        [DllImport(NativeCrashReportingDll, CallingConvention = CallingConvention.Cdecl, EntryPoint = "CrashReportingNative_PreventNextDump")]
        internal static extern void CrashReportingNative_PreventNextDump(
            nint handle);

        [DllImport(NativeCrashReportingDll, CallingConvention = CallingConvention.Cdecl, EntryPoint = "CrashReportingNative_DestroyCrashHandler")]
        internal static extern void CrashReportingNative_DestroyCrashHandler(
            nint handle);

        [DllImport(NativeCrashReportingDll, CallingConvention = CallingConvention.Cdecl, EntryPoint = "CrashReportingNative_NativeCrash")]
        internal static extern void CrashReportingNative_NativeCrash();

        [DllImport(NativeCrashReportingDll, CallingConvention = CallingConvention.Cdecl, EntryPoint = "CrashReportingNative_NativeWin32ThreadCrash")]
        internal static extern void CrashReportingNative_NativeWin32ThreadCrash();

        [DllImport(NativeCrashReportingDll, CallingConvention = CallingConvention.Cdecl, EntryPoint = "CrashReportingNative_NativeSTLThreadCrash")]
        internal static extern void CrashReportingNative_NativeSTLThreadCrash();
    }
}
