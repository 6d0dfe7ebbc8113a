/*
 * Backs a window that previews a recording and applies quick edits before handing the media on.
 * One of three CreateProject* methods stores the initiator and the media, asks the gate to build a
 * project, and on success calls Initialize. Initialize builds the tool list, loads saved
 * selections and picks the first enabled tool. Playback runs both ways: commands and the
 * PreviewTime setter push play, pause and seek to the gate, while gate events post play state and
 * time back through the dispatcher, and _updateFromModel marks time updates that must not seek
 * again. Most members read _bridgeInitiator, so a CreateProject* call must come before them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using FeatureSwitching;
using InteropDependencies;
using InteropDependencies.Bridge;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Timeline;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Production;
using WPFCommonFiles.UI;
using WPFCommonControls.AttachedBehaviors;
using WPFCommonControls.ExtensionMethods;
using WPFSharedFiles.Performance;
using WPFSharedFiles.Services;
using WPFSharedFiles.Wrappers;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using static NeverTranslateNS.NeverTranslateClass;
using HelpTopics = InteropDependencies.ExternalWebAccess.HelpTopics;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;

namespace WPFCommonFiles.Bridge
{
    public class BridgeViewModel : BindableBase, IBridgeViewModel, IManagedConfigProvider
    {
        private readonly IBridgeGate _bridgeGate;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly IDispatcherService _dispatcherService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IBridgeDialogDisplayer _bridgeDialogDisplayer;
        private readonly IBridgeItemsFactory _bridgeItemsFactory;
        private readonly IBridgeAnalyticsEventTracker _analyticsTracker;
        private readonly IBridgeDelegator _bridgeDelegator;
        private readonly IBridgeSelector _bridgeSelector;
        private readonly IProductionProjectProvider _productionProjectProvider;
        /// <summary>
        /// True only while the dispatched OnPlayTimeChanged callback assigns PreviewTime, so the
        /// setter skips its pause-and-seek branch; without it every reported tick would seek the
        /// gate back to the time it had just reported and stop playback.
        /// </summary>
        private volatile bool _updateFromModel;
        /// <summary>
        /// Holds the single media file, or the shared folder when both multi-file inputs sit in the
        /// same folder; failure handling, cleanup and the performance label all use it.
        /// </summary>
        private string _mediaFilePath;
        /// <summary>
        /// Set by each CreateProject* call and dereferenced without null checks by Initialize, the
        /// Is* properties, saving, cancelling and start-over.
        /// </summary>
        private IBridgeInitiator _bridgeInitiator;
        /// <summary>
        /// Set only by CreateProjectFromRevMedia; file-based projects keep whatever value it
        /// already held when the media is handed to the initiator.
        /// </summary>
        private ObjectId _mediaId;
        /// <summary>
        /// Starts empty so bindings have a collection before any tool is chosen; later it is
        /// replaced as a whole, not mutated.
        /// </summary>
        private ObservableCollection<IBridgeItemViewModel> _bridgeToolItems = new ObservableCollection<IBridgeItemViewModel>();

        public ICamtasiaFeatureManager CamtasiaFeatureManager { get; private set; }
        public ShareManager ShareManager { get; }
        public IEditorConfig Config { get; }
        public IEnumerable<BridgeTool> BridgeTools { get; private set; }
        public DelegateCommand RevMediaOutputCommand { get; }
        public DelegateCommand UnpackedMediaOutputCommand { get; }

        public BridgeViewModel(IBridgeGate bridgeGate,
            ShareManager shareManager,
            IProductionProjectProvider ProductionProjectProvider,
            IUrlLauncherGate urlLauncherGate,
            IDispatcherService dispatcherService,
            IEventAggregator eventAggregator,
            IBridgeDialogDisplayer bridgeDialogDisplayer,
            IBridgeItemsFactory bridgeItemsFactory,
            IBridgeAnalyticsEventTracker analyticsTracker,
            IBridgeDelegator bridgeDelegator,
            IEditorConfig editorConfig,
            ICamtasiaFeatureManager camtasiaFeatureManager,
            IBridgeSelector bridgeSelector)
        {
            // Every dependency is required; a null argument throws here rather than failing later
            // inside a command or event handler.
            _bridgeGate = bridgeGate ?? throw new ArgumentNullException(nameof(bridgeGate));
            ShareManager = shareManager ?? throw new ArgumentNullException(nameof(shareManager));
            _productionProjectProvider = ProductionProjectProvider ?? throw new ArgumentNullException(nameof(ProductionProjectProvider));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _bridgeDialogDisplayer = bridgeDialogDisplayer ?? throw new ArgumentNullException(nameof(bridgeDialogDisplayer));
            _bridgeItemsFactory = bridgeItemsFactory ?? throw new ArgumentNullException(nameof(bridgeItemsFactory));
            _analyticsTracker = analyticsTracker ?? throw new ArgumentNullException(nameof(analyticsTracker));
            _bridgeDelegator = bridgeDelegator ?? throw new ArgumentNullException(nameof(bridgeDelegator));
            _bridgeSelector = bridgeSelector ?? throw new ArgumentNullException(nameof(bridgeSelector));
            CamtasiaFeatureManager = camtasiaFeatureManager ?? throw new ArgumentNullException(nameof(camtasiaFeatureManager));
            Config = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));

            TogglePlayPauseCommand = new DelegateCommand(TogglePlayPause);
            EditInCamtasiaCommand = new DelegateCommand(RevEditInCamtasia);
            ShareButtonCommand = new DelegateCommand(PrepareToShare);
            OnlineHelpCommand = new DelegateCommand<HelpTopics?>(LaunchOnlineHelp);
            StartOverCommand = new DelegateCommand(StartOver);
            RevCloseCommand = new DelegateCommand(RevClose);
            RevCancelCommand = new DelegateCommand(RevCancel);
            RevSaveCommand = new DelegateCommand(RevSave);
            // Both output commands share UpdateRevOutput and differ only in the output type they
            // pass.
            RevMediaOutputCommand = new DelegateCommand(() => { UpdateRevOutput(RevOutputType.RevMedia); });
            UnpackedMediaOutputCommand = new DelegateCommand(() => { UpdateRevOutput(RevOutputType.UnpackedMedia); });

            // The play state and time handlers post their work to the dispatcher; the high frame
            // rate handler runs on the raising thread and answers through its event args.
            _bridgeGate.PlayStateChanged += OnPlayStateChanged;
            _bridgeGate.PlayTimeChanged += OnPlayTimeChanged;
            _bridgeGate.HighFrameRateMediaAdded += OnHighFrameRateMediaAdded;
        }

        #region Rev Media Output

        /// <summary>
        /// Reads the setting straight from config and has no backing field, so UpdateRevOutput has
        /// to raise its change notification itself.
        /// </summary>
        public bool IsRevMediaOutput => Config.GeneralConfig.RevOutput == RevOutputType.RevMedia;

        /// <summary>
        /// Stores the choice in the shared config, closes popups held open by the attached
        /// behavior, then notifies bindings that IsRevMediaOutput may have changed.
        /// </summary>
        private void UpdateRevOutput(RevOutputType revOutput)
        {
            Config.GeneralConfig.RevOutput = revOutput;
            PopupStaysOpenOnClickBehavior.ClosePopupsIfNecessary(true);
            RaisePropertyChanged(nameof(IsRevMediaOutput));
        }
        #endregion Rev Media Output

        public void OnBridgeClosing()
        {
            // Reverses the FromBridge marking made in Initialize before the gate is told the
            // window is closing.
            _productionProjectProvider.ProjectFrom = ProductionProjectFrom.FromEditor;
            _bridgeGate.BridgeWindowClosing();
        }

        /// <summary>
        /// Handles only two statuses; any other failure status falls through with nothing done. For
        /// FailedCreatingProject, the Delete option cleans up the media, and any other dialog
        /// answer passes the file to the delegator for full editing instead.
        /// </summary>
        private void HandleFailureCreatingProject(BridgeCreateProjectStatus status, string mediaFilePath)
        {
            if (status == BridgeCreateProjectStatus.FailedLoadingMedia)
            {
                _bridgeInitiator.HandleFailureLoadingMedia(mediaFilePath);
            }
            if (status == BridgeCreateProjectStatus.FailedCreatingProject)
            {
                BridgeFailedCreatingProjectOption option = _bridgeDialogDisplayer.DisplayFailedCreatingProjectDialog(mediaFilePath);
                if (option == BridgeFailedCreatingProjectOption.Delete)
                {
                    _bridgeInitiator.Cleanup(mediaFilePath);
                }
                else
                {
                    _bridgeDelegator.EditInCamtasia(mediaFilePath);
                }
            }
        }

        /// <summary>
        /// Empty inputs fail before the gate is called, with FailedLoadingMedia reported against
        /// the screen path. The folder test is ordinal, so case differences count as different
        /// folders. Example: "C:\rec\s.mp4" and "C:\rec\c.mp4" leave _mediaFilePath as "C:\rec",
        /// while "C:\a\s.mp4" and "C:\b\c.mp4" leave it as the screen file.
        /// </summary>
        public bool CreateProjectFromMultiFiles(IBridgeInitiator bridgeInitiator, string screenFile, string cameraFile)
        {
            _bridgeInitiator = bridgeInitiator;
            _mediaFilePath = screenFile;

            if (String.IsNullOrEmpty(screenFile) || String.IsNullOrEmpty(cameraFile))
            {
                HandleFailureCreatingProject(BridgeCreateProjectStatus.FailedLoadingMedia, _mediaFilePath);
                return false;
            }

            if (Path.GetDirectoryName(screenFile).Equals(Path.GetDirectoryName(cameraFile), StringComparison.Ordinal))
            {
                _mediaFilePath = Path.GetDirectoryName(screenFile);
            }

            // Marks playback stopped before the new project replaces whatever was loaded.
            IsPlaying = false;

            BridgeCreateProjectStatus status = _bridgeGate.CreateProjectFromMultiFiles(screenFile, cameraFile);
            if (status != BridgeCreateProjectStatus.Success)
            {
                HandleFailureCreatingProject(status, _mediaFilePath);
                return false;
            }

            Initialize();
            return true;
        }

        public bool CreateProjectFromFile(IBridgeInitiator bridgeInitiator, string mediaFilePath)
        {
            _bridgeInitiator = bridgeInitiator;
            _mediaFilePath = mediaFilePath;
            IsPlaying = false;

            BridgeCreateProjectStatus status = _bridgeGate.CreateProject(mediaFilePath);
            if (status != BridgeCreateProjectStatus.Success)
            {
                HandleFailureCreatingProject(status, mediaFilePath);
                return false;
            }

            Initialize();
            return true;
        }

        /// <summary>
        /// Unlike the file-based variants, a failure here returns false without failure handling
        /// and leaves _mediaFilePath unchanged.
        /// </summary>
        public bool CreateProjectFromRevMedia(IBridgeInitiator bridgeInitiator, ObjectId mediaId)
        {
            _bridgeInitiator = bridgeInitiator;
            _mediaId = mediaId;
            IsPlaying = false;

            BridgeCreateProjectStatus status = _bridgeGate.CreateProjectFromRevMedia(mediaId);
            if (status != BridgeCreateProjectStatus.Success)
            {
                return false;
            }

            Initialize();
            return true;
        }

        /// <summary>
        /// Look, Layout and Background are enabled by visual media. When there is visual media but
        /// neither a screen nor a camera recording, a single enabled Effects tool is added;
        /// otherwise ScreenEffects and CameraEffects follow their own recordings. Filters needs a
        /// camera recording. Example: screen recording only gives Look, Layout, Background and
        /// ScreenEffects enabled, with CameraEffects and Filters disabled.
        /// </summary>
        public void Initialize()
        {
            _bridgeItemsFactory.Initialize();

            bool hasVisualMedia = _bridgeGate.HasVisualMedia();
            BridgeTools = new List<BridgeTool>
            {
                new BridgeTool(BridgeToolOption.Look, hasVisualMedia),
                new BridgeTool(BridgeToolOption.Layout, hasVisualMedia),
                new BridgeTool(BridgeToolOption.Background, hasVisualMedia),
            };

            bool hasScreenMedia = _bridgeGate.HasScreenRecording();
            bool hasCameraMedia = _bridgeGate.HasCameraRecording();
            bool isAudioOnly = (!hasScreenMedia && !hasCameraMedia) && hasVisualMedia;
            if (isAudioOnly)
            {
                BridgeTools = BridgeTools.Append(new BridgeTool(BridgeToolOption.Effects, isAudioOnly));
            }
            else
            {
                BridgeTools = BridgeTools.Append(new BridgeTool(BridgeToolOption.ScreenEffects, hasScreenMedia));
                BridgeTools = BridgeTools.Append(new BridgeTool(BridgeToolOption.CameraEffects, hasCameraMedia));
            }

            BridgeTools = BridgeTools.Append(new BridgeTool(BridgeToolOption.Filters, _bridgeGate.HasCameraRecording()));

            // Saved selections for this initiator are loaded before the first tool's selection is
            // initialized.
            _bridgeSelector.LoadSelections(_bridgeInitiator.InitiatorId);
            // Assigns the field instead of the BridgeTool setter, so the item refresh and selector
            // setup are repeated by hand in the else branch. When no tool is enabled it falls back
            // to the first tool and loads no items, leaving BridgeToolItems as it was.
            _bridgeTool = BridgeTools.FirstOrDefault(bt => bt.IsEnabled);
            if (_bridgeTool == null)
            {
                _bridgeTool = BridgeTools.First();
            }
            else
            {
                BridgeToolItems = _bridgeItemsFactory.GetBridgeItems(_bridgeTool.Option).ToObservableCollection();
                _bridgeSelector.InitializeSelection(_bridgeTool.Option);
            }

            // Marks the production project as coming from this window; OnBridgeClosing switches it
            // back to the editor.
            _productionProjectProvider.ProjectFrom = ProductionProjectFrom.FromBridge;
        }

        /// <summary>
        /// Attaches the gate's preview to the host window handle, then reads the duration and
        /// rewinds. Setting PreviewTime to 0 goes through the setter, so a change from a non-zero
        /// time issues Seek(0), while an unchanged 0 does nothing.
        /// </summary>
        public void CreatePreview(IntPtr hwndHost, int width, int height)
        {
            IsPlaying = false;

            _bridgeGate.InitializePreviewWin(hwndHost, width, height);
            Duration = _bridgeGate.Duration();
            PreviewTime = 0;
        }

        public void ResizePreview(int width, int height)
        {
            _bridgeGate.ResizePreviewWin(width, height);
        }

        public IntPtr GetPreviewCanvas()
        {
            return _bridgeGate.GetPreviewCanvas();
        }

        public void DestroyPreview()
        {
            _bridgeGate.DestroyPreviewWin();
        }

        private bool _isPlaying;

        public bool IsPlaying
        {
            get { return _isPlaying; }
            set { SetProperty(ref _isPlaying, value); }
        }

        public DelegateCommand TogglePlayPauseCommand { get; }
        /// <summary>
        /// Asks the gate for its real state instead of trusting the bound flag, so a stale
        /// IsPlaying cannot make the toggle do the opposite.
        /// </summary>
        private void TogglePlayPause()
        {
            if (_bridgeGate.IsPlaying())
            {
                _bridgeGate.Pause();
                IsPlaying = false;
            }
            else
            {
                _bridgeGate.Play();
                IsPlaying = true;
            }
        }

        private long _duration;

        /// <summary>
        /// Only CreatePreview sets it, from the gate; the PreviewTime setter compares against it to
        /// stop at the end.
        /// </summary>
        public long Duration
        {
            get { return _duration; }
            private set { SetProperty(ref _duration, value); }
        }

        private long _previewTime;

        public long PreviewTime
        {
            get { return _previewTime; }
            // Acts only when the value actually changes. A time past Duration always pauses
            // without seeking, even for model updates, and the value is still stored. Example with
            // Duration 1000: setting 1200 pauses; a user setting 500 during playback pauses and
            // then calls Seek(500); 500 arriving from OnPlayTimeChanged is only stored.
            set
            {
                if (SetProperty(ref _previewTime, value))
                {
                    if (_previewTime > Duration)
                    {
                        _bridgeGate.Pause();
                        IsPlaying = false;
                        return;
                    }

                    if (!_updateFromModel)
                    {
                        if (IsPlaying)
                        {
                            _bridgeGate.Pause();
                            IsPlaying = false;
                        }

                        _bridgeGate.Seek(_previewTime);

                    }

                }
            }
        }

        /// <summary>
        /// True for three initiator ids; RevClose uses it to choose between the start-over dialog
        /// and a direct cancel.
        /// </summary>
        public bool IsFromRecording => (_bridgeInitiator.InitiatorId == BridgeInitiatorId.Recorder ||
                                        _bridgeInitiator.InitiatorId == BridgeInitiatorId.Snagit ||
                                        _bridgeInitiator.InitiatorId == BridgeInitiatorId.Zoom);

        public bool IsFromMediaBin => (_bridgeInitiator.InitiatorId == BridgeInitiatorId.MediaBin);

        public bool IsFromTimeline => (_bridgeInitiator.InitiatorId == BridgeInitiatorId.Timeline);

        public DelegateCommand RevSaveCommand { get; }

        /// <summary>
        /// Analytics fire only for timeline-initiated sessions. The handoff is timed under the
        /// "RevSave" label, tagged with the file name of _mediaFilePath.
        /// </summary>
        private void RevSave()
        {
            if (_bridgeInitiator.InitiatorId == BridgeInitiatorId.Timeline)
            {
                _analyticsTracker.SaveRevMedia();
            }
            PerformanceTracker.Track(NeverTranslate("RevSave"), () =>
            {
                EditInCamtasia();
            }, Path.GetFileName(_mediaFilePath));
        }

        public DelegateCommand RevCancelCommand { get; }

        private void RevCancel()
        {
            CancelImpl(true);
        }

        public DelegateCommand RevCloseCommand { get; }

        /// <summary>
        /// Recording-originated sessions go through the start-over dialog, which the user can
        /// decline; all other sessions close and relaunch the initiator without asking.
        /// </summary>
        private void RevClose()
        {
            if (IsFromRecording)
            {
                StartOver();
            }
            else
            {
                CancelImpl(true);
            }
        }

        public DelegateCommand EditInCamtasiaCommand { get; }

        private void RevEditInCamtasia()
        {
            EditInCamtasia();
        }

        /// <summary>
        /// Order matters: selections for the current tools are persisted, the media id goes to the
        /// initiator, and only then is the window told to close.
        /// </summary>
        private void EditInCamtasia()
        {
            _bridgeSelector.SaveSelections(BridgeTools);
            _bridgeInitiator.EditInCamtasia(_mediaId);
            _eventAggregator.GetEvent<BridgeCloseEvent>().Publish();
        }

        private void OnPlayStateChanged(object sender, InteropDependencies.Playhead.PlayStateChangedEventArgs e)
        {
            // The value is copied out of the event args before being posted, so the queued lambda
            // captures only a bool.
            bool state = e.IsPlaying;
            _dispatcherService.BeginInvoke(() =>
            {
                IsPlaying = state;
            });
        }

        private void OnPlayTimeChanged(object sender, InteropDependencies.Playhead.PlayTimeChangedEventArgs e)
        {
            long time = e.Time;
            // Set and cleared inside the same dispatcher callback, so the flag is true only while
            // this one assignment runs through the setter.
            _dispatcherService.BeginInvoke(() =>
            {
                _updateFromModel = true;
                PreviewTime = time;
                _updateFromModel = false;
            });
        }

        private void OnHighFrameRateMediaAdded(object sender, HighFrameRateMessageEventArgs e)
        {
            bool rememberSelection = e.RememberSelection;
            // The dialog may change rememberSelection through ref; both answers are written back
            // to the mutable args so the raising code can read them after the handler returns.
            bool adjustEditingRate = _bridgeDialogDisplayer.ShowProjectFPSDialog(ref rememberSelection, e.PriorEditingRate, e.PotentialNewEditingRate);
            e.RememberSelection = rememberSelection;
            e.AdjustEditingRate = adjustEditingRate;
        }

        public DelegateCommand ShareButtonCommand { get; }

        private void PrepareToShare()
        {
            // Only pauses the gate; IsPlaying is not changed here.
            _bridgeGate.Pause();
        }

        public DelegateCommand<HelpTopics?> OnlineHelpCommand { get; }

        private void LaunchOnlineHelp(HelpTopics? helpTopic)
        {
            // The command parameter must carry a topic; a null parameter makes .Value throw
            // InvalidOperationException.
            _urlLauncherGate.LaunchOnlineHelp(helpTopic!.Value);
        }

        private BridgeTool _bridgeTool;

        public BridgeTool BridgeTool
        {
            get { return _bridgeTool; }
            // Reassigning the same tool does nothing. A new tool reloads its items from the
            // factory and initializes the selector for its option; a null value throws when Option
            // is read.
            set
            {
                if (SetProperty(ref _bridgeTool, value))
                {
                    BridgeToolItems = _bridgeItemsFactory.GetBridgeItems(_bridgeTool.Option).ToObservableCollection();
                    _bridgeSelector.InitializeSelection(_bridgeTool.Option);
                }
            }
        }

        public ObservableCollection<IBridgeItemViewModel> BridgeToolItems
        {
            get { return _bridgeToolItems; }
            private set { SetProperty(ref _bridgeToolItems, value); }
        }

        public DelegateCommand StartOverCommand { get; }
        /// <summary>
        /// Cancel leaves everything as it is. Any other choice closes and relaunches the initiator,
        /// and StartOverAndDelete then also cleans up _mediaFilePath, after the close.
        /// </summary>
        private void StartOver()
        {
            BridgeStartOverOption option = _bridgeDialogDisplayer.DisplayStartOverDialog();
            if (option == BridgeStartOverOption.Cancel)
            {
                return;
            }

            CancelImpl(true);

            if (option == BridgeStartOverOption.StartOverAndDelete)
            {
                _bridgeInitiator.Cleanup(_mediaFilePath);
            }
        }

        /// <summary>
        /// Timeline sessions record a cancel in analytics; every call publishes the close event,
        /// and the flag decides whether the initiator is restarted.
        /// </summary>
        private void CancelImpl(bool shouldLaunchInitiator)
        {
            if (_bridgeInitiator.InitiatorId == BridgeInitiatorId.Timeline)
            {
                _analyticsTracker.CancelRevMedia();
            }

            _eventAggregator.GetEvent<BridgeCloseEvent>().Publish();

            if (shouldLaunchInitiator)
            {
                _bridgeInitiator.StartOver();
            }
        }

        /// <summary>
        /// Save follows the RevSave path; any other answer closes without relaunching the
        /// initiator.
        /// </summary>
        public void WrapUpForNewBridge()
        {
            BridgeTerminateOption option = _bridgeDialogDisplayer.DisplayTerminateDialog();
            if (option == BridgeTerminateOption.Save)
            {
                RevSave();
            }
            else
            {
                CancelImpl(false);
            }
        }

        #region Tool Tips
        /// <summary>
        /// The tooltip strings fill resource format slots with fixed literals, and each *ToolTipVM
        /// getter builds a new TooltipPopupViewModel on every read.
        /// </summary>
        public string OpenInEditorToolTip =>
            string.Format(Resources.IDS_Bridge_Open_In_Camtasia_Tooltip, "Editor", "Camtasia Editor");

        public string StartOverToolTip =>
            string.Format(Resources.IDS_Bridge_Start_Over_Tooltip, "Camtasia Rev", "Camtasia Editor");

        public TooltipPopupViewModel BridgeStartOverToolTipVM => new TooltipPopupViewModel()
        {
            ToolTip = StartOverToolTip
        };

        public TooltipPopupViewModel BridgeShareToolTipVM => new TooltipPopupViewModel()
        {
            ToolTip = Resources.IDS_Bridge_Export_Tooltip
        };
        public TooltipPopupViewModel BridgeOpenInEditorToolTipVM => new TooltipPopupViewModel()
        {
            ToolTip = OpenInEditorToolTip
        };
        public TooltipPopupViewModel BridgeSettingToolTipVM => new TooltipPopupViewModel()
        {
            ToolTip = Resources.IDS_Bridge_SettingButton_Tooltip
        };
        public string EditInCamtasiaAltText =>
            string.Format(Resources.IDS_Bridge_Edit_in_Camtasia, "Editor");
        #endregion
    }
}
