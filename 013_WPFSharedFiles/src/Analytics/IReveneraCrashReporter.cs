/*
 * Contract for a crash reporter whose setup happens in one Initialize call.
 */
namespace WPFSharedFiles.Analytics
{
    public interface IReveneraCrashReporter
    {
        void Initialize();
    }
}
