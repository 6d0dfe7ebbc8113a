/*
 * Sends clicks and tab switches in the home window to the analytics gate, always under the Home
 * category. Four of the events are enum values. The agents-tab switch uses the gate's string
 * overload with the constant declared here, so renaming that constant's text changes the event
 * that is sent.
 */
using System;
using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;

namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Sends use of the home window under the Home category.
    /// </summary>
    public class HomeAnalyticsEventTracker : IHomeAnalyticsEventTracker
    {
        // No event type names this one, so it is sent by name.
        private const string SwitchedToAgentsTabEvent = "Home Window Switched To Agents Tab";
        private readonly IAnalyticsGate _analyticsGate;

        public HomeAnalyticsEventTracker(IAnalyticsGate analyticsGate)
        {
            // A null gate fails here, at construction, rather than at the first click.
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
        }

        public void ClickedOnAnAsset(string url)
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Home, AnalyticsEventTypes.Home_Window_Clicked_On_An_Asset);
        }

        public void ClickedOnAssetsTab(string title)
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Home, AnalyticsEventTypes.Home_Window_Clicked_On_Assets_Tab);
        }

        public void SwitchedToAgentsTab()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Home, SwitchedToAgentsTabEvent);
        }

        public void SwitchedToHelpTab()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Home, AnalyticsEventTypes.Home_Window_Switched_To_Help_Tab);
        }

        public void SwitchedToLearningTab()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Home, AnalyticsEventTypes.Home_Window_Switched_To_Learning_Tab);
        }
    }
}
