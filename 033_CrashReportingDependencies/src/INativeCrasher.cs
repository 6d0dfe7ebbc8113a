/*
 * Groups three parameterless native crash triggers behind one interface.
 */
namespace CrashReportingDependencies
{
    public interface INativeCrasher
    {
        void NativeCrash();
        void NativeWin32ThreadCrash();
        void NativeSTLThreadCrash();
    }
}
