using CamtasiaGeneration.Analytics;
using System;
using InteropDependencies.Analytics;

namespace WPFCamtasia.Recorder
{
    /// <summary>
    /// Sends each fly-out action to analytics under the Record category.
    /// </summary>
    public class RecorderFlyOutAnalytics : IRecorderFlyOutAnalytics
    {
        private readonly IAnalyticsGate _analyticsGate;

        public RecorderFlyOutAnalytics(IAnalyticsGate analyticsGate)
        {
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
        }

        public void LaunchedAudiate()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Record, AnalyticsEventTypes.LaunchAudiate);
        }

        public void LaunchedRecorder()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Record, AnalyticsEventTypes.LaunchCamtasia);
        }

        public void LaunchedSnagit()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Record, AnalyticsEventTypes.LaunchSnagit);
        }

        public void ExpanderUnfurled()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Record, AnalyticsEventTypes.Expand);
        }
    }
}
