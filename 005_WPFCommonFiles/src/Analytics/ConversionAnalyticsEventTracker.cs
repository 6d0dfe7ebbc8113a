/*
 * Turns two licensing moments, a valid key being entered and limited access starting, into single
 * calls on the analytics gate under the Conversion category. The gate is taken once in the
 * constructor and kept read-only. A null gate throws there, so neither method needs its own check.
 */
using System;
using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;

namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Sends licence conversions under the Conversion category.
    /// </summary>
    public class ConversionAnalyticsEventTracker : IConversionAnalyticsEventTracker
    {
        private readonly IAnalyticsGate _analyticsGate;

        public ConversionAnalyticsEventTracker(IAnalyticsGate analyticsGate)
        {
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
        }

        public void EnteredAValidKey()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Conversion, AnalyticsEventTypes.User_Entered_Valid_Key);
        }

        public void StartedLimitedAccess()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Conversion, AnalyticsEventTypes.Limited_Access);
        }
    }
}
