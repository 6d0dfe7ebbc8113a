using System.Collections.Generic;
using CamtasiaGeneration.Analytics;

namespace InteropDependencies.Analytics
{
    /// <summary>
    /// Gate through which managed code reports usage analytics to the engine.
    /// </summary>
    public interface IAnalyticsGate
    {
        void Track(AnalyticsCategoryTypes analyticsCategory, AnalyticsEventTypes analyticsEvent);

        /// <summary>
        /// Tracks an event whose name is built at run time.
        /// </summary>
        void Track(AnalyticsCategoryTypes analyticsCategory, string analyticsEvent);

        void TrackWithCustomValue(AnalyticsCategoryTypes analyticsCategory, AnalyticsEventTypes analyticsEvent, IReadOnlyDictionary<string, string> customValues);

        void TrackImportedMedia(IEnumerable<string> files, ImportOrigin importOrigin, ImportSource importSource);

        void SetCustomProperty(CustomEventIndex customPropertyIndex, string customValue);

        /// <summary>
        /// Sets the account id sent with every later event; an empty id clears it.
        /// </summary>
        void UpdateObsaDexId(string obsaDexId);

        /// <summary>
        /// Sends the events collected so far.
        /// </summary>
        void Sync();

        /// <summary>
        /// Makes the listener receive every tracked event until <see cref="ClearAnalyticsEventListener"/>.
        /// </summary>
        void SetAnalyticsEventListener(IAnalyticsEventListener listener);

        void ClearAnalyticsEventListener();
    }
}
