/*
 * Sends the bridge window's actions under the Rev category through the private Track helper, which
 * every method uses. Most methods forward a single enum event in one line. Only AddToTimeline
 * picks between two events.
 */
using System;
using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;

namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// Sends the bridge window's events under the Rev category.
    /// </summary>
    public class BridgeAnalyticsEventTracker : IBridgeAnalyticsEventTracker
    {
        private readonly IAnalyticsGate _analyticsGate;

        public BridgeAnalyticsEventTracker(IAnalyticsGate analyticsGate)
        {
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
        }

        /// <summary>
        /// Media used in the project is saved as bridge media, otherwise it is unpacked.
        /// </summary>
        public void AddToTimeline(bool useMediaInProject)
        {
            Track(useMediaInProject ? AnalyticsEventTypes.Saved_As_Rev_Media : AnalyticsEventTypes.Saved_As_Unpacked_Media);
        }

        public void CancelRevMedia() => Track(AnalyticsEventTypes.Rev_Media_Modify_Cancel);

        public void CompletedZoomImportToRev() => Track(AnalyticsEventTypes.Completed_Import_To_Rev);

        public void ModifyRevMedia() => Track(AnalyticsEventTypes.Rev_Media_Modify);

        public void SaveRevMedia() => Track(AnalyticsEventTypes.Rev_Media_Modify_Save);

        public void UnpackRevMedia() => Track(AnalyticsEventTypes.Rev_Media_Unpack);

        public void WindowDisplayed() => Track(AnalyticsEventTypes.Rev_Displayed);

        /// <summary>
        /// Fixes the category for every event in the class, so the enum value passed in is the only
        /// thing that varies per call.
        /// </summary>
        private void Track(AnalyticsEventTypes analyticsEvent) => _analyticsGate.Track(AnalyticsCategoryTypes.Rev, analyticsEvent);
    }
}
