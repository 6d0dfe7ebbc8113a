/*
 * Declares the BehaviorsV18 feature, which contributes two Motion behaviors, SlideDown and
 * SlideUp. The module list is built once in a static field, and every GetModules call returns that
 * same instance. Initialize registers the feature switch with a default of off and then overrides
 * that state to on, while IsEnabled reports true.
 */
using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Camtasia;
using WPFCamtasia.Extensibility;
using WPFCommonFiles.DataTypes;
using EffectType = InteropDependencies.Effects.EffectType;

namespace WPFCamtasia.Features.BehaviorsV18
{
    public class BehaviorsV18Feature : CamtasiaFeature
    {
        private readonly static IEnumerable<IFeatureModule> _modules = CreateModules();
        private const string _featureName = "BehaviorsV18";
        private IFeatureSwitchAppContext _featureSwitchAppContext;

        public override string Name => _featureName;

        public override bool IsEnabled => true;

        private static IEnumerable<IFeatureModule> CreateModules()
        {
            return new List<IFeatureModule>
            {
                new BehaviorModule(EffectType.SlideDown, BehaviorCategory.Motion),
                new BehaviorModule(EffectType.SlideUp, BehaviorCategory.Motion)                
            };
        }
        
        public override void Initialize(IAppContextProvider appContextProvider)
        {
            _featureSwitchAppContext = appContextProvider.GetContext<IFeatureSwitchAppContext>();
            // Registration has to come before the override, and both use the same key because Name
            // returns _featureName.
            _featureSwitchAppContext.RegisterFeature(_featureName, false);
            _featureSwitchAppContext.OverrideEnabledState(Name, true);
        }

        public override IEnumerable<IFeatureModule> GetModules()
        {
            return _modules;
        }
    }
}
