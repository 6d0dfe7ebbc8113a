using System;
using InteropDependencies.ExternalWebAccess;
using Prism.Events;
using Prism.Mvvm;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Events;
using WPFElementsRes.Properties;
using static NeverTranslateNS.NeverTranslateClass;
using UrlLauncherTarget = InteropDependencies.ExternalWebAccess.UrlLauncherTarget;

namespace WPFCommonFiles.CamtasiaHome
{
    /// <summary>
    /// Learning Tab Model
    /// </summary>
    public class LearningTabViewModel : BindableBase, ICamtasiaHomeTab
    {
        private readonly IHomeAnalyticsEventTracker _homeAnalyticsEventTracker;
        private readonly IEventAggregator _eventAggregator;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly BadgingConfig _badgingConfig;

        private bool _isBadgeVisible;
        private string _learnTabUrl;

        /// <summary>
        /// Constructor of Learning Tab where the urlLauncherGate is used to get urls for
        /// Learn tab and QuickStart Guide
        /// </summary>
        /// <param name="urlLauncherGate">Provides the redirect urls.</param>
        /// <param name="homeAnalyticsEventTracker">Tracks switching to this tab.</param>
        /// <param name="eventAggregator">Delivers the quick start guide launched event.</param>
        /// <param name="badgingConfig">Holds whether the Learn badge is shown.</param>
        public LearningTabViewModel(IUrlLauncherGate urlLauncherGate, IHomeAnalyticsEventTracker homeAnalyticsEventTracker,
            IEventAggregator eventAggregator, BadgingConfig badgingConfig)
        {
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _homeAnalyticsEventTracker =
                homeAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(homeAnalyticsEventTracker));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _badgingConfig = badgingConfig ?? throw new ArgumentNullException(nameof(badgingConfig));

            // The guide url is fixed for the life of this view model, so the event handler and tab
            // switch always redirect to the same page.
            QuickStartGuideUrl = _urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.QuickStartGuide);
            LearnTabUrl = _urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.LearnTab);

            // The subscription lasts as long as the aggregator holds it; each launch event resets
            // the page to the guide.
            _eventAggregator.GetEvent<QuickStartGuideLaunchedEvent>().Subscribe(QuickStartGuideLaunchedHandler);

            // The initial badge state comes from the stored config, so a badge left unseen in an
            // earlier session still routes the first visit to the guide.
            IsBadgeVisible = badgingConfig.Learn;
        }

        public bool IsBadgeVisible
        {
            get => _isBadgeVisible;
            set => SetProperty(ref _isBadgeVisible, value);
        }

        public string Title => Resources.IDS_Home_Learn;

        public string AutomationId => NeverTranslate("t-Home_LearnTab");

        public string LearnTabUrl
        {
            get => _learnTabUrl;
            set => SetProperty(ref _learnTabUrl, value);
        }

        /// <summary>
        /// If Quick start guide url is launched , Learn tab url is set to Quick start guide url to make
        /// the quick start guide as fresh/unread
        /// </summary>
        private void QuickStartGuideLaunchedHandler()
        {
            LearnTabUrl = QuickStartGuideUrl;
        }

        public string QuickStartGuideUrl { get; }

        public HomeTabID ID => HomeTabID.Learn;

        public void OnSwitchingToTab()
        {
            _homeAnalyticsEventTracker.SwitchedToLearningTab();

            // A visible badge means the guide is new to the user, so the tab opens on the quick
            // start guide instead of the learn page; the badge check must come before the badge is
            // cleared below.
            if (IsBadgeVisible)
            {
                LearnTabUrl = QuickStartGuideUrl;
            }

            // Clearing both the bound property and the stored config keeps the badge hidden now
            // and on later loads, and makes later visits keep whatever page is current.
            IsBadgeVisible = false;
            _badgingConfig.Learn = false;
        }
    }
}
