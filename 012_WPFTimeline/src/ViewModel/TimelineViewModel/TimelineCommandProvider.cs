/*
 * Exposes the timeline's editing operations as WPF ICommand properties for menus, hotkeys and
 * context actions to bind to. Most commands are built on first read of their property and cached
 * in a backing field, so later reads return the same instance. Executing a command mostly hands
 * off to the timeline, track, interop manager or media-duration view model. Can-execute checks
 * query the current selection through the media provider, selection gate and the marker, quiz,
 * transition and effect managers. Selection, command-history and playhead-selection events update
 * cached flags and raise property changes, and the ActionCommand instances watch those changes to
 * refresh their enabled state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Bridge;
using WPFCommonFiles.Dialogs;
using WPFCommonViewModel.Command;
using WPFSharedFiles.Dialogs;
using WPFTimeline.Dialogs;
using WPFTimeline.Interfaces;
using WPFTimeline.Markers;
using WPFTimeline.Playhead;
using WPFTimeline.Quizzes;
using WPFTimeline.Transitions;
using WPFTimeline.ViewModel.EffectViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.MediaDuration;
using WPFElementsRes.Properties;
using WPFCommonFiles.QuickProperties;
using WPFSharedFiles.Performance;
using WPFSharedFiles.Services;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.Registry;
using InteropDependencies.Timeline;
using WPFCommonFiles.Interfaces;
using InteropDependencies.Timeline.Tracks;
using SharedManagedTypes.SupportedFileExtensions;

namespace WPFTimeline.ViewModel.TimelineViewModel
{
    /// <summary>
    /// Holds no editing state of its own beyond a few cached selection and undo flags; every
    /// operation is delegated to the injected services.
    /// </summary>
    public class TimelineCommandProvider : WPFCommonViewModel.ViewModel.ViewModelBase, ITimelineCommandProvider
    {
        /// <summary>
        /// Injected collaborators, each required non-null and assigned once in the constructor.
        /// </summary>
        private readonly ITimeline _timeline;
        private readonly ISelectionGate _selectionGate;
        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTracker;
        private readonly IBridgeAnalyticsEventTracker _bridgeAnalyticsEventTracker;
        private readonly IEditorInterop _interopManager;
        private readonly IMediaProvider _mediaProvider;
        private readonly IMarkerManager _markerManager;
        private readonly IQuizManager _quizManager;
        private readonly IPlayheadViewModel _playheadViewModel;
        private readonly ITransitionProvider _transitionProvider;
        private readonly IEffectManager _effectManager;
        private readonly ITrack _track;
        private readonly IMediaDurationModifierViewModel _mediaDurationModifierVM;
        private readonly IDispatcherService _dispatcherService;
        private readonly ISupportedFileExtensionChecker _supportedFileExtensionChecker;

        #region Bridge Interop support
        /// <summary>
        /// Backing fields for the lazily built commands; each stays null until its property is
        /// first read.
        /// </summary>
        private ICommand _groupSelectedItemsCommand;
        private ICommand _ungroupSelectedItemsCommand;
        private ICommand _unpackSelectedRevMediaCommand;
        private ICommand _modifyRevMediaCommand;

        private ICommand _sizeGroupToVisibleDimensionsCommand;
        private ICommand _sizeGroupToCustomDimensionsCommand;
        private ICommand _SeparateAudioAndVideoCommand;
        private ICommand _addAudioKeyframeCommand;
        private ICommand _changeTransitionStyleCommand;
        private ICommand _changeTransitionReverseFlagCommand;
        private ICommand _generateKeystrokesCommand;
        #endregion

        #region Undo Command
        /// <summary>
        /// Copies of the last command-history event; both start false, so Undo and Redo are
        /// disabled until the timeline reports history.
        /// </summary>
        private bool _canUndo;
        private bool _canRedo;

        /// <summary>
        /// Cached from the selection gate in OnMediaSelectionChanged and nowhere else here, so it
        /// reads false until the first selection change arrives.
        /// </summary>
        public bool IsGroupSelected
        {
            get;
            private set;
        }

        /// <summary>
        /// Set alongside IsGroupSelected and observed by UnpackSelectedRevMediaCommand to refresh
        /// its enabled state.
        /// </summary>
        public bool IsRevMediaSelected
        {
            get;
            private set;
        }

        /// <summary>
        /// True only when the selection gate reports exactly one rev media selected; it is the
        /// whole can-execute test of ModifyRevMediaCommand.
        /// </summary>
        public bool CanModifyRevMedia
        {
            get;
            private set;
        }

        private ICommand _undoCommand;
        private ICommand _redoCommand;
        private ICommand _applySmartFocusCommand;
        private ICommand _applySmartFocusToTimelineCommand;
        #endregion

        private ICommand _removeAllStitchesCommand;
        private ICommand _RemoveAllAnimationsOnSelectedMediaCommand;
        private ICommand _RemoveAllTransitionsOnSelectedMediaCommand;
        private ICommand _removeSelectedItemsCommand;
        private ICommand _removeAllAudioPointsCommand;
        private ICommand _silenceAudioCommand;
        private ICommand _restoreAudioCommand;
        private ICommand _copyVisualPropertiesCommand;
        private ICommand _pasteVisualPropertiesCommand;
        private ICommand _copyEffectsCommand;
        private ICommand _pasteEffectsCommand;
        private ICommand _extendFrameAtPlayheadCommand;
        private ICommand _addPlaceholderCommand;
        private ICommand _addPlaceholderHotkeyCommand;
        private ICommand _replaceWithPlaceholderCommand;
        private ICommand _SelectInMediaBinCommand;
        private ICommand _sizeGroupToCanvasDimensionsCommand;
        private ICommand _RippleDeleteCommand;
        private ICommand _pasteAtPlayheadPositionCommand;
        private ICommand _cutAtPlayheadPositionCommand;
        private ICommand _duplicateMediaCommand;
        private ICommand _copyAtPlayheadPositionCommand;
        private ICommand _stitchSelectedItemsCommand;
        private ICommand _modifyReversePlaybackSpeed;
        private ICommand _pausePlaybackCommand;
        private ICommand _modifyForwardPlaybackSpeedCommand;
        private ICommand _decreaseReversePlaybackSpeedCommand;
        private ICommand _decreaseForwardPlaybackSpeedCommand;
        
        private ICommand _setSelectedEffectsBypassAttributeValuesCommand;
        private ICommand _setSelectedTransitionsBypassAttributeValuesCommand;
        private ICommand _repeatMediaToLeftCommand;
        private ICommand _repeatMediaToRightCommand;

        /// <summary>
        /// Raised by SelectInMediaBin with the file names of the selected media; with no
        /// subscriber, the null-conditional invoke does nothing.
        /// </summary>
        public event EventHandler<SelectInMediaBinEventArgs> SelectInMediaBinClicked;

        /// <summary>
        /// Any null dependency throws ArgumentNullException naming that parameter, so a constructed
        /// instance never holds a null collaborator.
        /// </summary>
        public TimelineCommandProvider(ITimeline timeline, ISelectionGate selectionGate, IEditingAnalyticsEventTracker editingAnalyticsEventTracker, IBridgeAnalyticsEventTracker bridgeAnalyticsEventTracker, IEditorInterop interopManager,
            IMediaProvider mediaProvider, IMarkerManager markerManager, IQuizManager quizManager, IPlayheadViewModel playheadViewModel,
            ITransitionProvider transitionProvider, IEffectManager effectManager, ITrack track, IMediaDurationModifierViewModel mediaDurationModifierViewModel, 
            IDispatcherService dispatcherService, ISupportedFileExtensionChecker supportedFileExtensionChecker)
        {
            #region Constructor
            _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
            _selectionGate = selectionGate ?? throw new ArgumentNullException(nameof(selectionGate));
            _editingAnalyticsEventTracker = editingAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTracker));
            _bridgeAnalyticsEventTracker = bridgeAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(bridgeAnalyticsEventTracker));
            _interopManager = interopManager ?? throw new ArgumentNullException(nameof(interopManager));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _markerManager = markerManager ?? throw new ArgumentNullException(nameof(markerManager));
            _quizManager = quizManager ?? throw new ArgumentNullException(nameof(quizManager));
            _playheadViewModel = playheadViewModel ?? throw new ArgumentNullException(nameof(playheadViewModel));
            _transitionProvider = transitionProvider ?? throw new ArgumentNullException(nameof(transitionProvider));
            _effectManager = effectManager ?? throw new ArgumentNullException(nameof(effectManager));
            _track = track ?? throw new ArgumentNullException(nameof(track));
            _mediaDurationModifierVM = mediaDurationModifierViewModel ?? throw new System.ArgumentNullException(nameof(mediaDurationModifierViewModel));
            _dispatcherService = dispatcherService ?? throw new System.ArgumentNullException(nameof(dispatcherService));
            _supportedFileExtensionChecker = supportedFileExtensionChecker ?? throw new System.ArgumentNullException(nameof(supportedFileExtensionChecker));

            // Subscriptions are made only after every field is assigned, because the handlers read
            // _selectionGate, _dispatcherService and the undo properties.
            _selectionGate.MediaSelectionChanged += OnMediaSelectionChanged;
            _timeline.CommandHistoryChanged += CommandHistoryChangedHandler;

            _playheadViewModel.PlayheadSelectionChanged += PlayheadSelectionChanged;

            #endregion // Constructor

            // The one command built eagerly, since the property is get-only and must be set here;
            // the Color it receives is the command parameter.
            SetMediaColorCommand = new RelayCommand<Color>(SetMediaColor);
        }

        /// <summary>
        /// Refreshes all three selection flags from the gate before any notification is raised, so
        /// observers that react to one flag read current values for all three.
        /// </summary>
        private void OnMediaSelectionChanged(object sender, MediaSelectionChangedEventArgs e)
        {
            // Since this is called by the IInteropManager when it should know full well
            // that the timeline is done with its internal selected media lists, we can
            // query the timeline interop right now.
            IsGroupSelected = _selectionGate.IsGroupSelected();
            IsRevMediaSelected = _selectionGate.IsRevMediaSelected();
            CanModifyRevMedia = _selectionGate.IsExactlyOneRevMediaSelected();

            // The three notifications are raised through the dispatcher service, so bindings and
            // the ActionCommands observing these properties are updated on its dispatcher rather
            // than on the thread that raised the selection event.
            _dispatcherService.Invoke(() =>
            {
                OnPropertyChanged(nameof(IsGroupSelected));
                OnPropertyChanged(nameof(IsRevMediaSelected));
                OnPropertyChanged(nameof(CanModifyRevMedia));
            });
        }

        #region Group related commands
        /// <summary>
        /// Grouping runs inside a performance measurement under a fixed key, and the default
        /// quick-property names go to the new group; analytics is recorded only after the grouping
        /// call returns.
        /// </summary>
        private void GroupSelectedItems()
        {
            PerformanceTracker.Track("Timeline_GroupSelectedItems", () =>
            {
                _timeline.GroupSelectedItems(DefaultQuickPropertyNamesProvider.DefaultNames);
            });
            _editingAnalyticsEventTracker.GroupedMedia();
        }

        /// <summary>
        /// Enabled when the timeline is ready and at least one selected item is not internal rev
        /// media; a selection made up only of internal rev media leaves it disabled.
        /// </summary>
        public ICommand GroupSelectedItemsCommand => _groupSelectedItemsCommand ?? (_groupSelectedItemsCommand = new RelayCommand(GroupSelectedItems, () => {
            return (_timeline.IsReady && _mediaProvider.SelectedMedia().Any(m => !m.IsInternalRevMedia));
        }));

        /// <summary>
        /// If any selected group holds a quiz inside its visible range, a warning with OK and
        /// Cancel is shown first, and a false dialog result returns without ungrouping. With no
        /// such quiz, ungrouping happens straight away.
        /// </summary>
        private void UngroupSelectedItems()
        {
            bool regMediaExists = _mediaProvider.SelectedMedia().Any(vm => vm is GroupViewModel && vm.Quizzes.Any(q => q.IsInVisibleRange));
            if (regMediaExists)
            {
                if (!ReusableDialog.ShowModal(new MessageBoxContent("Camtasia Editor", Resources.IDS_Ungroup_With_Quiz, Resources.IDS_OK, Resources.IDS_Cancel, WPFCommonFiles.DataTypes.MessageBoxContentImage.Warning), false))
                {
                    return;
                }               
            }
            _timeline.UngroupSelectedItems();
        }

        /// <summary>
        /// Observe ties re-evaluation to IsGroupSelected change notifications, so enablement
        /// follows OnMediaSelectionChanged rather than being polled.
        /// </summary>
        public ICommand UngroupSelectedItemsCommand => _ungroupSelectedItemsCommand ?? (_ungroupSelectedItemsCommand = new ActionCommand(UngroupSelectedItems, () => _timeline.IsReady && IsGroupSelected).Observe(this, nameof(IsGroupSelected)));

        /// Command to Unpack the selected rev media
        private void UnpackSelectedRevMedia()
        {
            // The analytics event is recorded before the unpack call.
            _bridgeAnalyticsEventTracker.UnpackRevMedia();
            _timeline.UnpackSelectedRevMedia();
        }

        public ICommand UnpackSelectedRevMediaCommand => _unpackSelectedRevMediaCommand ?? (_unpackSelectedRevMediaCommand = new ActionCommand(UnpackSelectedRevMedia, () => _timeline.IsReady && IsRevMediaSelected).Observe(this, nameof(IsRevMediaSelected)));

        /// <summary>
        /// Filters the selection to rev media and acts only when exactly one remains and it is a
        /// GroupViewModel. With zero, two or more, or a different view model type, nothing is sent.
        /// </summary>
        private void ModifyRevMedia()
        {
            List<IMediaViewModel> selectedMedia = _mediaProvider.SelectedMedia().FindAll(vm => vm.IsRevMedia).ToList();
            if (selectedMedia.Count == 1 && selectedMedia[0] is GroupViewModel groupVM)
            {
                groupVM.SendRevMediaToRev();
            }
        }

        /// <summary>
        /// Unlike most commands here, this one does not also require _timeline.IsReady.
        /// </summary>
        public ICommand ModifyRevMediaCommand => _modifyRevMediaCommand ?? (_modifyRevMediaCommand = new ActionCommand(ModifyRevMedia, () => CanModifyRevMedia).Observe(this, nameof(CanModifyRevMedia)));

        private void SizeGroupToCanvasDimensions()
        {
            _timeline.ResizeSelectedGroupsToCanvasSize();
        }
        
        private void SizeGroupToCustomDimensions()
        {
            // The dialog starts from the current size of the selected groups. A resize happens
            // only when the dialog returns true and its view model is a GroupSizeDlgViewModel,
            // using its width and height.
            var dlg = new GroupSizeDimensionsDlg(_timeline.GetSelectedGroupSize());
            if (ReusableDialog.ShowModal(dlg, false))
            {
                var vm = dlg.ViewModel as GroupSizeDlgViewModel;
                if (vm != null)
                {
                    // User has set dimensions
                    _timeline.ResizeSelectedGroups(new Size(vm.GroupWidth, vm.GroupHeight));
                }
            }
        }
        
        private void SizeGroupToVisibleDimensions()
        {
            _timeline.ResizeSelectedGroupsToVisibleSize();
        }

        /// <summary>
        /// The can-execute predicate returns true, so nothing in this class disables the command.
        /// </summary>
        public ICommand SizeGroupToVisibleDimensionsCommand => _sizeGroupToVisibleDimensionsCommand ?? (_sizeGroupToVisibleDimensionsCommand = new RelayCommand(SizeGroupToVisibleDimensions, () =>
        {       
            return true;
        }));

        /// <summary>
        /// Also always enabled here; cancelling the dialog leaves the groups as they were.
        /// </summary>
        public ICommand SizeGroupToCustomDimensionsCommand => _sizeGroupToCustomDimensionsCommand ?? (_sizeGroupToCustomDimensionsCommand = new RelayCommand(SizeGroupToCustomDimensions, () =>
        {       
            return true;
        }));

        #endregion

        #region Media related commands

        public ICommand SeparateAudioAndVideoCommand
        {
            // Execution and can-execute both go to the timeline, which decides whether any
            // selected item can be unlinked.
            get { return _SeparateAudioAndVideoCommand ?? (_SeparateAudioAndVideoCommand = new RelayCommand(() => _timeline.UnlinkAudio(), () => _timeline.CanUnlinkAnySelected())); }
        }

        /// <summary>
        /// Returns the selected item with audio only when exactly one such item exists; zero or two
        /// or more give null, as does one that is not a MediaViewModelBase. The filter is
        /// enumerated twice, once by Count and once by First.
        /// </summary>
        private MediaViewModelBase GetSingleSelectedAudioMedia()
        {
            var mediaViewModels = _mediaProvider.SelectedMedia().Where(vm => vm.HasAudio);
            return (mediaViewModels.Count() == 1) ? mediaViewModels.First() as MediaViewModelBase : null;
        }

        /// <summary>
        /// Converts the playhead's global time into a time relative to the media's start. For
        /// example, playhead 5000 with media start 2000 gives 3000. A playhead before the start
        /// yields a negative value, which is passed on as is, and checked arithmetic throws
        /// OverflowException if the subtraction overflows a long.
        /// </summary>
        private void AddAudioKeyframe()
        {
            var mediaVM = GetSingleSelectedAudioMedia();
            if (mediaVM != null)
            {
                long currentTimestamp = _playheadViewModel.CurrentTime;
                long mediaStartTime = mediaVM.MediaTimeDetails.GlobalStartTime;
                long timeRelativeToMedia = checked(currentTimestamp - mediaStartTime);

                mediaVM.AddAudioKeyframe(timeRelativeToMedia);
            }
        }

        /// <summary>
        /// Shares the helper with the action, so it is enabled exactly when one selected item has
        /// audio.
        /// </summary>
        public ICommand AddAudioKeyframeCommand => _addAudioKeyframeCommand ?? (_addAudioKeyframeCommand = new RelayCommand(AddAudioKeyframe, () => GetSingleSelectedAudioMedia() != null));

        #endregion

        #region Transition related commands

        /// <summary>
        /// The bool parameter is passed straight through as the full-overlap flag; the predicate
        /// accepts any value.
        /// </summary>
        public ICommand ChangeTransitionStyleCommand => _changeTransitionStyleCommand ?? (_changeTransitionStyleCommand = new RelayCommand<bool>(fullOverlap => _timeline.ChangeTransitionStyle(fullOverlap), x => true));
        /// <summary>
        /// The parameter is negated before it is passed on: a command parameter of true sends false
        /// to the timeline, and false sends true.
        /// </summary>
        public ICommand ChangeTransitionReverseFlagCommand => _changeTransitionReverseFlagCommand ?? (_changeTransitionReverseFlagCommand = new RelayCommand<bool>(isReversed => _timeline.ChangeTransitionReverseFlag(!isReversed), _ => true));

        #endregion // Transition related commands
        /// <summary>
        /// Checks every media item in the project, not only the selection, for IsTrec, so the
        /// command can be enabled with nothing selected.
        /// </summary>
        private bool CanGenerateKeystrokes()
        {
            return _mediaProvider.AllMedia().Any(media => media.IsTrec);
        }
        public ICommand GenerateKeystrokesCommand => _generateKeystrokesCommand ?? (_generateKeystrokesCommand = new RelayCommand(() => _interopManager.GenerateKeystrokes(), CanGenerateKeystrokes));
        #region Undo/redo stuff

        /// <summary>
        /// Written by CommandHistoryChangedHandler through SetProperty on the base view model;
        /// UndoCommand reads it.
        /// </summary>
        public bool CanUndo
        {
            get { return _canUndo; }
            set { SetProperty(ref _canUndo, value); }
        }

        public bool CanRedo
        {
            get { return _canRedo; }
            set { SetProperty(ref _canRedo, value); }
        }

        /// <summary>
        /// Copies both flags straight from the event args, so these properties mirror the
        /// timeline's last report.
        /// </summary>
        private void CommandHistoryChangedHandler(object sender, CommandHistoryEventArgs e)
        {
            CanUndo = e.CanUndo;
            CanRedo = e.CanRedo;                 
        }

        /// <summary>
        /// Enablement reads the cached CanUndo rather than asking the timeline directly.
        /// </summary>
        public ICommand UndoCommand => _undoCommand ?? (_undoCommand = new RelayCommand(TimelineUndo, () => CanUndo));

        public ICommand RedoCommand => _redoCommand ?? (_redoCommand = new RelayCommand(() => _timeline.Redo(), CanExecuteRedo));

        /// <summary>
        /// Any text editing in progress is stopped through the interop manager before the timeline
        /// undo runs.
        /// </summary>
        private void TimelineUndo()
        {
            _interopManager.StopTextEditing();
            _timeline.Undo();
        }

        private bool CanExecuteRedo()
        {
            return CanRedo;
        }

        /// <summary>
        /// Both smart-focus commands require a ready timeline and then defer to the timeline's own
        /// check for the selection or for the whole timeline.
        /// </summary>
        public ICommand ApplySmartFocusCommand => _applySmartFocusCommand ?? (_applySmartFocusCommand = new RelayCommand(() => _timeline.ApplySmartFocus(), () => _timeline.IsReady && _timeline.CanApplySmartFocus()));

        public ICommand ApplySmartFocusToTimelineCommand => _applySmartFocusToTimelineCommand ?? (_applySmartFocusToTimelineCommand = new RelayCommand(() => _timeline.ApplySmartFocusToTimeline(), () => _timeline.IsReady && _timeline.CanApplySmartFocusToTimeline()));

        #endregion

        #region Misc commands

        /// <summary>
        /// Works through the track rather than the timeline, for both the action and its
        /// can-execute test.
        /// </summary>
        public ICommand ExtendFrameAtPlayheadCommand => _extendFrameAtPlayheadCommand ?? (_extendFrameAtPlayheadCommand = new RelayCommand(() => _track.ExtendFrameAtPlayhead(), () => _track.CanExtendFrameAtPlayhead()));

        private void RemoveAllStitches()
        {
            _track.RemoveAllStitches();
        }

        /// <summary>
        /// Enabled when any selected item is stitched media, but the removal itself is asked of the
        /// track without passing the selection.
        /// </summary>
        public ICommand RemoveAllStitchesCommand => _removeAllStitchesCommand ?? (_removeAllStitchesCommand = new RelayCommand(RemoveAllStitches, CanRemoveAllStitches));

        private bool CanRemoveAllStitches()
        {
            return _mediaProvider.SelectedMedia().Any(mediaVM => mediaVM.IsStitchedMedia);
        }

        /// <summary>
        /// Enabled when at least one selected item has an animation; the timeline then works on its
        /// own selected media.
        /// </summary>
        private bool CanRemoveAllAnimationsOnSelectedMedia()
        {
            return _mediaProvider.SelectedMedia().Any(mediaVM => mediaVM.HasAnimation);
        }

        public ICommand RemoveAllAnimationsOnSelectedMediaCommand => _RemoveAllAnimationsOnSelectedMediaCommand ?? (_RemoveAllAnimationsOnSelectedMediaCommand = new RelayCommand(() => _timeline.RemoveAllAnimationsOnSelectedMedia(), CanRemoveAllAnimationsOnSelectedMedia));

        /// <summary>
        /// Enabled when any selected item has a transition connected to it.
        /// </summary>
        private bool CanRemoveAllTransitionsOnSelectedMedia()
        {
            return _mediaProvider.SelectedMedia().Any(mediaVM => mediaVM.HasConnectedTransition);
        }

        public ICommand RemoveAllTransitionsOnSelectedMediaCommand => _RemoveAllTransitionsOnSelectedMediaCommand ?? (_RemoveAllTransitionsOnSelectedMediaCommand = new RelayCommand(() => _timeline.RemoveAllTransitionsOnSelectedMedia(), CanRemoveAllTransitionsOnSelectedMedia));

        /// <summary>
        /// An active playhead selection decides the result alone: it is enabled only if the
        /// timeline finds something inside it, even when markers or quizzes are also selected.
        /// Without one, it is enabled if any of these hold: selected non-internal media, a selected
        /// transition, marker or quiz, or deletable selected effects.
        /// </summary>
        private bool CanRemoveSelectedItems()
        {
            // from RemoveSelectedItemsForm::CanRemoveSelectedItems
            if (_playheadViewModel.HasPlayheadSelection)
                return _timeline.IsAnythingInPlayheadSelection();
            return HasNonInternalRevMediaSelected || _transitionProvider.SelectedTransition().Any()
                || _markerManager.GetSelectedMarkers().Any()
                || _quizManager.SelectedQuizzes().Any()
                || _effectManager.CanDeleteSelectedEffects();
        }

        /// <summary>
        /// Shared by CanRemoveSelectedItems and CanRippleDelete.
        /// </summary>
        private bool HasNonInternalRevMediaSelected => _mediaProvider.SelectedMedia().Any(m => !m.IsInternalRevMedia);

        /// <summary>
        /// Passes false to RemoveSelectedItems; RippleDelete calls the same method with true.
        /// </summary>
        public ICommand RemoveSelectedItemsCommand => _removeSelectedItemsCommand ?? (_removeSelectedItemsCommand = new RelayCommand(() => _timeline.RemoveSelectedItems(false), CanRemoveSelectedItems));

        /// <summary>
        /// The bool parameter goes to both the action and the can-execute check, so each mode is
        /// enabled on its own.
        /// </summary>
        public ICommand RemoveAllAudioPointsCommand => _removeAllAudioPointsCommand ?? (_removeAllAudioPointsCommand = new RelayCommand<bool>(usePlayheadSelection => _timeline.RemoveAllAudioPoints(usePlayheadSelection), usePlayheadSelection => _timeline.CanRemoveAllAudioPoints(usePlayheadSelection)));

         /// <summary>
         /// Needs either a playhead selection at least one frame long or some selected media, and
         /// also the timeline's permission to adjust volume. Its change notification is raised only
         /// from PlayheadSelectionChanged.
         /// </summary>
         public bool CanAdjustAudio => (_playheadViewModel.SelectionDurationInFrames > 0 || _mediaProvider.SelectedMedia().Any()) && _timeline.CanAdjustVolume();

        /// <summary>
        /// Silence sets volume 0 and Restore sets volume 1; both share the CanAdjustAudio test.
        /// </summary>
        public ICommand SilenceAudioCommand => _silenceAudioCommand ?? (_silenceAudioCommand = new RelayCommand(() => _timeline.SetVolume(0), () => CanAdjustAudio));
        public ICommand RestoreAudioCommand => _restoreAudioCommand ?? (_restoreAudioCommand = new RelayCommand(() => _timeline.SetVolume(1), () => CanAdjustAudio));
        public ICommand CopyVisualPropertiesCommand => _copyVisualPropertiesCommand ?? (_copyVisualPropertiesCommand = new RelayCommand(() => _timeline.CopyVisualProperties(), () => _timeline.CanCopyVisualProperties()));
        public ICommand PasteVisualPropertiesCommand => _pasteVisualPropertiesCommand ?? (_pasteVisualPropertiesCommand = new RelayCommand(() => _timeline.PasteVisualProperties(), () => _timeline.CanPasteVisualProperties())); // This is a more accurate test on whether to disable Paste Visual Properties.

        public ICommand CopyEffectsCommand => _copyEffectsCommand ?? (_copyEffectsCommand = new RelayCommand(() => _timeline.CopyEffects(), () => _timeline.CanCopyEffects()));
        /// <summary>
        /// Pastes effects, then takes each id the paste returns, looks up the media view model with
        /// that id, marks it as having an effect being added and shows its added popup. An empty
        /// result does nothing further.
        /// </summary>
        private void doPasteEffects()
        {
            foreach (var addedEffectId in _timeline.PasteEffects())
            {
                var addedMediaVM = _mediaProvider.MediaFromId(addedEffectId);
                addedMediaVM.EffectBeingAdded = true;
                addedMediaVM.ShowEffectAddedPopup(false);
            }
        }
        public ICommand PasteEffectsCommand => _pasteEffectsCommand ?? (_pasteEffectsCommand = new RelayCommand(() => doPasteEffects(), () => _timeline.CanPasteEffects()));

        /// <summary>
        /// The placeholder duration is read from native config on every call, in milliseconds as
        /// its config key states. The placeholder gets the default localized name and an empty
        /// second argument, and the hotkey flag goes only to analytics.
        /// </summary>
        private void AddPlaceholder(bool viaHotkey)
        {
            int placeholderDurationMs = _interopManager.GetNativeConfigIntValue(NativeConfigType.PlaceholderDurationMs);
            _timeline.AddPlaceholder(Resources.IDS_Placeholder_Default_Name, String.Empty, placeholderDurationMs);
            _editingAnalyticsEventTracker.AddPlaceholder(viaHotkey);
        }

        /// <summary>
        /// Built without a can-execute predicate; the hotkey variant differs only in the flag it
        /// records.
        /// </summary>
        public ICommand AddPlaceholderCommand => _addPlaceholderCommand ?? (_addPlaceholderCommand = new RelayCommand(() => AddPlaceholder(viaHotkey: false)));

        public ICommand AddPlaceholderHotkeyCommand => _addPlaceholderHotkeyCommand ?? (_addPlaceholderHotkeyCommand = new RelayCommand(() => AddPlaceholder(viaHotkey: true)));


        #region Replace with placeholder
        /// <summary>
        /// Uses the same test as HasNonInternalRevMediaSelected: at least one selected item that is
        /// not internal rev media.
        /// </summary>
        private bool CanReplaceWithPlaceholder()
        {
            return _mediaProvider.SelectedMedia().Any(m => !m.IsInternalRevMedia);
        }

        private void ReplaceWithPlaceholder()
        {
            _timeline.ReplaceSelectedMediaOnTimelineWithPlaceholder(Resources.IDS_Placeholder_Default_Name);
        }

        public ICommand ReplaceWithPlaceholderCommand => _replaceWithPlaceholderCommand ?? (_replaceWithPlaceholderCommand = new RelayCommand(() => ReplaceWithPlaceholder(), CanReplaceWithPlaceholder));
        #endregion // Replace with placeholder

        #region Select in Media Bin

        /// <summary>
        /// Enabled when at least one selected item has a non-null, non-empty file name.
        /// </summary>
        private bool CanSelectInMediaBin()
        {
            return _mediaProvider.SelectedMedia().Where(m => !string.IsNullOrEmpty(m.FileName)).Any();
        }

        /// <summary>
        /// Collects the file name of every selected item in selection order and raises
        /// SelectInMediaBinClicked with that list.
        /// </summary>
        private void SelectInMediaBin()
        {
            List<string> fileNames = _mediaProvider.SelectedMedia().Select(m => m.FileName).ToList();
            SelectInMediaBinClicked?.Invoke(this, new SelectInMediaBinEventArgs(fileNames));
        }

        public ICommand SelectInMediaBinCommand => _SelectInMediaBinCommand ?? (_SelectInMediaBinCommand = new RelayCommand(() => SelectInMediaBin(), () => CanSelectInMediaBin()));

        #endregion // Select in Media Bin

        /// <summary>
        /// The predicate returns true, so resizing to canvas size is never disabled from here.
        /// </summary>
        public ICommand SizeGroupToCanvasDimensionsCommand => _sizeGroupToCanvasDimensionsCommand ?? (_sizeGroupToCanvasDimensionsCommand = new RelayCommand(SizeGroupToCanvasDimensions, () =>
                                                                                                                                      {
                                                                                                                                          return true;
                                                                                                                                      }));

        /// <summary>
        /// Only CanAdjustAudio depends on the playhead selection among this class's properties, so
        /// it is the only one notified.
        /// </summary>
        private void PlayheadSelectionChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(CanAdjustAudio));
        } 
        #endregion

        /// <summary>
        /// Enabled by either an active playhead selection or selected non-internal media; markers,
        /// quizzes, transitions and effects alone do not enable it.
        /// </summary>
        private bool CanRippleDelete()
        {
            return _playheadViewModel.HasPlayheadSelection || HasNonInternalRevMediaSelected;
        }

        private void RippleDelete()
        {
            // Measured under its own performance key; the true argument selects ripple removal in
            // the shared RemoveSelectedItems call.
            PerformanceTracker.Track("Timeline_RippleDelete", () => _timeline.RemoveSelectedItems(true));
        }

        public ICommand RippleDeleteCommand => _RippleDeleteCommand ?? (_RippleDeleteCommand = new RelayCommand(RippleDelete, CanRippleDelete));

        /// <summary>
        /// The four edit commands here use RelayCommandWithWaitCursor, and each requires a ready
        /// timeline before its own check.
        /// </summary>
        public ICommand PasteAtPlayheadPositionCommand => _pasteAtPlayheadPositionCommand ?? (_pasteAtPlayheadPositionCommand = new RelayCommandWithWaitCursor(() => _timeline.PasteAtPlayheadPosition(), () => _timeline.IsReady && _timeline.CanPaste()));

        public ICommand CutAtPlayheadPositionCommand => _cutAtPlayheadPositionCommand ?? (_cutAtPlayheadPositionCommand = new RelayCommandWithWaitCursor(() => _timeline.CutAtPlayheadPosition(), () => _timeline.IsReady && _timeline.CanCutAtPlayheadPosition()));

        /// <summary>
        /// Duplicate is enabled by any selected non-internal media, with no timeline-side check.
        /// </summary>
        public ICommand DuplicateMediaCommand => _duplicateMediaCommand ?? (_duplicateMediaCommand = new RelayCommandWithWaitCursor(() => _timeline.DuplicateMedia(), () => _timeline.IsReady && _mediaProvider.SelectedMedia().Any(m => !m.IsInternalRevMedia)));

        public ICommand CopyAtPlayheadPositionCommand => _copyAtPlayheadPositionCommand ?? (_copyAtPlayheadPositionCommand = new RelayCommandWithWaitCursor(() => _timeline.CopyAtPlayheadPosition(), () => _timeline.IsReady && _timeline.CanCopyAtPlayheadPosition()));

        public ICommand StitchSelectedItemsCommand => _stitchSelectedItemsCommand ?? (_stitchSelectedItemsCommand = new RelayCommand(() => _timeline.StitchSelectedItems(), () => _timeline.IsReady && _timeline.CanStitchSelectedItems()));
        
        /// <summary>
        /// The same interop methods serve both the modify and the decrease commands: these pass
        /// false to the action and to its check, while the Decrease commands pass true.
        /// </summary>
        public ICommand ModifyReversePlaybackSpeed => _modifyReversePlaybackSpeed ?? (_modifyReversePlaybackSpeed = new AudibleRelayCommand(() => _interopManager.ModifyReversePlaybackSpeed(false), () => _interopManager.CanModifyReversePlaybackSpeed(false)));
        /// <summary>
        /// Built without a can-execute predicate.
        /// </summary>
        public ICommand PausePlaybackCommand => _pausePlaybackCommand ?? (_pausePlaybackCommand = new RelayCommand(() => _interopManager.PausePlayback()));
        public ICommand ModifyForwardPlaybackSpeedCommand => _modifyForwardPlaybackSpeedCommand ?? (_modifyForwardPlaybackSpeedCommand = new AudibleRelayCommand(() => _interopManager.ModifyForwardPlaybackSpeed(false), () => _interopManager.CanModifyForwardPlaybackSpeed(false)));


        /// <summary>
        /// Passes true to both CanModifyReversePlaybackSpeed and ModifyReversePlaybackSpeed.
        /// </summary>
        public ICommand DecreaseReversePlaybackSpeedCommand => _decreaseReversePlaybackSpeedCommand ?? (_decreaseReversePlaybackSpeedCommand = new AudibleRelayCommand(DecreaseReversePlaybackSpeed, () => _interopManager.CanModifyReversePlaybackSpeed(true)));

        private void DecreaseReversePlaybackSpeed()
        {
            _interopManager.ModifyReversePlaybackSpeed(true);
        }

        /// <summary>
        /// Passes true to both CanModifyForwardPlaybackSpeed and ModifyForwardPlaybackSpeed.
        /// </summary>
        public ICommand DecreaseForwardPlaybackSpeedCommand => _decreaseForwardPlaybackSpeedCommand ?? (_decreaseForwardPlaybackSpeedCommand = new AudibleRelayCommand(DecreaseForwardPlaybackSpeed, () => _interopManager.CanModifyForwardPlaybackSpeed(true)));

        private void DecreaseForwardPlaybackSpeed()
        {
            _interopManager.ModifyForwardPlaybackSpeed(true);
        }
        
        private void SetSelectedEffectsBypassAttributeValues(bool isBypassed)
        {
            _timeline.SetSelectedEffectsBypassAttributeValues(isBypassed);
        }

        /// <summary>
        /// The bool command parameter becomes the bypass value for every selected effect; there is
        /// no can-execute predicate.
        /// </summary>
        public ICommand SetSelectedEffectsBypassAttributeValuesCommand => _setSelectedEffectsBypassAttributeValuesCommand ?? (_setSelectedEffectsBypassAttributeValuesCommand = new RelayCommand<bool>(SetSelectedEffectsBypassAttributeValues));

        private void SetSelectedTransitionsBypassAttributeValues(bool isBypassed)
        {
            _timeline.SetSelectedTransitionsBypassAttributeValues(isBypassed);
        }

        /// <summary>
        /// Same pattern as the effects bypass command, applied to the selected transitions.
        /// </summary>
        public ICommand SetSelectedTransitionsBypassAttributeValuesCommand => _setSelectedTransitionsBypassAttributeValuesCommand ?? (_setSelectedTransitionsBypassAttributeValuesCommand = new RelayCommand<bool>(SetSelectedTransitionsBypassAttributeValues));

        /// <summary>
        /// Both duration commands are returned from the media-duration view model on each read
        /// rather than cached here.
        /// </summary>
        public ICommand ChangeMediaDurationCommand => _mediaDurationModifierVM.ChangeMediaDurationCommand;

        public ICommand ChangeMediaDurationAtOffsetCommand => _mediaDurationModifierVM.ChangeMediaDurationAtOffsetCommand;

        /// <summary>
        /// The command parameter is the media view model; its MediaId is what reaches the timeline
        /// for both the check and the repeat.
        /// </summary>
        public ICommand RepeatMediaToLeftCommand => _repeatMediaToLeftCommand ?? (_repeatMediaToLeftCommand = new RelayCommand<MediaViewModelBase>(RepeatMediaToLeft, CanRepeatMediaToLeft));

        private bool CanRepeatMediaToLeft(MediaViewModelBase mediaVM)
        {
            return _timeline.IsReady && _timeline.CanRepeatMediaToLeft(mediaVM.MediaId);
        }

        private void RepeatMediaToLeft(MediaViewModelBase mediaVM)
        {
            _timeline.RepeatMediaToLeft(mediaVM.MediaId);
        }

        public ICommand RepeatMediaToRightCommand => _repeatMediaToRightCommand ?? (_repeatMediaToRightCommand = new RelayCommand<MediaViewModelBase>(RepeatMediaToRight, CanRepeatMediaToRight));

        private bool CanRepeatMediaToRight(MediaViewModelBase mediaVM)
        {
            return _timeline.IsReady && _timeline.CanRepeatMediaToRight(mediaVM.MediaId);
        }

        private void RepeatMediaToRight(MediaViewModelBase mediaVM)
        {
            _timeline.RepeatMediaToRight(mediaVM.MediaId);
        }

        /// <summary>
        /// Tries the left direction first and asks about the right only when left is not possible;
        /// both require a ready timeline.
        /// </summary>
        public bool CanRepeatMedia(MediaViewModelBase mediaVM) => CanRepeatMediaToLeft(mediaVM) || CanRepeatMediaToRight(mediaVM);

        public ICommand SetMediaColorCommand { get; }

        /// <summary>
        /// The color comes from the command parameter of SetMediaColorCommand and goes to the
        /// timeline unchanged.
        /// </summary>
        private void SetMediaColor(Color color)
        {
            _timeline.SetMediaColor(color);
        }
    }
}
