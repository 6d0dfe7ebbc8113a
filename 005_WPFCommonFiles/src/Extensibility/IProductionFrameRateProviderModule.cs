using ObsaDex.ExtensibilityFramework;

namespace WPFCommonFiles.Extensibility {
	/// <summary>
	/// And instance of IFeatureModule that will be called in CamtasiaRecorder 
	/// to modify the production frame rate dropdown values.
	/// </summary>
	public interface IProductionFrameRateProviderModule : IFeatureModule {
		/// <summary>
		/// Will populate the list of values shown to the user.
		/// </summary>
		/// <returns>The list to be shown to the user.</returns>
		string[] GetFrameRateOptions();
	}
}
