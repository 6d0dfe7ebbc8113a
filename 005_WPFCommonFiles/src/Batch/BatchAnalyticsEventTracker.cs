/*
 * Sends three batch export events as single calls under the Batch category: the window being
 * shown, a project being queued and the export starting. WindowDisplayed sends the event named
 * Batch_Opened_Dialog. The gate comes from the constructor, which rejects null, so every method
 * can call it directly.
 */
using System;
using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;

namespace WPFCommonFiles.Batch
{
    /// <summary>
    /// Sends the batch export window's events under the Batch category.
    /// </summary>
    public class BatchAnalyticsEventTracker : IBatchAnalyticsEventTracker
    {
        private readonly IAnalyticsGate _analyticsGate;

        public BatchAnalyticsEventTracker(IAnalyticsGate analyticsGate)
        {
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
        }

        public void QueuedProject()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Batch, AnalyticsEventTypes.Batch_Queued_Project);
        }

        public void StartedExport()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Batch, AnalyticsEventTypes.Batch_Started_Export);
        }

        public void WindowDisplayed()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Batch, AnalyticsEventTypes.Batch_Opened_Dialog);
        }
    }
}
