/*
 * Backs the program preferences page. It loads general editor settings from the native config and
 * the editor config into bindable properties, and ProgramChoicesFromUI hands the edited values
 * back as a PreferencesProgramProperties. When the deployment hides the asset service, the
 * constructor trims the starting-tab choices before running LoadProgramSettings. In that case
 * loading also redirects a stored asset tab to cursor effects. The theme index read at load is
 * remembered, so the view can show a restart notice once the user picks a different theme. Turning
 * usage data off is reported to analytics as soon as it happens, and two commands open the
 * usage-data info page and the project recovery folder.
 */
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.ExternalWebAccess;
using CamtasiaGeneration.Analytics;
using InteropDependencies.Registry;
using System.Collections.ObjectModel;
using System.Windows.Input;
using WPFCommonControls.Themes;
using WPFCommonFiles.DataTypes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using InteropDependencies.Preview;
using InteropDependencies.Animations;
using System;
using WPFSharedFiles.DeploymentTool;
using InterpolaterType = InteropDependencies.Animations.InterpolaterType;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;
using ToolMode = InteropDependencies.ToolMode;

namespace WPFCamtasia.Preferences
{
    public class PreferencesProgramViewModel : ViewModelBase
    {
        private readonly IUrlLauncherGate _UrlLauncherGate;
        private readonly InteropDependencies.Analytics.IAnalyticsGate _analyticsGate;
        private readonly IEditorInterop _EditorInterop;
        private readonly IEditorConfig _editorConfig;
        private readonly IDeploymentSwitchProvider _deploymentSwitchProvider;
        private ICommand? _UsageDataMoreInfoCommand;
        private bool _TransitionFullOverlap;
        private bool _AutoApplySmartFocus;
        private bool _AutoApplySmoothCursor;
        private bool _mirrorWaveform;
        private bool _showTimelineCursorIndicators;
        private bool _EnableAutoStitch;
        private bool _SendUsageData;
        private CanvasControlSize _CanvasControlSize;
        /// <summary>
        /// Theme index captured at load time; it is compared with _applicationThemeIndex to decide
        /// whether the restart message shows.
        /// </summary>
        private int _initialApplicationThemeIndex;
        private int _applicationThemeIndex;

        /// <summary>
        /// The property initializer runs before the constructor body, so this list is complete when
        /// the constructor removes the asset entries.
        /// </summary>
        public ObservableCollection<ToolMode> ToolModes { get; } =
        new ObservableCollection<ToolMode>()
        {
                ToolMode.kToolModeAssets,
                ToolMode.kToolModeAssetStore,
                ToolMode.kToolModeAssetStreaming,
                ToolMode.kToolModeCallouts,
                ToolMode.kToolModeTransitions,
                ToolMode.kToolModeCursorEffects
        };

        public PreferencesProgramViewModel(IUrlLauncherGate urlLauncherGate, InteropDependencies.Analytics.IAnalyticsGate analyticsGate, IEditorInterop editorInterop, IEditorConfig editorConfig, IDeploymentSwitchProvider deploymentSwitchProvider)
        {
            _UrlLauncherGate = urlLauncherGate;
            // Only the analytics gate and the deployment switch provider are null-checked; the
            // other dependencies are stored as given.
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
            _EditorInterop = editorInterop;
            _editorConfig = editorConfig;
            _deploymentSwitchProvider = deploymentSwitchProvider ?? throw new ArgumentNullException(nameof(deploymentSwitchProvider));

            OpenProjectRecoveryFolderCommand = new ActionCommand(OpenProjectRecoveryFolder);

            // The asset tabs are removed before settings load, so the list the view binds to does
            // not offer them when the service is hidden.
            if (!_deploymentSwitchProvider.ShowAssetService())
            {
                ToolModes.Remove(ToolMode.kToolModeAssets);
                ToolModes.Remove(ToolMode.kToolModeAssetStreaming);
            }

            LoadProgramSettings();
        }

