using System;
using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;
using WPFSharedFiles.Analytics;

namespace WPFCamtasia.Analytics
{
    /// <summary>
    /// Records a crash as one analytics event in the performance category; whether it is sent is
    /// decided by the gate.
    /// </summary>
    public class CrashAnalyticsService : ICrashAnalyticsService
    {
        readonly IAnalyticsGate _analyticsGate;

        public CrashAnalyticsService( IAnalyticsGate analyticsGate )
        {
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
        }

        public void TrackCrash()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Performance, AnalyticsEventTypes.Application_Crashed);
        }
    }
}
