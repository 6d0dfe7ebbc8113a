/*
 * Forwards each method directly to its matching export in the native library. None of them takes a
 * crash handler handle or checks anything first.
 */
namespace CrashReportingDependencies
{
    public class NativeCrasher : INativeCrasher
    {
        public void NativeCrash()
        {
            CrashReportingNativeMethods.CrashReportingNative_NativeCrash();
        }

        public void NativeWin32ThreadCrash()
        {
            CrashReportingNativeMethods.CrashReportingNative_NativeWin32ThreadCrash();
        }

        public void NativeSTLThreadCrash()
        {
            CrashReportingNativeMethods.CrashReportingNative_NativeSTLThreadCrash();
        }
    }
}
