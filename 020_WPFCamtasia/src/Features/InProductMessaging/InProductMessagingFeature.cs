/*
 * Turns on in-product messaging during Initialize. It resolves the messaging hub, the
 * feature-switch context and the analytics context from the provider. It registers the feature
 * name and forces it enabled, asks the message checker to look for a message, and then adds a
 * notification sub-header module built from the hub and the analytics context.
 */
using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Camtasia;
using WPFCamtasia.Extensibility;
using WPFCamtasia.InProductMessaging;
using WPFElementsRes.Properties;
using NeverTranslateNS;
using ObsaDex.ExtensibilityFramework.Camtasia.AppContexts;

namespace WPFCamtasia.Features.InProductMessaging
{
    public class InProductMessagingFeature : CamtasiaFeature
    {
        private readonly List<IFeatureModule> _featureModules = new List<IFeatureModule>();
        private IFeatureSwitchAppContext _featureSwitchAppContext;
        private IInProductMessagingHub _inProductMessagingHub;
        private IAnalyticsAppContext _revulyticsAppContext;

        public const string FeatureName = "InProductMessaging";
        public override string Name => FeatureName;

        public override bool IsEnabled => true;

        public override void Initialize(IAppContextProvider provider)
        {
            _inProductMessagingHub = provider.GetContext<IInProductMessagingHub>();
            _featureSwitchAppContext = provider.GetContext<IFeatureSwitchAppContext>();
            _revulyticsAppContext = provider.GetContext<IAnalyticsAppContext>();
            // Registration comes before the override, so the override applies to a feature name
            // the switch context already knows about; both calls pass true.
            _featureSwitchAppContext.RegisterFeature(FeatureName, true);
            _featureSwitchAppContext.OverrideEnabledState(FeatureName, true);

            // IsEnabled is always true, so the message check runs on every Initialize.
            if (IsEnabled)
            {
                provider.GetContext<IInProductMessageChecker>().CheckForMessage();
            }

            _featureModules.Add(new NotificationSubHeaderModule(_inProductMessagingHub, _revulyticsAppContext));
        }

        /// <summary>
        /// The list stays empty until Initialize has added the sub-header module.
        /// </summary>
        public override IEnumerable<IFeatureModule> GetModules()
        {
            return _featureModules;
        }
    }
}
