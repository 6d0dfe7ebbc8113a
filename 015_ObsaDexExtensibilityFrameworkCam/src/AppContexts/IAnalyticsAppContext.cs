/*
 * App context contract that lets a feature report named analytics events.
 */
namespace ObsaDex.ExtensibilityFramework.Camtasia.AppContexts
{
    public interface IAnalyticsAppContext : IAppContext
    {
        void SignalEvent(string eventToTrack);
    }
}