        public void LoadProgramSettings()
        {
            TransitionFullOverlap = _EditorInterop.GetNativeConfigBoolValue(NativeConfigType.PrefMasterTransitionFullOverlapEnabled);
            AutoApplySmartFocus = _EditorInterop.GetNativeConfigBoolValue(NativeConfigType.PrefSmartFocusSmartZoomAutoApply);
            AutoApplySmoothCursor = _EditorInterop.GetNativeConfigBoolValue(NativeConfigType.PrefSmartFocusSmoothCursorAutoApply);
            EnableAutoStitch = _EditorInterop.GetNativeConfigBoolValue(NativeConfigType.PrefSmartFocusEnableAutoStitch);
            SendUsageData = _EditorInterop.GetNativeConfigBoolValue(NativeConfigType.PrefUsageSendData);
            // Enum values here and below are cast from the stored integers without validation.
            CanvasControlSize = (CanvasControlSize)_EditorInterop.GetNativeConfigIntValue(NativeConfigType.PrefCanvasOutputSize);
            ProjectRecoveryEnabled = _EditorInterop.GetNativeConfigBoolValue(NativeConfigType.PrefProjectRecoveryEnabled);
            // This goes through the ProjectRecoveryDuration setter, so a stored value of zero or
            // less is ignored. The previous value stays, which is 0 on first load.
            ProjectRecoveryDuration = _EditorInterop.GetNativeConfigIntValue(NativeConfigType.PrefProjectRecoveryDurationSeconds);
            Interpolator = (InterpolaterType)_EditorInterop.GetNativeConfigIntValue(NativeConfigType.PrefAnimationInterpolatorType);
            ToolMode = (ToolMode)_EditorInterop.GetNativeConfigIntValue(NativeConfigType.PrefStartingTabOption);

            // Example: with the asset service hidden and a stored starting tab of
            // kToolModeAssetStreaming, the tab becomes kToolModeCursorEffects, an entry still in
            // the trimmed ToolModes list.
            var shouldOverwriteToolMode = !_deploymentSwitchProvider.ShowAssetService() && (ToolMode == ToolMode.kToolModeAssets ||
                                                                                      ToolMode == ToolMode.kToolModeAssetStreaming);
            if (shouldOverwriteToolMode)
            {
                ToolMode = ToolMode.kToolModeCursorEffects;
            }

            // Waveform mirroring and the theme come from the editor config object rather than from
            // the native config.
            MirrorWaveform = _editorConfig.GeneralConfig.DrawDoubleSidedWaveforms;

            // The initial index is stored before the property is set, so
            // ShowApplicationThemeRestartMessage is false right after loading.
            _initialApplicationThemeIndex = _editorConfig.GeneralConfig.ApplicationThemeIndex;
            ApplicationThemeIndex = _initialApplicationThemeIndex;
            ShowTimelineCursorIndicators = _EditorInterop.GetNativeConfigBoolValue(NativeConfigType.PrefTimelineShowCursorIndicators);
        }

        /// <summary>
        /// Snapshots the current property values, including Interpolator and ToolMode; nothing is
        /// written back to the editor here.
        /// </summary>
        public PreferencesProgramProperties ProgramChoicesFromUI()
        {

            return new PreferencesProgramProperties
            {
                TransitionFullOverlap = TransitionFullOverlap,
                AutoApplySmartFocus = AutoApplySmartFocus,
                AutoApplySmoothCursor = AutoApplySmoothCursor,
                MirrorWaveform = MirrorWaveform,
                EnableAutoStitch = EnableAutoStitch,
                SendUsageData = SendUsageData,
                CanvasControlSize = CanvasControlSize,
                ProjectRecoveryEnabled = ProjectRecoveryEnabled,
                ProjectRecoveryDuration = ProjectRecoveryDuration,
                InterpolaterType = Interpolator,
                ToolMode = ToolMode,
                ShowTimelineCursorIndicators = ShowTimelineCursorIndicators,
                ApplicationThemeIndex = ApplicationThemeIndex,
            };
        }

        private void UsageDataMoreInfo()
        {
            _UrlLauncherGate.LaunchUsageDataMoreInfo();
        }

        public ICommand UsageDataMoreInfoCommand
        {
            get
            {
                // The command is created on first access and reused after that.
                if (_UsageDataMoreInfoCommand == null)
                {
                    _UsageDataMoreInfoCommand = new RelayCommand(UsageDataMoreInfo, CanRun);
                }
                return _UsageDataMoreInfoCommand;
            }
        }

        /// <summary>
        /// Always returns true, so the usage-data info command is always enabled.
        /// </summary>
        private bool CanRun()
        {
            return true;
        }

        public bool TransitionFullOverlap
        {
            get { return _TransitionFullOverlap; }
            set { SetProperty(ref _TransitionFullOverlap, value); }
        }

