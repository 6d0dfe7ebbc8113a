/*
 * Abstracts crash handler creation so callers can obtain new instances.
 */
namespace CrashReportingDependencies
{
    public interface ICrashHandlerFactory
    {
        ICrashHandler Create();
    }
}
