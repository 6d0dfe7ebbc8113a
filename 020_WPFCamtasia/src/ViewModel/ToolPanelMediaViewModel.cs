/*
 * Coordinates the tool panel's media area, whose three tabs are backed by the media bin, asset
 * service categories and library view models passed to the constructor. Tab changes arrive two
 * ways: tool switcher events call ShowToolMode, and bindings set CurrentMediaBinTab. Both paths
 * funnel into SelectMediaBinTab, which stores the tab and reports it to analytics only for user
 * actions. Tab tooltips are rebuilt on each read from the advanced-tooltip setting and the
 * shortcut provider, and a change to either raises notifications so bound views read them again.
 * Initialize prepares the asset service categories only when that tab is enabled, and CleanUp
 * releases child view models.
 */
using FeatureSwitching;
using InteropDependencies;
using InteropDependencies.ExternalWebAccess;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Input;
using WPFCamtasia.Library;
using WPFCamtasia.MediaBin;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.AssetService;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Events;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Shortcuts;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.DeploymentTool;
using HelpTopics = InteropDependencies.ExternalWebAccess.HelpTopics;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;
using ToolMode = InteropDependencies.ToolMode;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// Media/Library view model used by the tool panel.
    /// </summary>
    public class ToolPanelMediaViewModel : ViewModelBase, IToolPanelMediaViewModel
    {
        private readonly IEventAggregator _eventAggregator = null;

        private readonly IEditorConfig _editorConfig = null;
        private readonly IShortcutProvider _shortcutProvider = null;
        private readonly IAssetServiceAnalyticsEventTracker _assetServiceAnalyticsEventTracker = null;
        private readonly IToolSwitcher _toolSwitcher = null;
        private readonly ICamtasiaFeatureManager _featureManager = null;
        private readonly IDeploymentSwitchProvider _deploymentSwitchProvider = null;
        private readonly IUrlLauncherGate _urlLauncherGate = null;

        #region Properties

        public IMediaBinViewModel MediaBinViewModel { get; private set; } = null;
        public AssetServiceCategoriesViewModel AssetServiceCategoriesViewModel { get; private set; } = null;
        public ILibraryViewModel LibraryViewModel { get; private set; } = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Every dependency is required; a null one throws ArgumentNullException before any event
        /// handler is attached.
        /// </summary>
        public ToolPanelMediaViewModel(
            IEventAggregator eventAggregator,
            IMediaBinViewModel mediaBinViewModel,
            AssetServiceCategoriesViewModel assetServiceCategoriesViewModel,
            ILibraryViewModel libraryViewModel,
            IEditorConfig editorConfig,
            IShortcutProvider shortcutProvider,
            IAssetServiceAnalyticsEventTracker assetServiceAnalyticsEventTracker,
            IToolSwitcher toolSwitcher,
            ICamtasiaFeatureManager featureManager,
            IDeploymentSwitchProvider deploymentSwitchProvider,
            IUrlLauncherGate urlLauncherGate)
        {
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

            MediaBinViewModel = mediaBinViewModel ?? throw new ArgumentNullException(nameof(mediaBinViewModel));
            AssetServiceCategoriesViewModel = assetServiceCategoriesViewModel ?? throw new ArgumentNullException(nameof(assetServiceCategoriesViewModel));
            LibraryViewModel = libraryViewModel ?? throw new ArgumentNullException(nameof(libraryViewModel));

            _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
            _shortcutProvider = shortcutProvider ?? throw new ArgumentNullException(nameof(shortcutProvider));
            _assetServiceAnalyticsEventTracker = assetServiceAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(assetServiceAnalyticsEventTracker));
            _toolSwitcher = toolSwitcher ?? throw new ArgumentNullException(nameof(toolSwitcher));
            _featureManager = featureManager ?? throw new ArgumentNullException(nameof(featureManager));
            _deploymentSwitchProvider = deploymentSwitchProvider ?? throw new ArgumentNullException(nameof(deploymentSwitchProvider));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));

            // The event arguments carry both the requested mode and the kind of request, and both
            // are forwarded so SelectMediaBinTab can tell user actions from other switches when
            // deciding on analytics.
            _toolSwitcher.OnShowToolMode += (_, args) => ShowToolMode(args.ToolModeToShow, args.ToolModeChangeRequest);
            _editorConfig.GeneralConfig.ShowAdvancedToolTipsChanged += GeneralConfig_ShowAdvancedToolTipsChanged;
            _shortcutProvider.ShortcutsChanged += OnShortcutsChanged;

            // Called once here to raise the tooltip change notifications straight away, through
            // the same path that later shortcut changes take.
            OnShortcutsChanged(this, EventArgs.Empty);
        }

        #endregion

        #region Initialize and CleanUp

        public void Initialize()
        {
            // The deployment switch is read at call time. When the asset service is hidden its
            // categories are not initialized here, although CleanUp still calls their CleanUp.
            if (ShowAssetService)
            {
                AssetServiceCategoriesViewModel.Initialize();
            }
        }

        public void CleanUp()
        {
            MediaBinViewModel.CleanUp();
            AssetServiceCategoriesViewModel.CleanUp();
        }

        #endregion

        #region Handle Tab Selection Requests

        private MediaBinTab _currentMediaBinTab;
        public MediaBinTab CurrentMediaBinTab
        {
            get { return _currentMediaBinTab; }
            // A set from a binding counts as a user action, so choosing a tab in the view is
            // reported to analytics; the backing field is only written inside SelectMediaBinTab.
            set { SelectMediaBinTab(value, ToolModeChangeRequest.UserAction); }
        }

        /// <summary>
        /// <para>This should only be called from ShowToolMode or CurrentMediaBinTab Setter!
        /// This prevents the MediaBin or <see cref="LibraryViewModel"/> from being invalidly displayed
        /// and allows CurrentMediaBinTab to retain a value that reflects the correct state.</para>
        /// 
        /// <para>Call this when you need to change tab as a result of a user action</para>
        /// </summary>
        private void SelectMediaBinTab(ToolMode toolMode, ToolModeChangeRequest toolModeChangeRequest)
        {
            // Maps a tool mode to its tab. AssetService is ignored while the deployment switch
            // hides that tab, and any other mode falls through every branch; in both cases
            // CurrentMediaBinTab keeps its previous value. Example: ShowToolMode(AssetService,
            // UserAction) with ShowAssetService false changes nothing and reports nothing.
            if (toolMode == ToolMode.MediaBin)
            {
                SelectMediaBinTab(MediaBinTab.MediaBin, toolModeChangeRequest);
            }
            else if (toolMode == ToolMode.AssetService && ShowAssetService)
            {
                SelectMediaBinTab(MediaBinTab.AssetService, toolModeChangeRequest);
            }
            else if (toolMode == ToolMode.Libraries)
            {
                SelectMediaBinTab(MediaBinTab.Library, toolModeChangeRequest);
            }
        }

        private void SelectMediaBinTab(MediaBinTab mediaBinTab, ToolModeChangeRequest toolModeChangeRequest)
        {
            // SetProperty stores the tab and raises CurrentMediaBinTab's change notification. The
            // analytics branch below does not depend on whether the value actually changed, so
            // re-selecting the current tab by user action is still reported.
            SetProperty(ref _currentMediaBinTab, mediaBinTab, () => CurrentMediaBinTab);

            if (toolModeChangeRequest == ToolModeChangeRequest.UserAction)
            {
                if (mediaBinTab == MediaBinTab.MediaBin)
                {
                    _assetServiceAnalyticsEventTracker.ClickedMediaBinTab();
                }
                else if (mediaBinTab == MediaBinTab.AssetService)
                {
                    _assetServiceAnalyticsEventTracker.ClickedAssetServiceTab();
                }
                else if (mediaBinTab == MediaBinTab.Library)
                {
                    _assetServiceAnalyticsEventTracker.ClickedLibraryTab();
                }
            }
        }

        public void ShowToolMode(ToolMode toolMode, ToolModeChangeRequest toolModeChangeRequest)
        {
            // Modes other than these three leave the tab untouched. The tool-mode overload of
            // SelectMediaBinTab would ignore them too, so this check only skips a call that would
            // do nothing.
            if (toolMode == ToolMode.MediaBin ||
                toolMode == ToolMode.Libraries ||
                toolMode == ToolMode.AssetService)
            {
                SelectMediaBinTab(toolMode, toolModeChangeRequest);
            }
        }

        #endregion

        #region Manage tooltips and online help

        private void OnShortcutsChanged(object sender, EventArgs e)
        {
            UpdateToolTips();
        }

        private void GeneralConfig_ShowAdvancedToolTipsChanged(object sender, EventArgs e)
        {
            UpdateToolTips();
        }
        /// <summary>
        /// Determines whether or not to show the asset service tab
        /// </summary>
        public bool ShowAssetService => _deploymentSwitchProvider.ShowAssetService();

        private void UpdateToolTips()
        {
            // The tooltip properties have no backing fields and are rebuilt on each read. Raising
            // these names is what makes bound views pick up a new shortcut or advanced-tooltip
            // setting, so the strings must match the property names exactly.
            OnPropertyChanged("MediaBinTabToolTip");
            OnPropertyChanged("AssetServiceTabToolTip");
            OnPropertyChanged("LibraryTabToolTip");
        }

        public string MediaBinTabToolTip => ToolTipHelper.GetToolTipForMediaTools(ToolMode.MediaBin, _editorConfig.GeneralConfig.ShowAdvancedToolTips, _shortcutProvider);
        public string AssetServiceTabToolTip => ToolTipHelper.GetToolTipForMediaTools(ToolMode.AssetService, _editorConfig.GeneralConfig.ShowAdvancedToolTips, _shortcutProvider);
        public string LibraryTabToolTip => ToolTipHelper.GetToolTipForMediaTools(ToolMode.Libraries, _editorConfig.GeneralConfig.ShowAdvancedToolTips, _shortcutProvider);

        /// <summary>
        /// Help topics depend only on the tool mode, so UpdateToolTips does not raise notifications
        /// for them.
        /// </summary>
        public HelpTopics MediaBinTabHelpTopic => ToolTipHelper.GetHelpTopicForMediaTools(ToolMode.MediaBin);
        public HelpTopics AssetServiceTabHelpTopic => ToolTipHelper.GetHelpTopicForMediaTools(ToolMode.AssetService);
        public HelpTopics LibraryTabHelpTopic => ToolTipHelper.GetHelpTopicForMediaTools(ToolMode.Libraries);

        private ICommand _onlineHelpCommand;
        /// <summary>
        /// This command is called by the OnlineHelpLink and this triggers the display of the online help corresponding to the
        /// HelpTopic
        /// </summary>
        public ICommand OnlineHelpCommand
        {
            get
            {
                // Created once on first read. Its can-execute always returns true, and the
                // HelpTopics command parameter from the binding is passed straight to
                // LaunchOnlineHelp.
                return _onlineHelpCommand
                    ?? (_onlineHelpCommand = new RelayCommand<HelpTopics>(LaunchOnlineHelp, HelpTopics => true));
            }
        }

        public void LaunchOnlineHelp(HelpTopics helpTopic)
        {
            // Forwards the topic unchanged to the URL launcher gate, which opens the matching
            // online help.
            _urlLauncherGate.LaunchOnlineHelp(helpTopic);
        }
        #endregion
    }
}
