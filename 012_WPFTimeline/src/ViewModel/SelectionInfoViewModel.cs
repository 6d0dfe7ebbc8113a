/*
 * Exposes the timeline's selection commands to the view: extending the selection along a clip's
 * track, selecting relative to the playhead, selecting everything, clearing, and exporting the
 * playhead range. Each command is built on first access and then reused. The track-relative
 * commands walk the selected media themselves. The playhead and select-all commands delegate to
 * the selection gate or the timeline, and most gate calls are wrapped in the properties panel's
 * start and end delay-update calls. Clearing and producing read state from the playhead view model
 * and from the media, transition, marker, quiz and effect sources.
 */
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.Analytics;
using InteropDependencies.Timeline;
using WPFCommonFiles.Interfaces;
using InteropDependencies.PropertiesPanel;
using System;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.Production;
using WPFCommonViewModel.Command;
using WPFTimeline.Interfaces;
using WPFTimeline.Markers;
using WPFTimeline.Playhead;
using WPFTimeline.Quizzes;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.ViewModel.EffectViewModel;
using WPFTimeline.Transitions;

namespace WPFTimeline.ViewModel
{
    public class SelectionInfoViewModel : ISelectionInfoViewModel
    {
        private readonly IMediaProvider _mediaProvider;
        private readonly ITimeline _timeline;
        private readonly ISelectionGate _selectionGate;
        private readonly IPlayheadViewModel _playheadViewModel;
        private readonly IEditorInterop _interopManager;
        private readonly ITransitionProvider _transitionProvider;
        private readonly IMarkerManager _markerManager;
        private readonly IQuizManager _quizManager;
        private readonly IEffectManager _effectManager;
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly ShareManager _shareManager;

        /// <summary>
        /// Backing fields for the lazily built commands; each stays null until its property is
        /// first read and is reused after that.
        /// </summary>
        private ICommand _selectPrecedingMediaCommand;
        private ICommand _selectSucceedingMediaCommand;
        private ICommand _selectToBeginningOfMediaCommand;
        private ICommand _selectToEndOfMediaCommand;
        private ICommand _selectAllMediaUnderPlayheadCommand;
        private ICommand _selectAllMediaCommand;
        private ICommand _selectAllMediaToLeftCommand;
        private ICommand _selectAllMediaToRightCommand;
        private ICommand _selectFirstOrNextMediaAtPlayheadCommand;
        private ICommand _clearSelectionCommand;
        private ICommand _produceSelectionCommand;

        public SelectionInfoViewModel(IMediaProvider mediaProvider,
                                      ITimeline timeline,
                                      ISelectionGate selectionGate,
                                      IPlayheadViewModel playheadViewModel,
                                      IEditorInterop interopManager,
                                      ITransitionProvider transitionProvider,
                                      IMarkerManager markerManager,
                                      IQuizManager quizManager,
                                      IEffectManager effectManager,
                                      IPropertiesPanel propertiesPanel,
                                      ShareManager shareManager)
        {
            // All eleven dependencies are required, and the first null one throws at construction,
            // so no command can later run against a missing service.
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
            _selectionGate = selectionGate ?? throw new ArgumentNullException(nameof(selectionGate));
            _playheadViewModel = playheadViewModel ?? throw new ArgumentNullException(nameof(playheadViewModel));
            _interopManager = interopManager ?? throw new ArgumentNullException(nameof(interopManager));
            _transitionProvider = transitionProvider ?? throw new ArgumentNullException(nameof(transitionProvider));
            _markerManager = markerManager ?? throw new ArgumentNullException(nameof(markerManager));
            _quizManager = quizManager ?? throw new ArgumentNullException(nameof(quizManager));
            _effectManager = effectManager ?? throw new ArgumentNullException(nameof(effectManager));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _shareManager = shareManager ?? throw new ArgumentNullException(nameof(shareManager));
        }

