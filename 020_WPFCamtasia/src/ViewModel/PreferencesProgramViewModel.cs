/*
 * Presents the program-wide preferences for editing in a WPF view and collects the user's choices
 * back into a PreferencesProgramProperties object. The constructor removes the asset-service tool
 * modes when the deployment switch hides them, then loads every setting: most come from native
 * config through the INativeConfigGate cast of the editor interop, and the waveform and theme
 * values come from the editor config. Bindable properties hold the edited values until
 * ProgramChoicesFromUI takes a snapshot of them. Two cached commands open the usage-data info page
 * and the auto-save folder, and turning usage data off sends an analytics event.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using CamtasiaGeneration.Analytics;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.Animations;
using InteropDependencies.Analytics;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Preview;
using WPFCommonControls.Themes;
using WPFCommonFiles.DataTypes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using InteropDependencies.Registry;
using WPFSharedFiles.DeploymentTool;
using InterpolaterType = InteropDependencies.Animations.InterpolaterType;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;
using ToolMode = InteropDependencies.ToolMode;

namespace WPFCamtasia.ViewModel
{
    public class PreferencesProgramViewModel : ViewModelBase
    {
        /// <summary>
        /// The analytics gate and the deployment switch provider are checked for null and throw
        /// ArgumentNullException; the other dependencies are stored as given, and the constructor
        /// uses them right away through LoadProgramSettings.
        /// </summary>
        public PreferencesProgramViewModel( IUrlLauncherGate urlLauncherGate, IAnalyticsGate analyticsGate,
                                            IEditorInterop editorInterop, IEditorConfig editorConfig, IDeploymentSwitchProvider deploymentSwitchProvider )
        {
            _UrlLauncherGate = urlLauncherGate;
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException( nameof( analyticsGate ) );
            _EditorInterop = editorInterop;
            _editorConfig = editorConfig;
            _deploymentSwitchProvider = deploymentSwitchProvider ?? throw new ArgumentNullException( nameof(deploymentSwitchProvider) );

            // The ToolModes initializer runs before this body, so both asset-service modes are
            // already in the list when they are removed.
            if( !_deploymentSwitchProvider.ShowAssetService() )
            {
                ToolModes.Remove( ToolMode.AssetService );
                ToolModes.Remove( ToolMode.AssetServiceAssistant);
            }

            // Loading runs last, after ToolModes is trimmed, so the fallback in
            // LoadProgramSettings agrees with the list the view shows.
            LoadProgramSettings();
        }

        /// <summary>
        /// Reads each setting into its property through the property setters, so bound views
        /// receive change notifications and the setter rules apply, such as the AutoSaveDuration
        /// guard. It can be called again to discard unsaved edits.
        /// </summary>
        public void LoadProgramSettings()
        {
            TransitionFullOverlap = ((INativeConfigGate)_EditorInterop).GetNativeConfigBoolValue( NativeConfigType.BTransitionFullOverlap );
            AutoApplySmartFocus = ((INativeConfigGate)_EditorInterop).GetNativeConfigBoolValue( NativeConfigType.BAutoApplySmartFocus );
            LockSmartFocusToMaxScale = ((INativeConfigGate)_EditorInterop).GetNativeConfigBoolValue( NativeConfigType.BLockSmartFocusToMaxScale );
            EnableAutoStitch = ((INativeConfigGate)_EditorInterop).GetNativeConfigBoolValue( NativeConfigType.BEnableAutoStitch );
            SendUsageData = ((INativeConfigGate)_EditorInterop).GetNativeConfigBoolValue(NativeConfigType.keyAnalyticsAllowed);
            // Stored integers are cast straight to enums with no range check, so a value with no
            // matching member is kept as it is.
            CanvasControlSize = (CanvasControlSize)((INativeConfigGate)_EditorInterop).GetNativeConfigIntValue(NativeConfigType.CanvasControlSize);
            AutoSaveEnabled = ((INativeConfigGate)_EditorInterop).GetNativeConfigBoolValue( NativeConfigType.AutoSaveEnabled );
            // The setter ignores values of zero or less, so a stored 0 leaves AutoSaveDuration at
            // its previous value, which is 0 on the first load.
            AutoSaveDuration = ((INativeConfigGate)_EditorInterop).GetNativeConfigIntValue( NativeConfigType.AutoSaveDurationMinutes);
            Interpolator = (InterpolaterType)((INativeConfigGate)_EditorInterop).GetNativeConfigIntValue( NativeConfigType.InterpolaterType );
            ToolMode = (ToolMode)((INativeConfigGate)_EditorInterop).GetNativeConfigIntValue( NativeConfigType.ToolMode );
            AllowWhisperTranscription = ((INativeConfigGate)_EditorInterop).GetNativeConfigBoolValue( NativeConfigType.bKeyAIAllowWhisperTranscription );

            // When the asset service is hidden, a stored asset-service mode has no entry in
            // ToolModes. It is replaced with zoomNPan so the selection is always an item in the
            // list.
            if( !_deploymentSwitchProvider.ShowAssetService() &&
                ( ToolMode == ToolMode.AssetService || ToolMode == ToolMode.AssetServiceAssistant ) )
            {
                ToolMode = ToolMode.zoomNPan;
            }

            MirrorWaveform = _editorConfig.GeneralConfig.DrawDoubleSidedWaveforms;
            // The initial index must be set before ApplicationThemeIndex. Then the restart flag
            // compares equal values and is false right after loading.
            _initialApplicationThemeIndex = _editorConfig.GeneralConfig.ApplicationThemeIndex;
            ApplicationThemeIndex = _initialApplicationThemeIndex;
            ShowTimelineCursorIndicators = ((INativeConfigGate)_EditorInterop).GetNativeConfigBoolValue( NativeConfigType.ShowTimelineCursor );
        }

        /// <summary>
        /// Copies the current property values into a new properties object and writes nothing back
        /// to config itself.
        /// </summary>
        public PreferencesProgramProperties ProgramChoicesFromUI()
        {
            PreferencesProgramProperties properties = new PreferencesProgramProperties
                                                      {
                                                          TransitionFullOverlap = TransitionFullOverlap,
                                                          AutoApplySmartFocus = AutoApplySmartFocus,
                                                          LockSmartFocusToMaxScale = LockSmartFocusToMaxScale,
                                                          MirrorWaveform = MirrorWaveform,
                                                          EnableAutoStitch = EnableAutoStitch,
                                                          SendUsageData = SendUsageData,
                                                          CanvasControlSize = CanvasControlSize,
                                                          AutoSaveEnabled = AutoSaveEnabled,
                                                          AutoSaveDuration = AutoSaveDuration,
                                                          InterpolaterType = Interpolator,
                                                          ToolMode = this.ToolMode,
                                                          ShowTimelineCursorIndicators = ShowTimelineCursorIndicators,
                                                          ApplicationThemeIndex = ApplicationThemeIndex,
                                                          AllowWhisperTranscription = AllowWhisperTranscription,
                                                      };
            return properties;
        }

        private void UsageDataMoreInfo()
        {
            _UrlLauncherGate.LaunchUsageDataMoreInfo();
        }

        /// <summary>
        /// Contains six modes. The constructor removes the two asset-service modes when the
        /// deployment switch hides them, which leaves four.
        /// </summary>
        public ObservableCollection<ToolMode> ToolModes { get; } = new ObservableCollection<ToolMode>
        {
            ToolMode.AssetService,
            ToolMode.Marker,
            ToolMode.AssetServiceAssistant,
            ToolMode.Props,
            ToolMode.ArrowKeyEdit,
            ToolMode.zoomNPan,
        };

        #region Properties for binding to the specific view

        public ICommand UsageDataMoreInfoCommand
        {
            get
            {
                // Created on first read and then reused; its can-execute check always returns
                // true.
                return _UsageDataMoreInfoCommand ?? (_UsageDataMoreInfoCommand = new RelayCommand( UsageDataMoreInfo,
                                                                                                   () => { return true; } ));
            }
        }

        public bool TransitionFullOverlap
        {
            get { return _TransitionFullOverlap; }
            set { SetProperty( ref _TransitionFullOverlap, value ); }
        }

        /// <summary>
        /// Expression-bodied, so every read builds a new collection with the same five items.
        /// </summary>
        public ObservableCollection<InterpolaterType> InterpolatorTypes => new ObservableCollection<InterpolaterType>
            {
                InterpolaterType.Linear,
                InterpolaterType.EaseIn,
                InterpolaterType.EaseOut,
                InterpolaterType.EaseBoth,
                InterpolaterType.Instantaneous
            };

        /// <summary>
        /// A plain auto-property: assigning it raises no property-changed notification, unlike the
        /// SetProperty-backed properties.
        /// </summary>
        public InterpolaterType Interpolator { get; set; }

        public ToolMode ToolMode { get; set; }

        public bool AutoApplySmartFocus
        {
            get { return _AutoApplySmartFocus; }
            set { SetProperty( ref _AutoApplySmartFocus, value ); }
        }

        public bool LockSmartFocusToMaxScale
        {
            get { return _LockSmartFocusToMaxScale; }
            set { SetProperty( ref _LockSmartFocusToMaxScale, value ); }
        }

        public bool MirrorWaveform
        {
            get { return _mirrorWaveform; }
            set { SetProperty( ref _mirrorWaveform, value ); }
        }

        public bool ShowTimelineCursorIndicators
        {
            get { return _showTimelineCursorIndicators; }
            set { SetProperty( ref _showTimelineCursorIndicators, value ); }
        }

        public bool EnableAutoStitch
        {
            get { return _EnableAutoStitch; }
            set { SetProperty( ref _EnableAutoStitch, value ); }
        }

        public bool SendUsageData
        {
            get { return _SendUsageData; }

            set
            {
                // The event is tracked only when SetProperty reports a change and the new value is
                // false. Going from true to false sends it once; setting false again, or setting
                // true, sends nothing.
                if( SetProperty( ref _SendUsageData, value ) && !_SendUsageData )
                {
                    _analyticsGate.Track( AnalyticsCategoryTypes.ProgramPreferences, AnalyticsEventTypes.UsageDataTurningOff );
                }
            }
        }

        public bool AllowWhisperTranscription
        {
            get { return _allowWhisperTranscription; }
            set { SetProperty( ref _allowWhisperTranscription, value ); }
        }

        /// <summary>
        /// Each read returns a new collection of the three sizes, in order from Large to Small.
        /// </summary>
        public ObservableCollection<CanvasControlSize> CanvasControlSizes => new ObservableCollection<CanvasControlSize>
        {
            CanvasControlSize.Large,
            CanvasControlSize.Medium,
            CanvasControlSize.Small
        };

        public CanvasControlSize CanvasControlSize
        {
            get { return _CanvasControlSize; }
            set { SetProperty( ref _CanvasControlSize, value ); }
        }

        public int ApplicationThemeIndex
        {
            get { return _applicationThemeIndex; }

            set
            {
                // The restart flag depends on this index, so its notification is raised only when
                // the index actually changes.
                if( SetProperty( ref _applicationThemeIndex, value ) )
                {
                    OnPropertyChanged( nameof( ShowApplicationThemeRestartMessage ) );
                }
            }
        }

        public ObservableCollection<ThemeDictionary> AvailableThemes => ApplicationThemeSwitcher.Instance.AvailableThemes;

        /// <summary>
        /// True only while the selected theme differs from the one loaded. For example, loaded 0
        /// and selected 1 gives true; selecting 0 again gives false.
        /// </summary>
        public bool ShowApplicationThemeRestartMessage => _applicationThemeIndex != _initialApplicationThemeIndex;

        /// <summary>
        /// Queried from the editor interop on every read, not cached.
        /// </summary>
        public bool AllowSendUsageData => _EditorInterop.IsAnalyticsAllowed();

        public bool AutoSaveEnabled
        {
            get { return _AutoSaveEnabled; }
            set { SetProperty( ref _AutoSaveEnabled, value ); }
        }

        public int AutoSaveDuration
        {
            get { return _AutoSaveDuration; }

            set
            {
                // Equal values return early with no notification, and zero or negative values are
                // dropped silently. For example, from 5, setting -3 leaves 5 and setting 10 stores
                // 10 and notifies.
                if( _AutoSaveDuration == value )
                {
                    return;
                }

                if( value <= 0 )
                {
                    return;
                }

                _AutoSaveDuration = value;
                OnPropertyChanged( nameof( AutoSaveDuration ) );
            }
        }

        private void OpenAutoSaveFolder()
        {
            _EditorInterop.OpenAutoSaveFolder();
        }

        public ICommand OpenAutoSaveFolderCommand
        {
            get
            {
                // Built lazily like UsageDataMoreInfoCommand and always executable.
                return _openAutoSaveFolderCommand ?? (_openAutoSaveFolderCommand = new RelayCommand( OpenAutoSaveFolder,
                                                                                                     () => { return true; } ));
            }
        }

        #endregion

        #region members

        private readonly IUrlLauncherGate _UrlLauncherGate;
        private readonly IAnalyticsGate _analyticsGate;
        private readonly IEditorInterop _EditorInterop;
        private readonly IEditorConfig _editorConfig;
        private readonly IDeploymentSwitchProvider _deploymentSwitchProvider;

        private ICommand _UsageDataMoreInfoCommand;

        private bool _TransitionFullOverlap;
        private bool _AutoApplySmartFocus;
        private bool _LockSmartFocusToMaxScale;
        private bool _mirrorWaveform;
        private bool _showTimelineCursorIndicators;
        private bool _EnableAutoStitch;
        private bool _SendUsageData;
        private bool _allowWhisperTranscription;
        private CanvasControlSize _CanvasControlSize;

        /// <summary>
        /// Theme index captured at load time; ShowApplicationThemeRestartMessage compares the
        /// current index against it.
        /// </summary>
        private int _initialApplicationThemeIndex;
        private int _applicationThemeIndex;
        private bool _AutoSaveEnabled;
        private int _AutoSaveDuration;
        private ICommand _openAutoSaveFolderCommand;

        #endregion // members
    }
}
