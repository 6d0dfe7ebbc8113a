/*
 * Disposable crash handler contract: initialize it, suppress the next dump, and answer feedback
 * requests.
 */
namespace CrashReportingDependencies
{
    public interface ICrashHandler : IDisposable
    {
        void Initialize(string nativeCrashDirectory, string submissionToken);
        void PreventNextDump();
        event EventHandler<GetCrashFeedbackEventArgs> GetCrashFeedback;
    }
}
