/*
 * Backs a debug menu for the editor, exposing commands and toggles that a view binds to and that
 * forward to injected services such as the editor interop, timeline, playhead, media bin, tool
 * panels, identity and registration gates. Most commands are built lazily on first read of their
 * property and cached in a field, so one instance serves every binding. Several actions chain
 * steps across services, such as stocking the timeline with every transition or effect, or
 * starting a timed playback whose end is caught through the playhead's PlayStateChanged event. Lua
 * scripts from the command line or the performance analysis all run through one shared script
 * manager and CSV logger, and each script is deferred to an idle dispatcher tick. Disposal only
 * detaches the server-environment change handler that the constructor attached.
 */
#region Namespace Declarations
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using IdentityIntegration.UI;
using InteropDependencies.Analytics;
using InteropDependencies.AudiateIntegration;
using InteropDependencies.DevStageLive;
using InteropDependencies.Registration;
using Microsoft.Win32;
using NeverTranslateNS;
using Prism.Events;
using WPFCamtasia.Controls;
using WPFCamtasia.DebugMenu;
using WPFCamtasia.ManualDebugErrorInvoker;
using WPFCamtasia.MediaBin;
using WPFCamtasia.ToolPanel.Annotations;
using WPFCamtasia.ToolPanel.Effects;
using WPFCamtasia.Transitions;
using WPFCamtasia.UI;
using WPFCommonControls.Themes;
using WPFCommonFiles.CamtasiaHome;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Events;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Notifications;
using WPFCommonFiles.Onboarding;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.CrashReporting;
using WPFSharedFiles.Dialogs;
using WPFSharedFiles.SingleInstance;
using WPFTimeline.Playhead;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using AllowedInstances = WPFSharedFiles.SingleInstance.AllowedInstances;
using FeatureSwitchNames = FeatureSwitching.FeatureSwitchNames;
using GFInterestType = InteropDependencies.GFInterestType;
using ReusableDialogButtonType = WPFSharedFiles.Dialogs.ReusableDialogButtonType;
using ICamtasiaFeatureManager = FeatureSwitching.ICamtasiaFeatureManager;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using IInProductMessage = WPFCommonFiles.Notifications.IInProductMessage;
using IMediaProvider = WPFTimeline.Interfaces.IMediaProvider;
using TimelinePlayStateEventArgs = InteropDependencies.Timeline.TimelinePlayStateEventArgs;
using TransitionPosition = InteropDependencies.Transitions.TransitionPosition;
using WPFCommonFiles.EnvironmentTargeting;
using IAnalyticsGate = InteropDependencies.Analytics.IAnalyticsGate;
using IRegistrationGate = InteropDependencies.Registration.IRegistrationGate;
using ServerEnvironment = InteropDependencies.DevStageLive.ServerEnvironment;
#endregion

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// Excluded from coverage; its members mostly forward user clicks to other services and open
    /// windows or dialogs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DebugMenuViewModel : ViewModelBase, IDebugMenuViewModel, IDisposable
    {
        private readonly IEditorInterop _editorInterop;
        private readonly ITimelineViewModel _timelineViewModel;
        private readonly IPlayheadViewModel _playheadViewModel;
        private readonly IAnnotationManager _annotationManager;
        private readonly IMediaBinViewModel _mediaBinViewModel;
        private readonly ITimelineTabContainerViewModel _timelineTabContainerViewModel;
        private readonly ITransitionsToolViewModel _transitionsToolViewModel;
        private readonly IToolPanelVisualEffectsViewModel _toolPanelVisualEffectsViewModel;
        private readonly IToolPanelCursorEffectsViewModel _toolPanelCursorEffectsViewModel;
        private readonly ICamtasiaFeatureManager _camtasiaFeatureManager;
        private readonly IEditorConfig _editorConfig;
        private readonly IServerEnvironmentManager _serverEnvironmentManager;
        private readonly IAllowedInstancesManager _allowedInstancesManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IMediaProvider _mediaProvider;
        private readonly IMediaManager _mediaManager;
        private readonly IAnalyticsGate _analyticsGate;
        private readonly IRegistrationGate _registrationGate;
        private readonly IInProductMessagingHub _inProductMessagingHub;
        private readonly IReusableDialogFactory _dialogFactory;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IIdentityService _identityService;
        private readonly IAudiateIntegrationGate _audiateIntegrationGate;
        private readonly ISimulateOffline _simulateOffline;
        private readonly ISimulateAudiate _simulateAudiate;
        private readonly IOnboardingToolTips _onboardingToolTips;
        /// <summary>
        /// Source of collected analytics events, handed to a new events view model each time the
        /// events window is created.
        /// </summary>
        private readonly ReveneraEventCollector _reveneraEventCollector;
        /// <summary>
        /// Guards Dispose so the unsubscribe step runs at most once, even if both Dispose and the
        /// finalizer path are reached.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// The one open events window, or null when none is open; the window's Closing handler
        /// resets it to null.
        /// </summary>
        private ReveneraCollectedEventsWindow _reveneraCollectedEventsWindow;
        private ICommand _goldenFrameGeneratorCommand;
        private ICommand _showDrawStepsCommand;
        private ICommand _openSelectedRevMediaInGroupTabCommand;
        private ICommand _goToFrameCommand;
        private ICommand _addAllVisibleCalloutsCommand;
        private ICommand _addAllTransitionsCommand;
        private ICommand _addAllVisualEffectsCommand;
        private ICommand _addAllCursorEffectsCommand;
        private ICommand _runPreviewPerformanceAnalysisCommand;
        /// <summary>
        /// Created on the first RunLua call and then reused by every later call, including those
        /// from the performance analysis.
        /// </summary>
        private LuaScriptManager _cmdLineluaScriptManager;
        /// <summary>
        /// Created together with the script manager on first use; later calls only repoint its log
        /// file.
        /// </summary>
        private LuaScriptResultCSVLogger _cmdLineLuaScriptLogger;
        private ICommand _exitMainWindowCommand;
        private ICommand _openFeaturesFileCommand;
        private ICommand _openLuaConsoleCommand;
        private ICommand _setServerEnvironmentCommand;
        private ICommand _toggleInitialOnboardingTipCommand;
        private ICommand _returnLicenseCommand;
        private ICommand _expireAccessTokenCommand;
        private ICommand _showOfflineActivationDialogCommand;
        private ICommand _startupFailedErrorCommand;
        private ICommand _renanmeAssetErrorCommand;
        private ICommand _fatalExceptionErrorCommand;
        private ICommand _normalSingleInstanceCommand;
        private ICommand _allowMultipleInstancesCommand;
        private ICommand _showReveneraCollectedEventsCommand;
        private ICommand _syncAnalyticsCommand;
        private ICommand _showInProductMessageCommand;
        private ICommand _showMaintenanceAwareWebViewCommand;
        /// <summary>
        /// Backing field for MaintenanceWebViewUrl, filled just before the maintenance web view
        /// window opens.
        /// </summary>
        private string _maintenanceWebViewUrl;
        private ICommand _forceGarbageCollectionCommand;
        private ICommand _runPerformanceTestCommand;
        private ICommand _testUTF8Command;

        /// <summary>
        /// Child view model for crash testing, exposed so the menu view can bind its items
        /// directly.
        /// </summary>
        public CrashTestingMenuViewModel CrashTestingMenuViewModel { get; }

        public IIdentityAndLicenseDebugMenuViewModel IdentityAndLicenseDebugMenuViewModel { get; }

        public ISyncMediaDebugMenuViewModel SyncMediaDebugMenuViewModel { get; }

        /// <summary>
        /// Starts true so the analysis can be run once the menu appears; it is false only while an
        /// analysis playback is in progress.
        /// </summary>
        private bool _previewPerformanceAnalysisAvailable = true;
        /// <summary>
        /// Target CSV chosen in the save dialog, held so the play-state handler can write frame
        /// times there once playback stops.
        /// </summary>
        private string _previewPerformanceAnalysisFilePath = string.Empty;
        /// <summary>
        /// Lua log path derived from the analysis path, shared by all Lua calls of one analysis
        /// run.
        /// </summary>
        private string _previewPerformanceLuaLogFilePath = string.Empty;

        /// <summary>
        /// Receives all collaborators through injection; every parameter must be non-null, and a
        /// null one throws ArgumentNullException before any subscription is made.
        /// </summary>
        public DebugMenuViewModel(IEditorInterop editorInterop, TimelineViewModel timelineViewModel, IPlayheadViewModel playheadViewModel, IAnnotationManager annotationManager, IMediaBinViewModel mediaBinViewModel, ITimelineTabContainerViewModel timelineTabContainerViewModel, ITransitionsToolViewModel transitionsToolViewModel, IToolPanelVisualEffectsViewModel toolPanelVisualEffectsViewModel, IToolPanelCursorEffectsViewModel toolPanelCursorEffectsViewModel, ICamtasiaFeatureManager camtasiaFeatureManager, IEditorConfig editorConfig, IServerEnvironmentManager serverEnvironmentManager, IAllowedInstancesManager allowedInstancesManager, IEventAggregator eventAggregator, IMediaProvider mediaProvider, IMediaManager mediaManager, IAnalyticsGate analyticsGate, IInProductMessagingHub inProductMessagingHub, IReusableDialogFactory dialogFactory, IReusableDialogWrapper reusableDialogWrapper, IIdentityService identityService, CrashTestingMenuViewModel crashTestingViewModel, IIdentityAndLicenseDebugMenuViewModel identityAndLicenseDebugMenuViewModel, ISyncMediaDebugMenuViewModel syncMediaDebugMenuViewModel, IAudiateIntegrationGate audiateIntegrationGate, ISimulateOffline simulateOffline, ISimulateAudiate simulateAudiate, IOnboardingToolTips onboardingToolTips, ReveneraEventCollector reveneraEventCollector)
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _timelineViewModel = timelineViewModel ?? throw new ArgumentNullException(nameof(timelineViewModel));
            _playheadViewModel = playheadViewModel ?? throw new ArgumentNullException(nameof(playheadViewModel));
            _annotationManager = annotationManager ?? throw new ArgumentNullException(nameof(annotationManager));
            _mediaBinViewModel = mediaBinViewModel ?? throw new ArgumentNullException(nameof(mediaBinViewModel));
            _timelineTabContainerViewModel = timelineTabContainerViewModel ?? throw new ArgumentNullException(nameof(timelineTabContainerViewModel));
            _transitionsToolViewModel = transitionsToolViewModel ?? throw new ArgumentNullException(nameof(transitionsToolViewModel));
            _toolPanelVisualEffectsViewModel = toolPanelVisualEffectsViewModel ?? throw new ArgumentNullException(nameof(toolPanelVisualEffectsViewModel));
            _toolPanelCursorEffectsViewModel = toolPanelCursorEffectsViewModel ?? throw new ArgumentNullException(nameof(toolPanelCursorEffectsViewModel));
            _camtasiaFeatureManager = camtasiaFeatureManager ?? throw new ArgumentNullException(nameof(camtasiaFeatureManager));
            _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
            _serverEnvironmentManager = serverEnvironmentManager ?? throw new ArgumentNullException(nameof(serverEnvironmentManager));
            _allowedInstancesManager = allowedInstancesManager ?? throw new ArgumentNullException(nameof(allowedInstancesManager));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _mediaManager = mediaManager ?? throw new ArgumentNullException(nameof(mediaManager));
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
            _inProductMessagingHub = inProductMessagingHub ?? throw new ArgumentNullException(nameof(inProductMessagingHub));
            _dialogFactory = dialogFactory ?? throw new ArgumentNullException(nameof(dialogFactory));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            _audiateIntegrationGate = audiateIntegrationGate ?? throw new ArgumentNullException(nameof(audiateIntegrationGate));
            _simulateOffline = simulateOffline ?? throw new ArgumentNullException(nameof(simulateOffline));
            _simulateAudiate = simulateAudiate ?? throw new ArgumentNullException(nameof(simulateAudiate));
            _onboardingToolTips = onboardingToolTips ?? throw new ArgumentNullException(nameof(onboardingToolTips));
            _reveneraEventCollector = reveneraEventCollector ?? throw new ArgumentNullException(nameof(reveneraEventCollector));
            CrashTestingMenuViewModel = crashTestingViewModel ?? throw new ArgumentNullException(nameof(crashTestingViewModel));
            IdentityAndLicenseDebugMenuViewModel = identityAndLicenseDebugMenuViewModel ?? throw new ArgumentNullException(nameof(identityAndLicenseDebugMenuViewModel));
            SyncMediaDebugMenuViewModel = syncMediaDebugMenuViewModel ?? throw new ArgumentNullException(nameof(syncMediaDebugMenuViewModel));
            // The registration gate is not injected but fetched from the editor interop, so it is
            // only available once the interop is assigned above.
            _registrationGate = _editorInterop.GetRegistrationGate();

            // When the project is reset to its default state, the FPS overlay is switched off; the
            // flag telling whether the new project is empty is ignored.
            _eventAggregator.GetEvent<ResetToDefaultProjectStateEvent>().Subscribe(isNewEmptyProject =>
            {
                ShowFPSOverlay = false;
            });
            // Keeps the bound ServerEnvironment property current when the environment changes from
            // anywhere; this handler is detached again in Dispose.
            _serverEnvironmentManager.ServerEnvironmentChanged += ServerEnvironmentManager_ServerEnvironmentChanged;
            // Built eagerly here, unlike the other commands, because this property has no setter
            // or backing field to fill lazily.
            SwitchApplicationThemeCommand = new ActionCommand(SwitchApplicationTheme);
        }

        /// <summary>
        /// Standard dispose pattern: managed cleanup, here only detaching the server-environment
        /// handler, runs only when called from Dispose, not from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _serverEnvironmentManager.ServerEnvironmentChanged -= ServerEnvironmentManager_ServerEnvironmentChanged;
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Finalizer path passes false, so it only marks the object disposed and touches no other
        /// object.
        /// </summary>
        ~DebugMenuViewModel()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // The finalizer has nothing left to do after a full dispose, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Same lazy pattern as the other command properties: the command is created on first read,
        /// stored, and returned on every later read.
        /// </summary>
        public ICommand GoldenFrameGeneratorCommand
        {
            get
            {
                return _goldenFrameGeneratorCommand ?? (_goldenFrameGeneratorCommand = new RelayCommand(() => GoldenFrameGenerator(), () => true));
            }
        }

        /// <summary>
        /// Shows the golden frame dialog and, only when the primary button closes it, asks the
        /// editor to generate a frame for the chosen interest type, optionally at project
        /// dimensions.
        /// </summary>
        private void GoldenFrameGenerator()
        {
            GoldenFrameGeneratorDialog dialog = _dialogFactory.Create<GoldenFrameGeneratorDialog>();
            if (_reusableDialogWrapper.ShowReusableDialog(dialog) == ReusableDialogButtonType.PrimaryButton)
            {
                GFInterestType interestType = dialog.SelectedCategory;
                bool useProjectDimensions = dialog.UseProjectDimensions;
                _editorInterop.GenGoldenFrameWithInterestType(interestType, useProjectDimensions);
            }
        }

        private void ShowDrawSteps()
        {
            _editorInterop.ShowDrawSteps();
        }

        public ICommand ShowDrawStepsCommand
        {
            get
            {
                return _showDrawStepsCommand ?? (_showDrawStepsCommand = new RelayCommand(() => ShowDrawSteps(), () => true));
            }
        }

        /// <summary>
        /// Takes the first selected media flagged as rev media and opens its host in a timeline
        /// tab; with no such media selected nothing happens.
        /// </summary>
        private void OpenSelectedRevMediaInGroupTab()
        {
            IMediaViewModel revMedia = _mediaProvider.SelectedMedia().FirstOrDefault(m => m.IsRevMedia);
            if (revMedia != null)
            {
                _timelineTabContainerViewModel.OpenTimelineTab(revMedia.MediaHostViewModel);
            }
        }

        public ICommand OpenSelectedRevMediaInGroupTabCommand
        {
            get
            {
                // Uses the single-argument RelayCommand constructor, unlike most commands here
                // that pass an always-true CanExecute.
                return _openSelectedRevMediaInGroupTabCommand ?? (_openSelectedRevMediaInGroupTabCommand = new RelayCommand(OpenSelectedRevMediaInGroupTab));
            }
        }

        /// <summary>
        /// Asks for a frame number in a modal input dialog and moves the playhead there.
        /// </summary>
        private void GoToFrame()
        {
            DebugInputDialog dialog = new DebugInputDialog();
            bool? result = dialog.ShowDialog();
            // Only an OK result whose text parses as a long moves the playhead; for example "120"
            // sets frame 120, while "abc" or a cancelled dialog leaves it unchanged.
            if (result == true && long.TryParse(dialog.ResponseText, out long frame))
            {
                _playheadViewModel.CurrentFrame = frame;
            }
        }

        public ICommand GoToFrameCommand
        {
            get
            {
                return _goToFrameCommand ?? (_goToFrameCommand = new RelayCommand(() => GoToFrame(), () => true));
            }
        }

        /// <summary>
        /// Read-through toggle: the value lives in the editor interop, so the getter reflects the
        /// editor's state rather than a local field.
        /// </summary>
        public bool ShowFPSOverlay
        {
            get { return _editorInterop.IsShowingFPSOverlay(); }
            set
            {
                _editorInterop.ShowFPSOverlay(value);
                OnPropertyChanged(nameof(ShowFPSOverlay));
            }
        }

        /// <summary>
        /// Forwards to the offline simulation service; the change notification lets checkable menu
        /// items follow the new value.
        /// </summary>
        public bool PretendOffline
        {
            get { return _simulateOffline.PretendOffline; }
            set
            {
                _simulateOffline.PretendOffline = value;
                OnPropertyChanged(nameof(PretendOffline));
            }
        }

        /// <summary>
        /// Forwards to the simulation service that pretends the companion app is not installed.
        /// </summary>
        public bool PretendAudiateUninstalled
        {
            get { return _simulateAudiate.PretendUninstalled; }
            set
            {
                _simulateAudiate.PretendUninstalled = value;
                OnPropertyChanged(nameof(PretendAudiateUninstalled));
            }
        }

        /// <summary>
        /// Stored on the editor's updater config, so the setting is shared with whatever else reads
        /// that config.
        /// </summary>
        public bool ShowExtraUpdateStates
        {
            get { return _editorConfig.UpdaterConfig.ShowExtraUpdateStates; }
            set
            {
                _editorConfig.UpdaterConfig.ShowExtraUpdateStates = value;
                OnPropertyChanged(nameof(ShowExtraUpdateStates));
            }
        }

        public bool EnableLocalUpdateResponse
        {
            get { return _editorConfig.UpdaterConfig.EnableLocalUpdateResponse; }
            set
            {
                _editorConfig.UpdaterConfig.EnableLocalUpdateResponse = value;
                OnPropertyChanged(nameof(EnableLocalUpdateResponse));
            }
        }

        /// <summary>
        /// Appends each visible callout at the playhead and then moves the playhead to the end, so
        /// the next callout is placed after the one just added rather than on top of it.
        /// </summary>
        private void AddAllVisibleCallouts()
        {
            foreach (ICalloutViewModel callout in _annotationManager.GetAllVisibleCallouts())
            {
                callout.AddToTimelineAtPlayhead();
                _playheadViewModel.SeekToEnd(false);
            }
        }

        public ICommand AddAllVisibleCalloutsCommand
        {
            get
            {
                return _addAllVisibleCalloutsCommand ?? (_addAllVisibleCalloutsCommand = new RelayCommand(() => AddAllVisibleCallouts(), () => true));
            }
        }

        /// <summary>
        /// Builds a sequence that exercises every transition: clips from non-audio media sources
        /// are appended one after another and each transition is attached to the end of the clip
        /// before the next one.
        /// </summary>
        private void AddAllTransitions()
        {
            LinkedList<MediaSourceViewModel> mediaSources = new LinkedList<MediaSourceViewModel>(_mediaBinViewModel.Items.Where(ms => !ms.IsAudioOnly));
            // Audio-only sources are excluded above; with none left there is nothing to place
            // transitions on, so the method stops.
            if (!mediaSources.Any())
            {
                return;
            }

            // Seeking to the end before each add makes the clip append after the last one on the
            // timeline.
            _playheadViewModel.SeekToEnd(false);
            _mediaManager.ClearSelection();
            // The first clip comes from the last source; the loop then starts again from the front
            // of the list.
            LinkedListNode<MediaSourceViewModel> currentSource = mediaSources.Last;
            currentSource.Value.IsSelected = true;
            _mediaBinViewModel.AddSelectedToTimeline();
            // The newly added clip is read back from the current selection; it becomes the clip
            // that receives the first transition.
            IMediaViewModel previousMedia = _mediaProvider.SelectedMedia().First();

            foreach (IToolPanelTransitionControlViewModel transition in _transitionsToolViewModel.Items)
            {
                _playheadViewModel.SeekToEnd(false);
                _mediaManager.ClearSelection();
                _mediaBinViewModel.ClearSelectedItems(null);
                // Cycles through the sources with wraparound: with sources A, B, C the first clip
                // is C, then the loop adds A, B, C, A and so on, one clip per transition.
                currentSource = currentSource.Next ?? currentSource.List.First;
                currentSource.Value.IsSelected = true;
                _mediaBinViewModel.AddSelectedToTimeline();
                IMediaViewModel addedMedia = _mediaProvider.SelectedMedia().First();
                // The transition goes on the end of the clip added in the previous step, which now
                // has the new clip after it.
                previousMedia.ParentTrack.AddTransitionToMedia(previousMedia.MediaId, transition.InternalName, TransitionPosition.End);
                previousMedia = addedMedia;
            }
        }

        public ICommand AddAllTransitionsCommand
        {
            get
            {
                return _addAllTransitionsCommand ?? (_addAllTransitionsCommand = new RelayCommand(() => AddAllTransitions(), () => true));
            }
        }

        /// <summary>
        /// Adds every visual effect from the tool panel, each to a freshly appended clip drawn in
        /// turn from the non-audio media sources.
        /// </summary>
        private void AddAllVisualEffects()
        {
            LinkedList<MediaSourceViewModel> mediaSources = new LinkedList<MediaSourceViewModel>(_mediaBinViewModel.Items.Where(ms => !ms.IsAudioOnly));
            if (!mediaSources.Any())
            {
                return;
            }

            // Starting at the last node means the first loop pass wraps to the first source: with
            // sources A and B, effects one, two and three land on clips from A, B and A.
            LinkedListNode<MediaSourceViewModel> currentSource = mediaSources.Last;
            foreach (ToolPanelEffectControlViewModel effect in _toolPanelVisualEffectsViewModel.EffectToolItemsViewModel.ToolItems)
            {
                _playheadViewModel.SeekToEnd(false);
                // Both the timeline selection and the media bin selection are cleared so only the
                // one source chosen next is added.
                _mediaManager.ClearSelection();
                _mediaBinViewModel.ClearSelectedItems(null);
                currentSource = currentSource.Next ?? currentSource.List.First;
                currentSource.Value.IsSelected = true;
                _mediaBinViewModel.AddSelectedToTimeline();
                // Effects whose command cannot execute in the current state are skipped rather
                // than forced.
                if (effect.AddEffectToTimelineCommand.CanExecute(null))
                {
                    effect.AddEffectToTimelineCommand.Execute(null);
                }
            }
        }

        public ICommand AddAllVisualEffectsCommand
        {
            get
            {
                return _addAllVisualEffectsCommand ?? (_addAllVisualEffectsCommand = new RelayCommand(() => AddAllVisualEffects(), () => true));
            }
        }

        /// <summary>
        /// Same scheme as the visual effects, but only for media sources that are recordings and
        /// for every cursor effect group.
        /// </summary>
        private void AddAllCursorEffects()
        {
            LinkedList<MediaSourceViewModel> mediaSources = new LinkedList<MediaSourceViewModel>(_mediaBinViewModel.Items.Where(ms => ms.IsRecording));
            if (!mediaSources.Any())
            {
                return;
            }

            LinkedListNode<MediaSourceViewModel> currentSource = mediaSources.Last;
            // Joins the plain, left-click and right-click cursor effect groups in that order;
            // OfType drops any tool items that are not effect controls.
            IEnumerable<ToolPanelEffectControlViewModel> cursorEffects = _toolPanelCursorEffectsViewModel.CursorEffects.ToolItems.OfType<ToolPanelEffectControlViewModel>()
                .Concat(_toolPanelCursorEffectsViewModel.LeftClickCursorEffects.ToolItems.OfType<ToolPanelEffectControlViewModel>())
                .Concat(_toolPanelCursorEffectsViewModel.RightClickCursorEffects.ToolItems.OfType<ToolPanelEffectControlViewModel>());
            foreach (ToolPanelEffectControlViewModel effect in cursorEffects)
            {
                _playheadViewModel.SeekToEnd(false);
                _mediaManager.ClearSelection();
                _mediaBinViewModel.ClearSelectedItems(null);
                currentSource = currentSource.Next ?? currentSource.List.First;
                currentSource.Value.IsSelected = true;
                _mediaBinViewModel.AddSelectedToTimeline();
                if (effect.AddEffectToTimelineCommand.CanExecute(null))
                {
                    effect.AddEffectToTimelineCommand.Execute(null);
                }
            }
        }

        public ICommand AddAllCursorEffectsCommand
        {
            get
            {
                return _addAllCursorEffectsCommand ?? (_addAllCursorEffectsCommand = new RelayCommand(() => AddAllCursorEffects(), () => true));
            }
        }

        /// <summary>
        /// Bound to enable the analysis command in the menu; it is cleared when a run starts and
        /// set again once the CSV is written.
        /// </summary>
        public bool PreviewPerformanceAnalysisAvailable
        {
            get { return _previewPerformanceAnalysisAvailable; }
            set
            {
                _previewPerformanceAnalysisAvailable = value;
                OnPropertyChanged(nameof(PreviewPerformanceAnalysisAvailable));
            }
        }

        /// <summary>
        /// Returns true when the file is absent or was deleted, and false when checking or deleting
        /// throws for any reason, such as a locked file or a bad path.
        /// </summary>
        private bool TryToDeleteFile(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts a preview performance run: picks an output CSV, clears old output, then plays the
        /// timeline; results are written when playback stops.
        /// </summary>
        private void RunPreviewPerformanceAnalysis()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = NeverTranslateClass.NeverTranslate("Preview Performance Analysis Log File");
            // The default file name carries a timestamp, for example FrameRenderingTimes_ followed
            // by the formatted date and time, with the csv extension added by the dialog.
            string timestamp = DateTime.Now.ToString(NeverTranslateClass.NeverTranslate("yyyy-MM-dd-HHmmss"));
            saveFileDialog.FileName = NeverTranslateClass.NeverTranslate("FrameRenderingTimes_") + timestamp;
            saveFileDialog.DefaultExt = NeverTranslateClass.NeverTranslate("csv");
            saveFileDialog.AddExtension = true;
            saveFileDialog.Filter = NeverTranslateClass.NeverTranslate("CSV files( *.csv ) | *.csv");
            saveFileDialog.OverwritePrompt = true;
            // A cancelled or closed dialog returns false or null, and both end the method before
            // any state changes.
            if (!saveFileDialog.ShowDialog().GetValueOrDefault())
            {
                return;
            }

            // The Lua log sits beside the chosen file with an extra suffix, so a chosen a.csv
            // gives a log named a.csv.lualog.csv.
            _previewPerformanceLuaLogFilePath = saveFileDialog.FileName + NeverTranslateClass.NeverTranslate(".lualog.csv");
            _previewPerformanceAnalysisFilePath = saveFileDialog.FileName;
            // Both old files are removed up front so a run never appends to stale data; if either
            // cannot be removed, an error is shown and the run does not start.
            bool luaLogDeleteFailed = !TryToDeleteFile(_previewPerformanceLuaLogFilePath);
            bool analysisDeleteFailed = !TryToDeleteFile(_previewPerformanceAnalysisFilePath);
            if (luaLogDeleteFailed | analysisDeleteFailed)
            {
                ReusableDialog.ShowModal(new MessageBoxContent(NeverTranslateClass.NeverTranslate("Couldn't write to the specified file"), MessageBoxContentImage.Error), false);
                return;
            }

            // Disabling the command and subscribing before playing means the stop of this playback
            // is caught and a second run cannot be started meanwhile.
            PreviewPerformanceAnalysisAvailable = false;
            _playheadViewModel.PlayStateChanged += PreviewPerformanceAnalysis_PlayStateChanged;
            string luaLogFilePath = _previewPerformanceLuaLogFilePath;
            // Clears the perf counters and then starts playback through Lua; each call is deferred
            // by RunLua's own idle timer.
            RunLua(NeverTranslateClass.NeverTranslate("UI.perf:clear()"), luaLogFilePath, false);
            RunLua(NeverTranslateClass.NeverTranslate("UI.timeline:play()"), luaLogFilePath, false);
        }

        /// <summary>
        /// Waits for playback to stop, then detaches itself so later play and stop cycles are not
        /// treated as part of the analysis.
        /// </summary>
        private void PreviewPerformanceAnalysis_PlayStateChanged(object sender, TimelinePlayStateEventArgs args)
        {
            if (!args.IsPlaying)
            {
                _playheadViewModel.PlayStateChanged -= PreviewPerformanceAnalysis_PlayStateChanged;
                // The paths are copied to locals so the queued work uses the values of this run.
                string luaLogFilePath = _previewPerformanceLuaLogFilePath;
                string previewPerformanceAnalysisFilePath = _previewPerformanceAnalysisFilePath;
                // The Lua calls and the availability flag are queued to the UI dispatcher rather
                // than run inside the play-state callback.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    RunLua(NeverTranslateClass.NeverTranslate("print(UI.perf:avgFps())"), luaLogFilePath, false);
                    // Escapes the path for a single-quoted Lua string: backslashes are doubled,
                    // then quotes get a backslash, so C:\it's.csv becomes C:\\it\'s.csv; doubling
                    // first keeps the added backslashes from being doubled again.
                    string escapedFilePath = previewPerformanceAnalysisFilePath
                        .Replace(NeverTranslateClass.NeverTranslate("\\"), NeverTranslateClass.NeverTranslate("\\\\"))
                        .Replace(NeverTranslateClass.NeverTranslate("'"), NeverTranslateClass.NeverTranslate("\\'"));
                    RunLua(NeverTranslateClass.NeverTranslate("print(UI.perf:writeFrameTimesToCSV('" + escapedFilePath + "'))"), luaLogFilePath, false);
                    PreviewPerformanceAnalysisAvailable = true;
                }));
            }
        }

        public ICommand RunPreviewPerformanceAnalysisCommand
        {
            get
            {
                return _runPreviewPerformanceAnalysisCommand ?? (_runPreviewPerformanceAnalysisCommand = new RelayCommand(() => RunPreviewPerformanceAnalysis(), () => true));
            }
        }

        /// <summary>
        /// Opens the features JSON in the roaming application data folder with Notepad; any
        /// exception from starting the process is swallowed, so a failure shows nothing.
        /// </summary>
        private void OpenFeaturesFile()
        {
            try
            {
                Process.Start(new ProcessStartInfo(NeverTranslateClass.NeverTranslate("notepad.exe"), Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + NeverTranslateClass.NeverTranslate("\\ObsaDex\\features.json")));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the Lua console modally, giving it the editor interop and the editor config path.
        /// </summary>
        private void OpenLuaConsole()
        {
            ReusableDialog.ShowModal(new LuaConsoleDlg(_editorInterop, _editorConfig.ConfigPath), false);
        }

        /// <summary>
        /// Entry point for scripts passed on the command line; it does nothing unless the
        /// command-line Lua feature switch is on.
        /// </summary>
        public void RunCommandLineLua(CommandLineArgs commands)
        {
            if (!_camtasiaFeatureManager.IsFeatureEnabled(FeatureSwitchNames.CmdLineLua))
            {
                return;
            }
            RunLua(commands.ScriptCommand, commands.ScriptLogFile, commands.ExitOnScriptCompletion);
        }

        /// <summary>
        /// Runs one Lua string through the shared script manager, logging results to the given CSV;
        /// a null or empty script returns at once without creating anything.
        /// </summary>
        public void RunLua(string luaArg, string luaLogFile, bool exitOnScriptCompletion = false)
        {
            if (string.IsNullOrEmpty(luaArg))
            {
                return;
            }

            if (_cmdLineluaScriptManager == null)
            {
                // AutoCloseLuaEnvironment is off so the manager stays open between calls, letting
                // separate RunLua calls share the one manager.
                _cmdLineluaScriptManager = new LuaScriptManager(_editorInterop) { AutoCloseLuaEnvironment = false };
            }

            // The logger is bound to the manager when created; later calls with another log file
            // only change its LuaLogFile, so output goes to the most recently given file.
            if (_cmdLineLuaScriptLogger == null)
            {
                _cmdLineLuaScriptLogger = new LuaScriptResultCSVLogger(_cmdLineluaScriptManager, luaLogFile);
            }
            else if (_cmdLineLuaScriptLogger.LuaLogFile != luaLogFile)
            {
                _cmdLineLuaScriptLogger.LuaLogFile = luaLogFile;
            }

            // Defers the script by one second at ApplicationIdle priority on the application's
            // dispatcher; the timer stops itself on its first tick, so each script runs once.
            new DispatcherTimer(TimeSpan.FromSeconds(1), DispatcherPriority.ApplicationIdle, (s, e) =>
            {
                (s as DispatcherTimer).Stop();
                // When the caller asked to exit after the script, the manager is handed the
                // command that closes the main window.
                if (exitOnScriptCompletion)
                {
                    _cmdLineluaScriptManager.ExitAppCommand = ExitMainWindowCommand;
                }
                _cmdLineluaScriptManager.Process(luaArg);
            }, Application.Current.Dispatcher).Start();
        }

        public ICommand ExitMainWindowCommand
        {
            get
            {
                return _exitMainWindowCommand ?? (_exitMainWindowCommand = new RelayCommand(ExitMainWindow, () => true));
            }
        }

        /// <summary>
        /// Closes the main window, which the script manager can invoke through
        /// ExitMainWindowCommand.
        /// </summary>
        public void ExitMainWindow()
        {
            (Application.Current?.MainWindow).Close();
        }

        public ICommand OpenFeaturesFileCommand
        {
            get
            {
                return _openFeaturesFileCommand ?? (_openFeaturesFileCommand = new RelayCommand(OpenFeaturesFile, () => true));
            }
        }

        public ICommand OpenLuaConsoleCommand
        {
            get
            {
                return _openLuaConsoleCommand ?? (_openLuaConsoleCommand = new RelayCommand(OpenLuaConsole, () => true));
            }
        }

        /// <summary>
        /// Read-through to the server environment manager; its change notification comes from the
        /// ServerEnvironmentChanged handler, not from a setter here.
        /// </summary>
        public ServerEnvironment ServerEnvironment
        {
            get { return _serverEnvironmentManager.ServerEnvironment; }
        }

        public ICommand SetServerEnvironmentCommand
        {
            get
            {
                // Takes the target environment as the command parameter supplied by the bound menu
                // item.
                return _setServerEnvironmentCommand ?? (_setServerEnvironmentCommand = new RelayCommand<ServerEnvironment>(SetServerEnvironment, environment => true));
            }
        }

        /// <summary>
        /// Switches the server environment and tells the user a restart may be needed for license
        /// info to reset.
        /// </summary>
        private void SetServerEnvironment(ServerEnvironment environment)
        {
            _serverEnvironmentManager.ServerEnvironment = environment;
            ReusableDialog.ShowModal(new MessageBoxContent(NeverTranslateClass.NeverTranslate($"Server environment changed to {environment}.\r\n\r\nYou may need to restart Camtasia to reset License info."), MessageBoxContentImage.Information), false);
        }

        /// <summary>
        /// Raises the change notification for ServerEnvironment whenever the manager reports a
        /// change, including one made by SetServerEnvironment.
        /// </summary>
        private void ServerEnvironmentManager_ServerEnvironmentChanged(object sender, ServerEnvironmentChangedEventArgs e)
        {
            OnPropertyChanged(nameof(ServerEnvironment));
        }

        public ICommand ToggleInitialOnboardingTipCommand
        {
            get
            {
                return _toggleInitialOnboardingTipCommand ?? (_toggleInitialOnboardingTipCommand = new RelayCommand(toggleInitialOnboardingTip));
            }
        }

        /// <summary>
        /// Flips the flag that shows the initial onboarding tooltip; repeated calls alternate
        /// between showing and hiding it.
        /// </summary>
        private void toggleInitialOnboardingTip()
        {
            _onboardingToolTips.ShowingInitialOnboardingToolTip = !_onboardingToolTips.ShowingInitialOnboardingToolTip;
        }

        /// <summary>
        /// Returns the license seat to the server and refreshes the user profile whether or not the
        /// return succeeded, then reports the outcome.
        /// </summary>
        private void ReturnLicense()
        {
            bool returned = _registrationGate.ReturnLicenseSeatToServer();
            _identityService.RefreshUserProfile();
            if (returned)
            {
                ReusableDialog.ShowModal(new MessageBoxContent(NeverTranslateClass.NeverTranslate("License return successful and cache cleared!\r\n\r\nYou may need to restart Camtasia to reset License info."), MessageBoxContentImage.Success), false);
                return;
            }
            ReusableDialog.ShowModal(new MessageBoxContent(NeverTranslateClass.NeverTranslate("License return failed, but cache still cleared!\r\n\r\nYou may need to restart Camtasia to reset License info."), MessageBoxContentImage.Error), false);
        }

        public ICommand ReturnLicenseCommand
        {
            get
            {
                return _returnLicenseCommand ?? (_returnLicenseCommand = new RelayCommand(() => ReturnLicense(), () => true));
            }
        }

        /// <summary>
        /// Forces the identity service to treat its access token as expired.
        /// </summary>
        private void ExpireAccessToken()
        {
            _identityService.ExpireAccessToken();
        }

        public ICommand ExpireAccessTokenCommand
        {
            get
            {
                return _expireAccessTokenCommand ?? (_expireAccessTokenCommand = new RelayCommand(ExpireAccessToken));
            }
        }

        public ICommand ShowOfflineActivationDialogCommand
        {
            get
            {
                return _showOfflineActivationDialogCommand ?? (_showOfflineActivationDialogCommand = new RelayCommand(() => ShowOfflineActivationDialog(), () => true));
            }
        }

        /// <summary>
        /// Opens the offline activation dialog with a fixed request text and reports either the
        /// certificate it returned or that it was cancelled.
        /// </summary>
        private void ShowOfflineActivationDialog()
        {
            OfflineActivationDialogResult result = new OfflineActivationDialogContent(NeverTranslateClass.NeverTranslate("This is the Activation Certificate Request data from the caller")).ShowDialog();
            if (result.DialogResult)
            {
                MessageBox.Show(NeverTranslateClass.NeverTranslate("Registering offline activation with certificate:\n" + result.LicenseCertificateFromWeb));
                return;
            }
            MessageBox.Show(NeverTranslateClass.NeverTranslate("Cancel!"));
        }

        /// <summary>
        /// Shows the startup-failed error dialog on demand through the manual error invoker.
        /// </summary>
        private void StartupFailedError()
        {
            ManualDialogErrorInvoker errorInvoker = new ManualDialogErrorInvoker();
            errorInvoker.StartupFailedError();
        }

        private void RenameAssetError()
        {
            ManualDialogErrorInvoker errorInvoker = new ManualDialogErrorInvoker();
            errorInvoker.RenameAssetError();
        }

        /// <summary>
        /// Unlike the other two error commands, the invoker here is given the editor's debug dialog
        /// provider gate.
        /// </summary>
        private void FatalExceptionError()
        {
            ManualDialogErrorInvoker errorInvoker = new ManualDialogErrorInvoker(_editorInterop.GetDebugDialogProviderGate());
            errorInvoker.FatalExceptionError();
        }

        public ICommand StartupFailedErrorCommand
        {
            get
            {
                return _startupFailedErrorCommand ?? (_startupFailedErrorCommand = new RelayCommand(StartupFailedError, () => true));
            }
        }

        public ICommand RenanmeAssetErrorCommand
        {
            get
            {
                return _renanmeAssetErrorCommand ?? (_renanmeAssetErrorCommand = new RelayCommand(RenameAssetError, () => true));
            }
        }

        public ICommand FatalExceptionErrorCommand
        {
            get
            {
                return _fatalExceptionErrorCommand ?? (_fatalExceptionErrorCommand = new RelayCommand(FatalExceptionError, () => true));
            }
        }

        /// <summary>
        /// Shares SetNumberInstances with AllowMultipleInstancesCommand; the AllowedInstances value
        /// passed as the command parameter decides which mode is set.
        /// </summary>
        public ICommand NormalSingleInstanceCommand
        {
            get
            {
                return _normalSingleInstanceCommand ?? (_normalSingleInstanceCommand = new RelayCommand<AllowedInstances>(SetNumberInstances));
            }
        }

        public ICommand AllowMultipleInstancesCommand
        {
            get
            {
                return _allowMultipleInstancesCommand ?? (_allowMultipleInstancesCommand = new RelayCommand<AllowedInstances>(SetNumberInstances));
            }
        }

        /// <summary>
        /// Read-through to the allowed-instances manager; SetNumberInstances raises its change
        /// notification.
        /// </summary>
        public AllowedInstances AllowedInstancesChoice
        {
            get { return _allowedInstancesManager.AllowedInstancesChoice; }
        }

        /// <summary>
        /// Stores the chosen instance mode and notifies bindings so the menu's checked state
        /// follows it.
        /// </summary>
        private void SetNumberInstances(AllowedInstances allowedInstances)
        {
            _allowedInstancesManager.AllowedInstancesChoice = allowedInstances;
            OnPropertyChanged(nameof(AllowedInstancesChoice));
        }

        /// <summary>
        /// Keeps at most one events window: a second request restores it from minimized and brings
        /// it to the front instead of opening another.
        /// </summary>
        private void ShowReveneraCollectedEvents()
        {
            if (_reveneraCollectedEventsWindow != null)
            {
                if (_reveneraCollectedEventsWindow.WindowState == WindowState.Minimized)
                {
                    _reveneraCollectedEventsWindow.WindowState = WindowState.Normal;
                }
                _reveneraCollectedEventsWindow.Show();
                _reveneraCollectedEventsWindow.Activate();
                return;
            }

            ReveneraCollectedEventsViewModel viewModel = new ReveneraCollectedEventsViewModel(_reveneraEventCollector);
            // Owned by the main window; the Closing handler is attached so the field is cleared
            // when the user closes the window.
            _reveneraCollectedEventsWindow = new ReveneraCollectedEventsWindow(viewModel) { Owner = Application.Current.MainWindow };
            _reveneraCollectedEventsWindow.Closing += OnReveneraCollectedEventsWindowClosing;
            _reveneraCollectedEventsWindow.Show();
        }

        /// <summary>
        /// Detaches itself and clears the field, so the next request builds a new window and view
        /// model.
        /// </summary>
        private void OnReveneraCollectedEventsWindowClosing(object sender, CancelEventArgs e)
        {
            _reveneraCollectedEventsWindow.Closing -= OnReveneraCollectedEventsWindowClosing;
            _reveneraCollectedEventsWindow = null;
        }

        public ICommand ShowReveneraCollectedEventsCommand
        {
            get
            {
                return _showReveneraCollectedEventsCommand ?? (_showReveneraCollectedEventsCommand = new RelayCommand(ShowReveneraCollectedEvents, () => true));
            }
        }

        /// <summary>
        /// Asks the analytics gate to sync its data now.
        /// </summary>
        private void SyncAnalytics()
        {
            _analyticsGate.Sync();
        }

        public ICommand SyncAnalyticsCommand
        {
            get
            {
                return _syncAnalyticsCommand ?? (_syncAnalyticsCommand = new RelayCommand(SyncAnalytics, () => true));
            }
        }

        /// <summary>
        /// Pushes a fixed HTML text message containing a link to the in-product messaging hub.
        /// </summary>
        private void ShowInProductMessage()
        {
            string message = NeverTranslateClass.NeverTranslate("This is a debug test <a href=\"http://www.google.com\"target=\"_blank\">Link to Google</a>");
            _inProductMessagingHub.PushMessage(new InProductTextMessage(message));
        }

        public ICommand ShowInProductMessageCommand
        {
            get
            {
                return _showInProductMessageCommand ?? (_showInProductMessageCommand = new RelayCommand(ShowInProductMessage, () => true));
            }
        }

        public ICommand ShowMaintenanceAwareWebViewCommand
        {
            get
            {
                return _showMaintenanceAwareWebViewCommand ?? (_showMaintenanceAwareWebViewCommand = new RelayCommand(ShowMaintenanceAwareWebView, () => true));
            }
        }

        /// <summary>
        /// Each call opens a new window; the URL comes from the current license info and is set
        /// before the window binds to this view model as its DataContext.
        /// </summary>
        private void ShowMaintenanceAwareWebView()
        {
            MaintenanceAwareWebViewWindow window = new MaintenanceAwareWebViewWindow();
            MaintenanceWebViewUrl = _registrationGate.GetLicenseInfo().MaintenanceWebViewUrl;
            window.DataContext = this;
            window.Show();
        }

        /// <summary>
        /// Raises change notification through SetProperty, so an open window bound to it picks up a
        /// new URL.
        /// </summary>
        public string MaintenanceWebViewUrl
        {
            get { return _maintenanceWebViewUrl; }
            set { SetProperty(ref _maintenanceWebViewUrl, value, nameof(MaintenanceWebViewUrl)); }
        }

        public ICommand ForceGarbageCollectionCommand
        {
            get
            {
                return _forceGarbageCollectionCommand ?? (_forceGarbageCollectionCommand = new RelayCommand(ForceGarbageCollection));
            }
        }

        /// <summary>
        /// Collects, waits for finalizers to run, and collects again so objects released by those
        /// finalizers are also reclaimed.
        /// </summary>
        private void ForceGarbageCollection()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        public ICommand RunPerformanceTestCommand
        {
            get
            {
                return _runPerformanceTestCommand ?? (_runPerformanceTestCommand = new ActionCommand(RunPerformanceTest));
            }
        }

        /// <summary>
        /// Hands the performance test to the editor interop.
        /// </summary>
        private void RunPerformanceTest()
        {
            _editorInterop.RunPerformanceTest();
        }

        /// <summary>
        /// Cycles to the next available application theme, wrapping around at the end of the list.
        /// </summary>
        private void SwitchApplicationTheme()
        {
            ObservableCollection<ThemeDictionary> availableThemes = ApplicationThemeSwitcher.Instance.AvailableThemes;
            ThemeDictionary currentTheme = ApplicationThemeSwitcher.Instance.CurrentTheme;
            // With three themes and the current one at index 2, this gives 3 % 3 = 0, the first
            // theme; a current theme missing from the list has index -1, giving 0 as well.
            int nextIndex = checked(availableThemes.IndexOf(currentTheme) + 1) % availableThemes.Count;
            ApplicationThemeSwitcher.Instance.CurrentTheme = availableThemes[nextIndex];
        }

        /// <summary>
        /// Set once in the constructor and never replaced.
        /// </summary>
        public ICommand SwitchApplicationThemeCommand { get; }

        /// <summary>
        /// Runs the editor interop's UTF-8 test.
        /// </summary>
        private void TestUTF8()
        {
            _editorInterop.TestUTF8();
        }

        public ICommand TestUTF8Command
        {
            get
            {
                return _testUTF8Command ?? (_testUTF8Command = new RelayCommand(TestUTF8, () => true));
            }
        }
    }
}