        /// <summary>
        /// A new collection is built on every read, in this fixed order.
        /// </summary>
        public ObservableCollection<InterpolaterType> InterpolatorTypes => new ObservableCollection<InterpolaterType>
        {
            InterpolaterType.kInterpolatorSine,
            InterpolaterType.kInterpolatorLinear,
            InterpolaterType.kInterpolatorAccelerate,
            InterpolaterType.kInterpolatorDecelerate,
            InterpolaterType.kInterpolatorStep
        };

        /// <summary>
        /// Auto-properties that LoadProgramSettings sets directly and ProgramChoicesFromUI reads
        /// back.
        /// </summary>
        public InterpolaterType Interpolator { get; set; }
        public ToolMode ToolMode { get; set; }

        public bool AutoApplySmartFocus
        {
            get { return _AutoApplySmartFocus; }
            set { SetProperty(ref _AutoApplySmartFocus, value); }
        }

        public bool AutoApplySmoothCursor
        {
            get { return _AutoApplySmoothCursor; }
            set { SetProperty(ref _AutoApplySmoothCursor, value); }
        }

        public bool MirrorWaveform
        {
            get { return _mirrorWaveform; }
            set { SetProperty(ref _mirrorWaveform, value); }
        }

        public bool ShowTimelineCursorIndicators
        {
            get => _showTimelineCursorIndicators;
            set => SetProperty(ref _showTimelineCursorIndicators, value);
        }

        public bool EnableAutoStitch
        {
            get { return _EnableAutoStitch; }
            set { SetProperty(ref _EnableAutoStitch, value); }
        }

        public bool SendUsageData
        {
            get { return _SendUsageData; }
            set
            {
                // Tracking runs only when SetProperty reports a change and the new value is false.
                // On load the field starts false, so a stored false causes no change and a stored
                // true is not tracked; loading never sends this event.
                if (SetProperty(ref _SendUsageData, value))
                {
                    //track change (turn off only)
                    if (!_SendUsageData)
                    {
                        _analyticsGate.Track(AnalyticsCategoryTypes.Settings, AnalyticsEventTypes.Toggled_Usage_Tracking);
                    }
                }
            }
        }

        /// <summary>
        /// Like InterpolatorTypes, this builds a fresh collection on each read.
        /// </summary>
        public ObservableCollection<CanvasControlSize> CanvasControlSizes => new ObservableCollection<CanvasControlSize>
        {
            CanvasControlSize.kCanvasControl_Medium,
            CanvasControlSize.kCanvasControl_Large,
            CanvasControlSize.kCanvasControl_XLarge
        };

        public CanvasControlSize CanvasControlSize
        {
            get { return _CanvasControlSize; }
            set { SetProperty(ref _CanvasControlSize, value); }
        }

        public int ApplicationThemeIndex
        {
            get => _applicationThemeIndex;
            set
            {
                // The restart flag depends on both indexes, so it is re-announced whenever the
                // selected theme actually changes. Example: loaded 2, user picks 0 and the message
                // shows; picking 2 again hides it.
                if (SetProperty(ref _applicationThemeIndex, value))
                {
                    OnPropertyChanged(nameof(ShowApplicationThemeRestartMessage));
                }
            }
        }

        /// <summary>
        /// Read from the shared theme switcher instance on each access.
        /// </summary>
        public ObservableCollection<ThemeDictionary> AvailableThemes => ApplicationThemeSwitcher.Instance.AvailableThemes;

        public bool ShowApplicationThemeRestartMessage => _applicationThemeIndex != _initialApplicationThemeIndex;
        /// <summary>
        /// Asks the editor on every read; the answer is not cached.
        /// </summary>
        public bool AllowSendUsageData { get { return _EditorInterop.IsAnalyticsAllowed(); } }

        #region Project recovery
        private bool _projectRecoveryEnabled;
        public bool ProjectRecoveryEnabled
        {
            get => _projectRecoveryEnabled;
            set => SetProperty(ref _projectRecoveryEnabled, value);
        }

        private int _projectRecoveryDuration;
        public int ProjectRecoveryDuration
        {
            get => _projectRecoveryDuration;
            set
            {
                // An equal value returns early without a notification.
                if (_projectRecoveryDuration == value)
                {
                    return;
                }

                // Example: while the value is 300, setting 0 or -30 leaves 300 and sends no
                // notification, while 600 is stored and notified.
                if (value <= 0)
                {
                    return;
                }

                _projectRecoveryDuration = value;
                OnPropertyChanged();
            }
        }

        private void OpenProjectRecoveryFolder()
        {
            _EditorInterop.OpenAutoSaveFolder();
        }

        public ICommand OpenProjectRecoveryFolderCommand { get; }

        #endregion
    }
}
