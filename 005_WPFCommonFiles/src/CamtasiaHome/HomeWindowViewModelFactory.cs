/*
 * Holds the home window's dependencies and builds its view model from them on request. The
 * constructor checks each of the six for null and keeps it, so a missing one fails at
 * construction, not when the home window is first made. CreateHomeWindowViewModel wraps a new
 * recovery view model and tab provider around the shared account radiator. Repeated calls
 * therefore give separate recovery and tab state but the same account display.
 */
using System;
using InteropDependencies.ExternalWebAccess;
using Prism.Events;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.CamtasiaHome.AccountRadiator;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Project;

namespace WPFCommonFiles.CamtasiaHome
{
    /// <summary>
    /// Each call makes a new home view model with its own project recovery view model and tabs; the
    /// account radiator is shared.
    /// </summary>
    public class HomeWindowViewModelFactory : IHomeWindowViewModelFactory
    {
        private readonly IProjectRecoverer _projectRecoverer;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly IHomeAnalyticsEventTracker _homeAnalyticsEventTracker;
        private readonly BadgingConfig _badgingConfig;
        private readonly IAccountRadiatorViewModel _accountRadiatorViewModel;
        private readonly IEventAggregator _eventAggregator;

        public HomeWindowViewModelFactory(IProjectRecoverer projectRecoverer, IUrlLauncherGate urlLauncherGate,
            IHomeAnalyticsEventTracker homeAnalyticsEventTracker, BadgingConfig badgingConfig,
            IAccountRadiatorViewModel accountRadiatorViewModel, IEventAggregator eventAggregator)
        {
            _projectRecoverer = projectRecoverer ?? throw new ArgumentNullException(nameof(projectRecoverer));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _homeAnalyticsEventTracker = homeAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(homeAnalyticsEventTracker));
            _badgingConfig = badgingConfig ?? throw new ArgumentNullException(nameof(badgingConfig));
            _accountRadiatorViewModel = accountRadiatorViewModel ?? throw new ArgumentNullException(nameof(accountRadiatorViewModel));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        }

        public IHomeWindowViewModel CreateHomeWindowViewModel()
        {
            // The one event aggregator goes to the recovery view model, the tab provider and the
            // home view model, so all three publish and subscribe on the same instance. The tab
            // provider also receives the URL launcher, home analytics tracker and badging config.
            return new CamtasiaHomeViewModel(new ProjectRecoveryViewModel(_projectRecoverer, _eventAggregator),
                new CamtasiaHomeTabProvider(_urlLauncherGate, _homeAnalyticsEventTracker, _eventAggregator, _badgingConfig),
                _accountRadiatorViewModel, _eventAggregator);
        }
    }
}
