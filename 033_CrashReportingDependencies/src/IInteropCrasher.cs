/*
 * Interop crash trigger with a flag that callers can check before calling it.
 */
namespace CrashReportingDependencies
{
    public interface IInteropCrasher
    {
        bool IsInteropCrashEnabled { get; }
        void InteropCrash();
    }
}
