/*
 * Contract for a service that records one crash event for analytics.
 */
namespace WPFSharedFiles.Analytics
{
    public interface ICrashAnalyticsService
    {
        void TrackCrash();
    }
}
