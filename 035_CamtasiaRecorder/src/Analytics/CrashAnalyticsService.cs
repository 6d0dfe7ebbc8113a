using CamtasiaRecorder.NativeMethods.AnalyticsInterop;
using CamtasiaGeneration.Analytics;
using WPFSharedFiles.Analytics;
using System;

namespace CamtasiaRecorder.Analytics
{
    /// <summary>
    /// Implements crash analytics tracking via the analytics provider.
    /// </summary>
    public class CrashAnalyticsService : ICrashAnalyticsService
    {
        private readonly IAnalytics _analytics;

        /// <summary>
        /// Initializes a new instance of the <see cref="CrashAnalyticsService"/> class.
        /// </summary>
        /// <param name="analytics">The analytics provider.</param>
        public CrashAnalyticsService(IAnalytics analytics)
        {
            // Fails at construction rather than on the first crash report when no analytics
            // provider is given.
            _analytics = analytics ?? throw new ArgumentNullException(nameof(analytics));
        }

        /// <inheritdoc/>
        public void TrackCrash()
        {
            // Records the crash as a Performance event; it carries no exception details.
            _analytics.Track(AnalyticsCategoryTypes.Performance, AnalyticsEventTypes.Application_Crashed);
        }
    }
}
