/*
 * Sends one analytics event per import call. Seven methods pass an enum event to the gate: media
 * goes under Media_Imports and the rest under Project_Imports. The online project import instead
 * goes under the Camtasia_Online category as a string event taken from the constant. The gate is
 * required at construction and shared by every method.
 */
using System;
using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;
using System.Collections.Generic;

namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Sends what the user imports: media under Media_Imports, everything else under Project_Imports.
    /// </summary>
    public class ImportedAnalyticsEventTracker : IImportedAnalyticsEventTracker
    {
        // No event type names this one, so it is sent by name.
        private const string ImportedCamtasiaOnlineProjectEvent = "Imported Camtasia Online Project";
        private readonly IAnalyticsGate _analyticsGate;

        public ImportedAnalyticsEventTracker(IAnalyticsGate analyticsGate)
        {
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
        }

        public void ImportedAssetStoreItem()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Project_Imports, AnalyticsEventTypes.Imported_From_Asset_Store);
        }

        public void ImportedCamtasiaOnlineProject()
        {
            // The one call that leaves Project_Imports. It uses the Camtasia_Online category and
            // the string overload of Track, so it depends on the constant's text rather than on an
            // enum value.
            _analyticsGate.Track(AnalyticsCategoryTypes.Camtasia_Online, ImportedCamtasiaOnlineProjectEvent);
        }

        public void ImportedLibrary()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Project_Imports, AnalyticsEventTypes.Imported_Library);
        }

        public void ImportedMedia(IEnumerable<string> files)
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Media_Imports, AnalyticsEventTypes.Imported_Media);
        }

        public void ImportedPackage()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Project_Imports, AnalyticsEventTypes.Imported_Package);
        }

        public void ImportedShortcut()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Project_Imports, AnalyticsEventTypes.Imported_Shortcuts);
        }

        public void ImportedTemplate()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Project_Imports, AnalyticsEventTypes.Imported_Template);
        }

        public void ImportedTheme()
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Project_Imports, AnalyticsEventTypes.Imported_Theme);
        }
    }
}
