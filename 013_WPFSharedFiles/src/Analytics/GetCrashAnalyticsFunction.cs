/*
 * Delegate type that yields the crash analytics service each time it is called.
 */
namespace WPFSharedFiles.Analytics
{
    public delegate ICrashAnalyticsService GetCrashAnalyticsFunction();
}
