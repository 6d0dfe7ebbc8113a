using System.Windows;
using ObsaDex.ExtensibilityFramework;

namespace WPFCommonFiles.Extensibility
{
	/// <summary>
	/// Feature module of IProjectSettingExtender
	/// </summary>
	public interface IProjectSettingExtenderModule : IFeatureModule
	{
		/// <summary>
		/// Get a framework element of the feature module.
		/// </summary>
		/// <param name="isEditingPreferences">Indicates whether project is being edited in the preference tab</param>
		FrameworkElement GetFrameworkElement(bool isEditingPreferences);

		/// <summary>
		/// Called when a user will potentially save their changes.
		/// </summary>
		void UpdateProjectSetting();

		/// <summary>
		/// Called when the ui action is cancelled.  
		/// Any current modification should be discarded and the stored settings should be re-saved to the ui.  
		/// </summary>
		void ReloadProjectSetting();
	}
}
