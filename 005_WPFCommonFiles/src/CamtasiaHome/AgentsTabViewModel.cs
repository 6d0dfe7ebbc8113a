/*
 * Backs the Agents tab of the home window. The tab's URL is resolved once through the URL gate at
 * construction, and the badge starts visible only when the shared badging config's WhatsNew flag
 * is set. Switching to the tab records an analytics event and clears both the bound badge flag and
 * the config flag. A later instance built from the same config object therefore starts without the
 * badge.
 */
using System;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFElementsRes.Properties;
using NeverTranslateNS;
using UrlLauncherTarget = InteropDependencies.ExternalWebAccess.UrlLauncherTarget;

namespace WPFCommonFiles.CamtasiaHome
{
    public class AgentsTabViewModel : Prism.Mvvm.BindableBase, ICamtasiaHomeTab
    {
        private readonly BadgingConfig _badgingConfig;
        private readonly IHomeAnalyticsEventTracker _homeAnalyticsEventTracker;

        public AgentsTabViewModel(IUrlLauncherGate urlLauncherGate, BadgingConfig badgingConfig, IHomeAnalyticsEventTracker homeAnalyticsEventTracker)
        {
            // The gate is needed only to resolve the URL below, so it is checked but not stored.
            if (urlLauncherGate == null)
                throw new ArgumentNullException(nameof(urlLauncherGate));

            _badgingConfig = badgingConfig ?? throw new ArgumentNullException(nameof(badgingConfig));
            _homeAnalyticsEventTracker = homeAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(homeAnalyticsEventTracker));

            AgentsTabUrl = urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.Agents);
            IsBadgeVisible = _badgingConfig.WhatsNew;
        }

        public bool IsBadgeVisible
        {
            get => _isBadgeVisible;
            set => SetProperty(ref _isBadgeVisible, value);
        }

        public string Title => Resources.IDS_Home_Agents;
        public string AutomationId => NeverTranslateClass.NeverTranslate("t-Home_AgentsTab");

        /// <summary>
        /// This true initializer never shows, because the constructor always overwrites it with
        /// WhatsNew.
        /// </summary>
        private bool _isBadgeVisible = true;

        public string AgentsTabUrl
        {
            get => _agentsTabUrl;
            set => SetProperty(ref _agentsTabUrl, value);
        }

        private string _agentsTabUrl;

        public HomeTabID ID => HomeTabID.Agents;

        public void OnSwitchingToTab()
        {
            _homeAnalyticsEventTracker.SwitchedToAgentsTab();
            IsBadgeVisible = false;
            // Clearing the shared config as well as the bound flag is what keeps the badge from
            // reappearing on a new instance.
            _badgingConfig.WhatsNew = false;
        }
    }
}
