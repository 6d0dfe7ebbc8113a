/*
 * Registers the HighFrameRate switch with a default of off, overrides it to on, then checks it to
 * pick the feature's modules. When the switch is enabled, the list gets the high-frame-rate
 * frame-rate provider and an edit-rate modifier module built from the edit-rate app context and
 * two control factories. Otherwise it gets only the standard provider. GetModules returns that
 * list, which is empty until Initialize runs and gets a second set of modules if Initialize is
 * called twice.
 */
using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Camtasia;
using WPFCommonFiles.Extensibility;
using WPFCommonFiles.Extensibility.Contexts;

namespace WPFCommonFiles.Features.HighFrameRate
{
    public class HighFrameRateFeature : CamtasiaFeature
    {
        public const string FeatureName = "HighFrameRate";
        private readonly List<IFeatureModule> _featureModules = new List<IFeatureModule>();

        public override string Name => FeatureName;

        public override bool IsEnabled => true;

        public override void Initialize(IAppContextProvider appContextProvider)
        {
            var featureSwitchContext = appContextProvider.GetContext<IFeatureSwitchAppContext>();
            featureSwitchContext.RegisterFeature(FeatureName, false);
            featureSwitchContext.OverrideEnabledState(FeatureName, true);
            if (featureSwitchContext.IsFeatureEnabled(FeatureName))
            {
                _featureModules.Add(new HighFrameRateProductionFrameRateProvider());

                var projectEditRateContext = appContextProvider.GetContext<IProjectEditRateAppContext>();
                _featureModules.Add(new ProjectEditRateModifierModule(projectEditRateContext, new ProjectEditRateModifierControlFactory(), new ProjectEditRatePreferencesControlFactory()));
            }
            else
            {
                _featureModules.Add(new ProductionFrameRateProvider());
            }
        }

        public override IEnumerable<IFeatureModule> GetModules()
        {
            return _featureModules;
        }
    }
}
