using System.Windows;
using ObsaDex.ExtensibilityFramework;

namespace WPFCommonFiles.Extensibility {
	/// <summary>
	/// An instance of IFeatureModule that will be called in CamtasiaRecorder
	/// to modify the preferences dialog, new project dialog, and the Edit Rate
	/// behavior when a high frame rate file is found during Import Media.
	/// </summary>
	public interface IProjectEditRateModifierModule: IProjectSettingExtenderModule, IFeatureModule {
		/// <summary>
		/// Gets the FrameworkElement that will be put in the preferences dialog.
		/// The element will be put into the containing element in the preferences dialog.
		/// </summary>
		/// <returns>The FrameworkElement that will be put in the preferences dialog.</returns>
		/// <example><placeholder><see cref="FrameworkElement" text="list">FrameworkElement</see>
		/// </placeholder>Inline code example usage: SeriesProfileCollection.GetNewProjectPreferences()</example>
		FrameworkElement GetNewProjectEditRatePreferencesControl();

		/// <summary>
		/// Shows the "High-Frame-Rate Media Added" window when a high frame rate video is found.
		/// </summary>
		/// <returns>True if successful</returns>
		/// <param name="rememberSelection">If the user selects to remember the selection, the dialog will not reopen.</param>
		/// <param name="priorEditingRate">The current editing rate.</param>
		/// <param name="potentialNewEditingRate">The potential new editing rate.</param>
		bool ShowHighFrameRateMediaAddedWnd(ref bool rememberSelection, int priorEditingRate, int potentialNewEditingRate);
	}
}
