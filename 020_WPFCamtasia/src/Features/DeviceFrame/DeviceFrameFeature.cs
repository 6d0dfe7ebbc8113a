/*
 * Registers one visual effect with the extensibility framework. Initialize adds a single
 * tool-panel effect control module for the device-frame effect, and GetModules returns the list
 * that Initialize filled. Before Initialize runs, GetModules returns an empty list.
 */
using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Camtasia;
using WPFCamtasia.Extensibility;
using WPFCommonFiles.Extensibility;
using WPFCommonFiles.DataTypes;
using WPFElementsRes.Properties;
using EffectType = InteropDependencies.Effects.EffectType;

namespace WPFCamtasia.Features.DeviceFrame
{
    public class DeviceFrameFeature : CamtasiaFeature
    {
        public const string FeatureName = "DeviceFrame";
        private readonly List<IFeatureModule> _featureModules = new List<IFeatureModule>();

        public override string Name => Resources.IDS_Effect_Visual_DeviceFrame;

        public override IEnumerable<IFeatureModule> GetModules()
        {
            return _featureModules;
        }

        public override void Initialize(IAppContextProvider provider)
        {
            base.Initialize(provider);
            // Modules accumulate in the list, so a second Initialize call would append a second,
            // identical entry.
            _featureModules.Add(new ToolPanelEffectControlModule(Name, EffectType.DeviceFrame,
                EffectCategory.Visual, Resources.IDS_Menu_DeviceFrame, string.Empty, string.Empty, true));
        }
		/// <summary>
		/// Fixed at true, so the feature never reports itself as disabled.
		/// </summary>
		public override bool IsEnabled => true;
    }
}
