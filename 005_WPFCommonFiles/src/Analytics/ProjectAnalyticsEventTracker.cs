/*
 * Reports creation actions as single analytics events, every one under the Project category: new
 * projects, templates, presets, themes, libraries and library items. Each method is one call on
 * the gate supplied at construction, and the class keeps no other state. Calls can therefore come
 * in any order and any number of times.
 */
using System;
using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;

namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Sends what the user creates, all under the Project category.
    /// </summary>
    public class ProjectAnalyticsEventTracker : IProjectAnalyticsEventTracker
    {
        private readonly IAnalyticsGate _analyticsGate;

        public ProjectAnalyticsEventTracker(IAnalyticsGate analyticsGate)
        {
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
        }

        public void AddedNewLibraryItem()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Project, AnalyticsEventTypes.Added_New_Library_Item);
        }

        public void NewFromTemplate()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Project, AnalyticsEventTypes.New_Project_From_Template);
        }

        public void NewLibrary()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Project, AnalyticsEventTypes.New_Library);
        }

        public void NewPreset()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Project, AnalyticsEventTypes.New_Preset);
        }

        public void NewProject()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Project, AnalyticsEventTypes.New_Project);
        }

        public void NewTemplate()
        {
            // Creating a template sends New_Template_Created, while NewFromTemplate sends
            // New_Project_From_Template, so the two actions never share an event.
            _analyticsGate.Track(AnalyticsCategoryTypes.Project, AnalyticsEventTypes.New_Template_Created);
        }

        public void NewTheme()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Project, AnalyticsEventTypes.New_Theme);
        }
    }
}
