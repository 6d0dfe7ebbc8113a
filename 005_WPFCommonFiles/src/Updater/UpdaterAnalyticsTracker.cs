/*
 * Sends the updater's analytics events under the Updater category through the analytics gate.
 * Count events carry no extra data, while success and failure events carry their message under a
 * Message key as a custom value. Ring events are sent as a name built from a fixed prefix and the
 * ring's string form.
 */
using System;
using System.Collections.Generic;
using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;
using NeverTranslateNS;
using TorroTro;

namespace WPFCommonFiles.Updater
{
    /// <summary>
    /// Sends the updater's events under the Updater category; a result's message goes with it as a
    /// custom value, and a ring choice is sent by the ring's name.
    /// </summary>
    public class UpdaterAnalyticsTracker : IUpdaterAnalyticsTracker
    {
        private readonly IAnalyticsGate _analyticsGate;

        public UpdaterAnalyticsTracker(IAnalyticsGate analyticsGate)
        {
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
        }

        public void CheckForUpdateCount() => Track(AnalyticsEventTypes.Updater_Check_For_Update_Count);

        public void CheckForUpdateSucceeded(string msg) => Track(AnalyticsEventTypes.Updater_Check_For_Update_Succeeded, msg);

        public void CheckForUpdateFailed(string msg) => Track(AnalyticsEventTypes.Updater_Check_For_Update_Failed, msg);

        public void DownloadUpdateCount() => Track(AnalyticsEventTypes.Updater_Download_Update_Count);

        public void DownloadUpdateSucceeded(string msg) => Track(AnalyticsEventTypes.Updater_Download_Update_Succeeded, msg);

        public void DownloadUpdateFailed(string msg) => Track(AnalyticsEventTypes.Updater_Download_Update_Failed, msg);

        public void StartupUpdateRingChoice(Ring ring) =>
            _analyticsGate.Track(AnalyticsCategoryTypes.Updater, NeverTranslateClass.NeverTranslate("Updater_Startup_Update_Ring_") + ring);

        public void UpdateRingChange(Ring ring) =>
            _analyticsGate.Track(AnalyticsCategoryTypes.Updater, NeverTranslateClass.NeverTranslate("Updater_Update_Ring_Change_") + ring);

        /// <summary>
        /// Count events go through the plain Track overload, without any custom value.
        /// </summary>
        private void Track(AnalyticsEventTypes analyticsEvent) => _analyticsGate.Track(AnalyticsCategoryTypes.Updater, analyticsEvent);

        private void Track(AnalyticsEventTypes analyticsEvent, string msg) =>
            _analyticsGate.TrackWithCustomValue(AnalyticsCategoryTypes.Updater, analyticsEvent,
                new Dictionary<string, string> { [NeverTranslateClass.NeverTranslate("Message")] = msg ?? string.Empty });
    }
}