        /// <summary>
        /// Enabled only when some selected clip has an unselected clip on its own track that starts
        /// earlier. If every earlier clip is already selected, the command greys out. Example: the
        /// selected clip starts at 100 and an unselected clip starts at 50, so it returns true.
        /// </summary>
        private bool CanSelectPrecedingMedia()
        {
            foreach (var mediaVM in _mediaProvider.SelectedMedia())
            {
                if (mediaVM.ParentTrack.MediaList.Any(mediaOnTrack =>
                    mediaOnTrack.MediaTimeDetails.StartTimeWithOffset < mediaVM.MediaTimeDetails.StartTimeWithOffset &&
                    !mediaOnTrack.IsSelected))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Walks each selected clip's track and selects every clip that starts earlier. Clips on
        /// other tracks are never touched.
        /// </summary>
        private void SelectPrecedingMedia()
        {
            var selectedMedia = _mediaProvider.SelectedMedia();

            foreach (var mediaVM in selectedMedia)
            {
                foreach (var mediaOnTrack in mediaVM.ParentTrack.MediaList)
                {
                    // The comparison is strict, so a clip starting at exactly the same offset as
                    // the selected one is not added. Example: with the selection at 100 and clips
                    // at 0, 50 and 100, only 0 and 50 are selected.
                    if (mediaOnTrack.MediaTimeDetails.StartTimeWithOffset < mediaVM.MediaTimeDetails.StartTimeWithOffset)
                        mediaOnTrack.SetIsSelected(true, true);
                }
            }
        }

        public ICommand SelectPrecedingMediaCommand => _selectPrecedingMediaCommand ??=
            new RelayCommand(SelectPrecedingMedia, CanSelectPrecedingMedia);

        /// <summary>
        /// Mirror of CanSelectPrecedingMedia. It is true when any selected clip has an unselected
        /// clip on its track that starts later.
        /// </summary>
        private bool CanSelectSucceedingMedia()
        {
            foreach (var mediaVM in _mediaProvider.SelectedMedia())
            {
                if (mediaVM.ParentTrack.MediaList.Any(mediaOnTrack =>
                    mediaOnTrack.MediaTimeDetails.StartTimeWithOffset > mediaVM.MediaTimeDetails.StartTimeWithOffset &&
                    !mediaOnTrack.IsSelected))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Selects every clip on each selected clip's track that starts strictly later, in the same
        /// way as SelectPrecedingMedia but looking forward.
        /// </summary>
        private void SelectSucceedingMedia()
        {
            var selectedMedia = _mediaProvider.SelectedMedia();

            foreach (var mediaVM in selectedMedia)
            {
                foreach (var mediaOnTrack in mediaVM.ParentTrack.MediaList)
                {
                    if (mediaOnTrack.MediaTimeDetails.StartTimeWithOffset > mediaVM.MediaTimeDetails.StartTimeWithOffset)
                        mediaOnTrack.SetIsSelected(true, true);
                }
            }
        }

        public ICommand SelectSucceedingMediaCommand => _selectSucceedingMediaCommand ??=
            new RelayCommand(SelectSucceedingMedia, CanSelectSucceedingMedia);

        /// <summary>
        /// Thin pass-through so the two range commands below can state which media edges count as
        /// "over".
        /// </summary>
        private bool IsPlayheadOverMedia(bool includeStart, bool includeEnd)
        {
            return _timeline.IsPlayheadOverMedia(includeStart, includeEnd);
        }

        /// <summary>
        /// Range runs to the media start, and the check excludes the start edge but includes the
        /// end edge. The end-of-media command below uses the mirrored flags.
        /// </summary>
        public ICommand SelectToBeginningOfMediaCommand => _selectToBeginningOfMediaCommand ??= new RelayCommand(
            () => { _timeline.SetPlayheadRangeToMediaStartOrEnd(true); },
            () => IsPlayheadOverMedia(false, true));

        public ICommand SelectToEndOfMediaCommand => _selectToEndOfMediaCommand ??= new RelayCommand(
            () => { _timeline.SetPlayheadRangeToMediaStartOrEnd(false); },
            () => IsPlayheadOverMedia(true, false));

        /// <summary>
        /// Always enabled. Unlike the select-all commands below, this gate call is not wrapped in
        /// the properties panel's delay-update calls.
        /// </summary>
        public ICommand SelectAllMediaUnderPlayheadCommand => _selectAllMediaUnderPlayheadCommand ?? (_selectAllMediaUnderPlayheadCommand = new RelayCommand(() =>
            {
                _selectionGate.SelectAllMediaAtPlayhead();
            },
            () => true));

        public ICommand SelectAllMediaCommand => _selectAllMediaCommand ??
                                                 (_selectAllMediaCommand =
                                                     new RelayCommand(SelectAllTimelineMedias, () => true));

        /// <summary>
        /// The delay-update pair brackets the gate call, so the properties panel is told to hold
        /// updates while many items change selection at once. The same pattern is used for the
        /// left, right and first-or-next commands.
        /// </summary>
        private void SelectAllTimelineMedias()
        {
            _propertiesPanel.StartDelayUpdate();
            _selectionGate.SelectAllMedia();
            _propertiesPanel.EndDelayUpdate();
        }

        public ICommand SelectAllMediaToLeftCommand => _selectAllMediaToLeftCommand ??
                                                 (_selectAllMediaToLeftCommand =
                                                     new RelayCommand(SelectAllMediaToLeftOfPlayhead, () => true));

        private void SelectAllMediaToLeftOfPlayhead()
        {
            _propertiesPanel.StartDelayUpdate();
            _selectionGate.SelectAllMediaToLeftOfPlayhead();
            _propertiesPanel.EndDelayUpdate();
        }

        public ICommand SelectAllMediaToRightCommand => _selectAllMediaToRightCommand ??
                                                      (_selectAllMediaToRightCommand =
                                                          new RelayCommand(SelectAllMediaToRightOfPlayhead, () => true));

        private void SelectAllMediaToRightOfPlayhead()
        {
            _propertiesPanel.StartDelayUpdate();
            _selectionGate.SelectAllMediaToRightOfPlayhead();
            _propertiesPanel.EndDelayUpdate();
        }

        public ICommand SelectFirstOrNextMediaAtPlayheadCommand => _selectFirstOrNextMediaAtPlayheadCommand ??
                                                        (_selectFirstOrNextMediaAtPlayheadCommand =
                                                            new RelayCommand(SelectFirstOrNextMediaAtPlayhead, () => true));

        private void SelectFirstOrNextMediaAtPlayhead()
        {
            _propertiesPanel.StartDelayUpdate();
            _selectionGate.SelectFirstOrNextMediaAtPlayhead();
            _propertiesPanel.EndDelayUpdate();
        }

        /// <summary>
        /// The checks short-circuit in order, so the cheap playhead flag is read first and the
        /// remaining sources are queried only while nothing has been found. ClearSelectionCommand
        /// is enabled exactly when this returns true.
        /// </summary>
        private bool IsAnythingSelected()
        {
            return _playheadViewModel.HasPlayheadSelection
                   || _mediaProvider.SelectedMedia().Any()
                   || _transitionProvider.SelectedTransition().Any()
                   || _markerManager.GetSelectedMarkers().Any()
                   || _quizManager.SelectedQuizzes().Any()
                   || _effectManager.IsAnyEffectSelected();
        }

        /// <summary>
        /// The gate clears every selection kind first. Only then are the selection parts
        /// re-attached to the playhead, so they attach to an empty selection.
        /// </summary>
        private void ClearSelection()
        {
            _selectionGate.ClearSelection(ClearSelectionFlags.None);
            _playheadViewModel.AttachSelectionPartsToPlayhead();
        }

        public ICommand ClearSelectionCommand => _clearSelectionCommand ??
                                                 (_clearSelectionCommand = new RelayCommand(ClearSelection,
                                                     IsAnythingSelected)); 

        /// <summary>
        /// Whether the current selection can be produced alone.
        /// </summary>
        private bool CanProducePlayheadSelection()
        {
            // A zero-length range (equal start and end frames) cannot be produced, and in that
            // case the interop manager is not asked at all.
            if (_playheadViewModel.SelectionStartFrame == _playheadViewModel.SelectionEndFrame) return false;
            return _interopManager.CanProduceSelection();
        }

        /// <summary>
        /// Exports using the playhead selection's start and end times, not its frames, and passes
        /// the command parameter through as the export origin.
        /// </summary>
        private void ProduceSelectionViaTrialWatermarkDisplayer(ExportOrigin exportOrigin)
        {
            _shareManager.ExportSelectionToLocalFile(_playheadViewModel.SelectionStartTime, _playheadViewModel.SelectionEndTime, exportOrigin);
        }

        /// <summary>
        /// The command parameter is ignored by the can-execute check. It matters only as the origin
        /// handed to the export.
        /// </summary>
        public ICommand ProduceSelectionCommand => _produceSelectionCommand ??
                                                           (_produceSelectionCommand = new RelayCommand<ExportOrigin>(ProduceSelectionViaTrialWatermarkDisplayer,
                                                               exportOrigin => CanProducePlayheadSelection()));
    }
}
