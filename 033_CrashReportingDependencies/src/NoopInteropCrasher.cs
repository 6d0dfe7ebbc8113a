/*
 * Disabled implementation: the flag is always false and InteropCrash does nothing.
 */
namespace CrashReportingDependencies
{
    public class NoopInteropCrasher : IInteropCrasher
    {
        public bool IsInteropCrashEnabled => false;
        public void InteropCrash() { }
    }
}
