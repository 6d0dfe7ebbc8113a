/*
 * Builds a new CrashHandler on every call, so each caller gets its own native handle to dispose.
 */
namespace CrashReportingDependencies
{
    public class CrashHandlerFactory : ICrashHandlerFactory
    {
        public ICrashHandler Create()
        {
            return new CrashHandler();
        }
    }
}
