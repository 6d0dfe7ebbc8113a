// Stand-in for the native engine's analytics gate: it keeps each event it is told of, in order, and
// sends nothing anywhere. It is also the analytics context the engine hands the features.
using System.Collections.Generic;
using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;

namespace Editor
{
    public class AnalyticsGate : IAnalyticsGate, ObsaDex.ExtensibilityFramework.Camtasia.AppContexts.IAnalyticsAppContext
    {
        /// <summary>
        /// Each event as "category/event", each import as "origin/files" and each feature's event by its name.
        /// </summary>
        public List<string> Tracked { get; } = new List<string>();

        public void Track(AnalyticsCategoryTypes analyticsCategory, AnalyticsEventTypes analyticsEvent) => Track(analyticsCategory, analyticsEvent.ToString());

        public void Track(AnalyticsCategoryTypes analyticsCategory, string analyticsEvent) => Tracked.Add(analyticsCategory + "/" + analyticsEvent);

        public void SignalEvent(string eventToTrack) => Tracked.Add(eventToTrack);

        public void TrackWithCustomValue(AnalyticsCategoryTypes analyticsCategory, AnalyticsEventTypes analyticsEvent, IReadOnlyDictionary<string, string> customValues) => Track(analyticsCategory, analyticsEvent);

        public void TrackImportedMedia(IEnumerable<string> files, ImportOrigin importOrigin, ImportSource importSource) =>
            Tracked.Add(importOrigin + "/" + string.Join(";", files));

        public void SetCustomProperty(CustomEventIndex customPropertyIndex, string customValue)
        {
        }

        public void UpdateObsaDexId(string obsaDexId)
        {
        }

        public void Sync()
        {
        }

        public void SetAnalyticsEventListener(IAnalyticsEventListener listener)
        {
        }

        public void ClearAnalyticsEventListener()
        {
        }
    }
}
