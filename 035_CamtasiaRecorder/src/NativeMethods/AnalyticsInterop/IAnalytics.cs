using System.Collections.Generic;
using CamtasiaGeneration.Analytics;

namespace CamtasiaRecorder.NativeMethods.AnalyticsInterop
{
    /// <summary>
    /// The recorder's usage analytics; <see cref="Analytics"/> hands them to the native library.
    /// </summary>
    public interface IAnalytics
    {
        void Initialize();
        void Shutdown();
        void Track(AnalyticsCategoryTypes analyticsCategory, AnalyticsEventTypes analyticsEvent);
        void TrackAmplitude(string eventName, IReadOnlyDictionary<string, object> eventProperties);
    }
}
