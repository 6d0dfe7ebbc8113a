/*
 * Turns the fly-out view model's four user actions into analytics tracking calls. Each method
 * forwards one fixed category and event pair to the injected gate and returns nothing.
 */
using CamtasiaGeneration.Analytics;
using System;
using InteropDependencies.Analytics;

namespace WPFCamtasia.Recorder
{
    /// <summary>
    /// Sends each fly-out action to analytics under the recorder fly-out category.
    /// </summary>
    public class RecorderFlyOutAnalytics : IRecorderFlyOutAnalytics
    {
        private readonly IAnalyticsGate _analyticsGate;

        public RecorderFlyOutAnalytics(IAnalyticsGate analyticsGate)
        {
            // The gate is required: a null gate fails here at construction rather than on the
            // first tracked action.
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
        }

        public void LaunchedAudiate()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.RecorderFlyOut, AnalyticsEventTypes.Launched_Audiate_From_Recorder_Fly_Out);
        }

        public void LaunchedRecorder()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.RecorderFlyOut, AnalyticsEventTypes.Launched_Recorder_From_Recorder_Fly_Out);
        }

        public void LaunchedSnagit()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.RecorderFlyOut, AnalyticsEventTypes.Launched_Snagit_From_Recorder_Fly_Out);
        }

        public void ExpanderUnfurled()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.RecorderFlyOut, AnalyticsEventTypes.Recorder_Fly_Out_Expander_Unfurled);
        }
    }
}
