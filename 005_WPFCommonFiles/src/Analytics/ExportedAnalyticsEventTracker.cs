using System;
using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;

namespace WPFCommonFiles.Analytics
{
	/// <summary>
	/// This class contains the implementation of the IExportedAnalyticsEventTracker.
	/// This is where we do the tracking of Camtasia Generation exported events for analytics.
	/// </summary>
	public class ExportedAnalyticsEventTracker : IExportedAnalyticsEventTracker
	{
		private readonly IAnalyticsGate _analyticsGate;
		public ExportedAnalyticsEventTracker(IAnalyticsGate analyticsGate)
		{
			// Throwing here lets every Track call below run without a null check, so a missing
			// gate fails when the tracker is built rather than on the first export.
			_analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
		}

		/// <inheritdoc />
		/// <summary>
		/// Track a chunk of video
		/// </summary>
		public void ExportedAsset()
		{
			// Every method in this class passes the Asset category, so only the event type tells
			// one export from another.
			_analyticsGate.Track(AnalyticsCategoryTypes.Project_Exports, AnalyticsEventTypes.Export_Asset);
		}

		/// <inheritdoc />
		/// <summary>
		/// Track a library export (aka PACK)
		/// </summary>
		public void ExportedLibrary()
		{
			_analyticsGate.Track(AnalyticsCategoryTypes.Project_Exports, AnalyticsEventTypes.Export_Library);
		}

		/// <inheritdoc />
		/// <summary>
		/// Track the export of a package
		/// </summary>
		public void ExportedPackage()
		{
			_analyticsGate.Track(AnalyticsCategoryTypes.Project_Exports, AnalyticsEventTypes.Export_Package);
		}

		/// <inheritdoc />
		/// <summary>
		/// Track the zipping of a solution or project
		/// </summary>
		public void ExportedZippedProject()
		{
			_analyticsGate.Track(AnalyticsCategoryTypes.Project_Exports, AnalyticsEventTypes.Zip_Project);
		}

		/// <inheritdoc />
		/// <summary>
		/// Track the zipping of a solution or project for the Mac
		/// </summary>
		public void ExportedZippedProjectForMac()
		{
			_analyticsGate.Track(AnalyticsCategoryTypes.Project_Exports, AnalyticsEventTypes.Zip_Project_For_Collaboration);
		}

		/// <inheritdoc />
		/// <summary>
		/// Track the export of a template from a solution or project
		/// </summary>
		public void ExportedTemplate()
		{
			_analyticsGate.Track(AnalyticsCategoryTypes.Project_Exports, AnalyticsEventTypes.Export_Template);
		}

		/// <inheritdoc />
		/// <summary>
		/// Track the export of shortcuts
		/// </summary>
		public void ExportedShortcuts()
		{
			// Shortcuts and themes are also tracked under the Asset category, the same as the
			// other exports; changing it here would separate them from the rest.
			_analyticsGate.Track(AnalyticsCategoryTypes.Project_Exports, AnalyticsEventTypes.Export_Shortcuts);
		}

		/// <inheritdoc />
		/// <summary>
		/// Track the export of a theme
		/// </summary>
		public void ExportedTheme()
		{
			// Each call reports exactly one event per export, and nothing here deduplicates
			// repeated calls.
			_analyticsGate.Track(AnalyticsCategoryTypes.Project_Exports, AnalyticsEventTypes.Export_Theme);
		}
	}
}
