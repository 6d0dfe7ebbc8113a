/*
 * Registers the Lottie feature with the extensibility framework. Initialize must run before
 * IsEnabled is read, because it fetches the feature-switch context that IsEnabled queries by this
 * feature's name. Initialize also adds a LottieModule to the list that GetModules returns.
 */
using System.Collections.Generic;
using WPFSharedFiles;
using WPFCommonFiles.Features;
using ObsaDex.ExtensibilityFramework.Camtasia;

namespace WPFCommonFiles.Extensibility.Lottie
{
    public class LottieFeature: ObsaDex.ExtensibilityFramework.Camtasia.CamtasiaFeature
    {
        private IFeatureSwitchAppContext _featureSwitchAppContext;
        private readonly IList<ObsaDex.ExtensibilityFramework.IFeatureModule> _featureModules = new List<ObsaDex.ExtensibilityFramework.IFeatureModule>();

        public LottieFeature() {}

        public override string Name => FeatureSwitchNames.Lottie;

        public override IEnumerable<ObsaDex.ExtensibilityFramework.IFeatureModule> GetModules()
        {
            return _featureModules;
        }

        public override bool IsEnabled => _featureSwitchAppContext.IsFeatureEnabled(Name);

        public override void Initialize(ObsaDex.ExtensibilityFramework.IAppContextProvider appContextProvider)
        {
            _featureSwitchAppContext = appContextProvider.GetContext<IFeatureSwitchAppContext>();
            // Modules accumulate: each call to Initialize appends one more LottieModule to the
            // same list.
            _featureModules.Add(new LottieModule());
        }
    }
}
