/*
 * Supplies the assets lane on the home screen. When the asset service switch is on, it builds
 * three tabs, each with a localized title, a redirect URL and a fixed untranslated name; otherwise
 * the list is empty. It reports analytics when a tab selection changes and when a web view
 * requests a new window whose title matches one of the tab names. The list is built once in the
 * constructor, so later changes to the switch do not rebuild it.
 */
using System.Collections.ObjectModel;
using InteropDependencies.ExternalWebAccess;
using NeverTranslateNS;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Web;
using WPFElementsRes.Properties;
using WPFSharedFiles.DeploymentTool;
using static InteropDependencies.ExternalWebAccess.UrlLauncherTarget;

namespace WPFCommonFiles.UserContent
{
    public class WebAssetContentsViewModel : BindableBase
    {
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly IHomeAnalyticsEventTracker _homeAnalyticsEventTracker;
        private readonly IDeploymentSwitchProvider _deploymentSwitchProvider;

        public IEventAggregator EventAggregator { get; }

        public bool ShowAssetsLane
        {
            // This is read live from the deployment switch on every access, but the tab list
            // reflects only its value at construction.
            get { return _deploymentSwitchProvider.ShowAssetService(); }
        }

        public WebAssetContentsViewModel(
            IUrlLauncherGate urlLauncherGate,
            IHomeAnalyticsEventTracker homeAnalyticsEventTracker,
            IEventAggregator eventAggregator,
            IDeploymentSwitchProvider deploymentSwitchProvider)
        {
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _homeAnalyticsEventTracker = homeAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(homeAnalyticsEventTracker));
            _deploymentSwitchProvider = deploymentSwitchProvider ?? throw new ArgumentNullException(nameof(deploymentSwitchProvider));
            EventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            // EventAggregator is assigned just above because the subscription goes through it.
            EventAggregator.GetEvent<WebViewNewWindowRequested>().Subscribe(OnWebViewNewWindowRequested);

            LaunchVisitObsaDexAssetsForCamtasiaCommand = new DelegateCommand(LaunchVisitObsaDexAssetsForCamtasia);

            // This runs last because it needs _deploymentSwitchProvider and _urlLauncherGate,
            // which are assigned above.
            WebAssetContents = PopulateWebAssetContents();
        }

        private void OnWebViewNewWindowRequested((string Title, string NewUrl) eventArgs)
        {
            // Matching uses the fixed untranslated names rather than the localized Title, ignoring
            // case. A request titled "free assets" matches, for example, and the new URL is then
            // reported.
            if (WebAssetContents.Any(wac => wac.WebAssetContentTitle.Equals(eventArgs.Title, StringComparison.OrdinalIgnoreCase)))
            {
                _homeAnalyticsEventTracker.ClickedOnAnAsset(eventArgs.NewUrl);
            }
        }

        public DelegateCommand LaunchVisitObsaDexAssetsForCamtasiaCommand { get; }

        private void LaunchVisitObsaDexAssetsForCamtasia()
        {
            _urlLauncherGate.LaunchDownloadMoreAssets();
        }

        public ObservableCollection<WebAssetContent> WebAssetContents { get; }

        private ObservableCollection<WebAssetContent> PopulateWebAssetContents()
        {
            // When the lane is hidden, an empty collection is returned instead of null, so Any and
            // Count elsewhere still work.
            if (!ShowAssetsLane)
            {
                return new ObservableCollection<WebAssetContent>();
            }

            return new ObservableCollection<WebAssetContent>
            {
                new WebAssetContent
                {
                    Title = Resources.IDS_Home_Featured_Assets,
                    WebAssetContentUrl = _urlLauncherGate.GetRedirectUrl(FeaturedAssets),
                    WebAssetContentTitle = NeverTranslateClass.NeverTranslate("Featured Assets")
                },
                new WebAssetContent
                {
                    Title = Resources.IDS_Home_Free_Assets,
                    WebAssetContentUrl = _urlLauncherGate.GetRedirectUrl(FreeAssets),
                    WebAssetContentTitle = NeverTranslateClass.NeverTranslate("Free Assets")
                },
                new WebAssetContent
                {
                    Title = Resources.IDS_Home_Premium_Assets,
                    WebAssetContentUrl = _urlLauncherGate.GetRedirectUrl(PremiumAssets),
                    WebAssetContentTitle = NeverTranslateClass.NeverTranslate("Premium Assets")
                }
            };
        }

        private int _selectedContentIndex;
        public int SelectedContentIndex
        {
            get { return _selectedContentIndex; }
            set
            {
                // SetProperty returns true only when the value actually changed, so reselecting
                // the current index reports nothing. The field starts at 0, so the first selection
                // of index 0 is not reported. Indexes outside the list, such as -1, skip the
                // report.
                if(SetProperty(ref _selectedContentIndex, value) &&
                   value >= 0 &&
                   value < WebAssetContents.Count)
                {
                    // The localized Title is reported here, while a new-window click reports the
                    // URL.
                    _homeAnalyticsEventTracker.ClickedOnAssetsTab(WebAssetContents[value].Title);
                }
            }
        }
    }
}
