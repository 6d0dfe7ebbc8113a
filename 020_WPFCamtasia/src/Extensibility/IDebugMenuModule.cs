/*
 * Debug menu module contract that adds a settable feature name.
 */
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.Extensibility;

namespace WPFCamtasia.Extensibility
{
	public interface IDebugMenuModule : IMenuModule, IFeatureModule
	{
		string FeatureName { get; set; }
	}
}
