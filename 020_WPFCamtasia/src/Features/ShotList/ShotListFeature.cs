/*
 * Builds and wires the shot-list feature. One view model, one window provider and one project
 * monitor are shared by three entry points: a welcome-window button, a help-menu item and a
 * timeline button. Initialize creates them all, then subscribes the help menu, the window provider
 * and the timeline button to the monitor's project-state event, so each reacts to whether the
 * project has a selected shot list. The feature registers its switch as off and overrides it to
 * off, and IsEnabled is false.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Camtasia;
using ObsaDex.ExtensibilityFramework.Camtasia.AppContexts;
using WPFCamtasia.Extensibility.Contexts;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Extensibility.Contexts;
using WPFElementsRes.Properties;
using UrlLauncherTarget = InteropDependencies.ExternalWebAccess.UrlLauncherTarget;

namespace WPFCamtasia.Features.ShotList
{
    public class ShotListFeature : CamtasiaFeature
    {
        public const string FeatureName = "ShotListFeature";
        public const string METADATA_VIDEO_RECIPE_URL = "videoRecipeURL";
        /// <summary>
        /// Stays null until Initialize runs, so GetModules returns null before then.
        /// </summary>
        private IFeatureModule[] _featureModules;
		private IFeatureSwitchAppContext _featureSwitchContext;
        IAnalyticsAppContext _revulyticsAppContext;
        private const string glyphName = "NewReferenceGuideGlyph";

        /// <summary>
        /// Static so the view model can fall back to it. It must be set before any
        /// ShotListViewModel is created, because the view model copies it in a field initializer.
        /// </summary>
        public static string ShotListHomeURL { get; private set; }

		public override IEnumerable<IFeatureModule> GetModules()
        {
            return _featureModules;
        }

		public override void Initialize(IAppContextProvider provider)
		{
			base.Initialize(provider);
		    _featureSwitchContext = provider.GetContext<IFeatureSwitchAppContext>();
            _featureSwitchContext.RegisterFeature(FeatureName, false);
			_featureSwitchContext.OverrideEnabledState(FeatureName, false);

            _revulyticsAppContext = provider.GetContext<IAnalyticsAppContext>();

			var welcomeWindowAppContext = provider.GetContext<WPFCamtasia.Extensibility.Contexts.IWelcomeWindowAppContext>();
			var projectMetaDataContext = provider.GetContext<IProjectMetaDataAppContext>();
            var projectEventMonitorContext = provider.GetContext<IProjectEventMonitorContext>();

            ShotListHomeURL = provider.GetContext<IRedirectUrlContext>().GetRedirectUrl(UrlLauncherTarget.ShotList);

            ShotListViewModel viewModel = new ShotListViewModel();
            var shotListWindowProvider = new ShotListWindowProvider(viewModel);
            var selectedShotListMonitor = new ExistingShotListMonitor(viewModel, projectEventMonitorContext, projectMetaDataContext); 
		    // Constructing the object is all that is needed, since its constructor passes itself
		    // to the window provider, which attaches it to the browser for page scripts.
		    var scriptingObject = new ShotListScriptingObject(shotListWindowProvider, projectMetaDataContext, welcomeWindowAppContext, selectedShotListMonitor);
            var shotListResources = new ShotListResources();
            shotListResources.InitializeComponent();

            // The as-cast gives null if the resource is missing or is not a ControlTemplate. The
            // same template is shared by the welcome and timeline buttons.
            var glyphControlTemplate = shotListResources[glyphName] as ControlTemplate;

            string label = Resources.IDS_Shotlist_New_Video_Guide;

            var welcomeWindowModule = new WelcomeWindowShotListLauncherButtonModule(shotListWindowProvider, welcomeWindowAppContext, _revulyticsAppContext, 2, label, glyphName, glyphControlTemplate);
            var helpMenuModule = new ShotListHelpMenuModule(_revulyticsAppContext, shotListWindowProvider);
            var timelineModule = new TimelineShotListLauncherButtonModule(shotListWindowProvider, _revulyticsAppContext, Resources.IDS_ShotList_Open_Existing_Video_Guide, glyphName, glyphControlTemplate);

            selectedShotListMonitor.OnShotListProjectStateUpdated += helpMenuModule.SetUseAlternateMenuItemIfPossible;
            selectedShotListMonitor.OnShotListProjectStateUpdated += shotListWindowProvider.ProjectStateUpdatedHandler;
            selectedShotListMonitor.OnShotListProjectStateUpdated += timelineModule.ProjectStateUpdatedHandler;

			_featureModules = new IFeatureModule[] { welcomeWindowModule, helpMenuModule, timelineModule };
		}

        public override bool IsEnabled => false;

        public override string Name => FeatureName;
    }
}
