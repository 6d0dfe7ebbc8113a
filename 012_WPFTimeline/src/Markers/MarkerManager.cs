/*
 * Keeps marker view models in step with marker events from the timeline and its media, and exposes
 * commands to add, rename, select and remove markers. The repository holds the markers. The active
 * marker context, resolved at construction and again on each timeline tab change, sets the filters
 * on the repository's mixer views and performs every add. Each marker carries a ParametricFrame,
 * its offset inside its media, and a GlobalFrame, its timeline position; markers not on any media
 * use MediaId -1 and keep both frames equal. Removals go to the timeline, and its removal events
 * then update the repository, the rightmost-marker properties and the hosting media.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using SharedManagedTypes;
using InteropDependencies;
using InteropDependencies.Timeline;
using WPFCommonFiles;
using Prism.Events;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFCommonFiles.Events;
using WPFCommonFiles.EditingState;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Events;
using WPFTimeline.Interfaces;
using WPFTimeline.Parameters;
using WPFTimeline.Playhead;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using IEditingStateSignaller = WPFCommonFiles.EditingState.IEditingStateSignaller;
using ParameterViewModel = WPFTimeline.Parameters.ParameterViewModel;

namespace WPFTimeline.Markers
{
    /// <summary>
    /// RightmostMarker is computed from the repository on every read, so the handlers below raise
    /// its property-change notifications by hand whenever markers are added, removed or moved.
    /// </summary>
    public class MarkerManager : ViewModelBase, IMarkerManager, IDisposable
    {
        private readonly ITimeline _timeline;
        private readonly ISelectionGate _selectionGate;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly IEditingStateSignaller _editingStateSignaller;
        private readonly IMediaProvider _mediaProvider;
        private readonly IMediaTimeCalculationService _mediaTimeCalculationService;
        private readonly IPlayheadViewModel _playheadViewModel;
        private readonly IMarkerFactory _markerFactory;
        private readonly IEventAggregator _eventAggregator;
        private readonly IMarkerContextResolver _markerContextResolver;
        /// <summary>
        /// Decides whether a marker already exists at a frame and clears selection across a set of
        /// markers.
        /// </summary>
        private readonly IMarkerService _markerService;
        /// <summary>
        /// Holds AllMarkers, which every handler edits, plus the filtered MixerMarkers and
        /// VisibleMarkersInMixer views whose filters SetupMarkerContext sets.
        /// </summary>
        private readonly IMarkerRepository _markerRepository;
        /// <summary>
        /// DurationPerFrame is the divisor every handler uses to turn an event's ParamTime into a
        /// frame number.
        /// </summary>
        private readonly IProjectRatesProvider _projectRatesProvider;

        /// <summary>
        /// Each dependency is null-checked in order, so the first null argument throws an
        /// ArgumentNullException naming it and nothing gets subscribed.
        /// </summary>
        public MarkerManager(ITimeline timeline, ISelectionGate selectionGate, IPixelsPerFrameProvider pixelsPerFrameProvider,
            IEditingStateSignaller editingStateSignaller, IMediaProvider mediaProvider, IMediaTimeCalculationService mediaTimeCalculationService,
            IPlayheadViewModel playheadViewModel, IMarkerFactory markerFactory, IEventAggregator eventAggregator,
            IMarkerContextResolver markerContextResolver, IMarkerService markerService, IMarkerRepository markerRepository,
            IProjectRatesProvider projectRatesProvider)
        {
            _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
            _selectionGate = selectionGate ?? throw new ArgumentNullException(nameof(selectionGate));
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _editingStateSignaller = editingStateSignaller ?? throw new ArgumentNullException(nameof(editingStateSignaller));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _mediaTimeCalculationService = mediaTimeCalculationService ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
            _playheadViewModel = playheadViewModel ?? throw new ArgumentNullException(nameof(playheadViewModel));
            _markerFactory = markerFactory ?? throw new ArgumentNullException(nameof(markerFactory));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _markerContextResolver = markerContextResolver ?? throw new ArgumentNullException(nameof(markerContextResolver));
            _markerService = markerService ?? throw new ArgumentNullException(nameof(markerService));
            _markerRepository = markerRepository ?? throw new ArgumentNullException(nameof(markerRepository));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));

            _eventAggregator.GetEvent<SelectedTimelineTabHasChangedEvent>().Subscribe(UpdateTimelineMarkers);
            // _markerContext is null until this runs, and every add method dereferences it, so the
            // context must be resolved before any command can fire.
            SetupMarkerContext();

            _timeline.MarkerAddedToTimeline += MarkerAddedToTimeline;
            _timeline.MarkerRemovedFromTimeline += MarkerRemovedFromTimeline;
            _timeline.MarkerChangedOnTimeline += MarkerChangedOnTimeline;
            _timeline.MarkerMovedOnTimeline += MarkerMovedOnTimeline;
            _timeline.MarkerAddedToMedia += MarkerAddedToMedia;
            _timeline.MarkerChangedOnMedia += MarkerChangedOnMedia;
            _timeline.MarkerRemovedFromMedia += MarkerRemovedFromMedia;
            _timeline.MarkerMovedOnMedia += MarkerMovedOnMedia;
            _selectionGate.MarkerSelectionChanged += MarkerSelectionChanged;
            _pixelsPerFrameProvider.PixelsPerFrameChanged += OnPixelsPerFrameChanged;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When disposing is false nothing is done; when true, the timeline and selection-gate
        /// handlers attached in the constructor are detached.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timeline.MarkerAddedToTimeline -= MarkerAddedToTimeline;
                _timeline.MarkerRemovedFromTimeline -= MarkerRemovedFromTimeline;
                _timeline.MarkerChangedOnTimeline -= MarkerChangedOnTimeline;
                _timeline.MarkerMovedOnTimeline -= MarkerMovedOnTimeline;
                _timeline.MarkerAddedToMedia -= MarkerAddedToMedia;
                _timeline.MarkerChangedOnMedia -= MarkerChangedOnMedia;
                _timeline.MarkerRemovedFromMedia -= MarkerRemovedFromMedia;
                _timeline.MarkerMovedOnMedia -= MarkerMovedOnMedia;
                _selectionGate.MarkerSelectionChanged -= MarkerSelectionChanged;
            }
        }

        /// <summary>
        /// Matches on MediaId only, so passing -1 gives the markers that sit on no media.
        /// </summary>
        public ObservableCollection<ParameterViewModel> GetMarkersForMediaId(ObjectId mediaId)
        {
            return _markerRepository.AllMarkers.Where(am => am.MediaId == mediaId).ToObservableCollection();
        }

        /// <summary>
        /// Makes the hosting media re-raise its Markers property so its view re-reads them; a media
        /// that can no longer be found is skipped through the null-conditional call.
        /// </summary>
        private void UpdateMediaHostingMarker(ParameterViewModel markervm)
        {
            var mediaVm = _mediaProvider.MediaFromId(markervm.MediaId);
            mediaVm?.RaiseMarkersPropertyChanged();
        }

        /// <summary>
        /// Zoom changes the pixel position but not which marker is rightmost, so only the offset is
        /// re-raised.
        /// </summary>
        private void OnPixelsPerFrameChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(RightmostMarkerPixelOffset));
        }

        /// <summary>
        /// Both properties are raised because the offset is derived from the marker.
        /// </summary>
        private void UpdateRightmostMarker()
        {
            OnPropertyChanged(nameof(RightmostMarker));
            OnPropertyChanged(nameof(RightmostMarkerPixelOffset));
        }

        public IMediaViewModel GetMediaFromid(ObjectId mediaId)
        {
            return _mediaProvider.MediaFromId(mediaId);
        }

        public ParameterViewModel RightmostMarker
        {
            get
            {
                // The markers are sorted on each read. OrderBy is stable, so among markers on the
                // same GlobalFrame the one later in AllMarkers is returned; an empty repository
                // gives null.
                var sortedmarkers = _markerRepository.AllMarkers.OrderBy(marker => marker.GlobalFrame);
                return sortedmarkers.LastOrDefault();
            }
        }

        /// <summary>
        /// With no markers the offset is 0; otherwise the rightmost marker's GlobalFrame is
        /// converted to pixels at the current zoom.
        /// </summary>
        public double RightmostMarkerPixelOffset =>
            RightmostMarker != null
                ? _pixelsPerFrameProvider.FramesToPixels(RightmostMarker.GlobalFrame)
                : 0;

        public void ClearMarkerSelection()
        {
            _selectionGate.ClearMarkerSelection();
        }

        public IEnumerable<ParameterViewModel> GetSelectedMarkers()
        {
            // Lazy query; it is re-run against the live repository each time it is enumerated.
            return _markerRepository.AllMarkers.Where(marker => marker.IsSelected);
        }

        /// <summary>
        /// Keeps markers whose media lookup returns null as well as those on editable media, so
        /// markers without a resolvable media count as editable here.
        /// </summary>
        public List<ParameterViewModel> MarkersOnEditableMediaAndTimeline()
        {
            var markers = new List<ParameterViewModel>();

            markers.AddRange(_markerRepository.AllMarkers.Where(marker =>
            {
                var media = GetMediaFromid(marker.MediaId);
                return media == null || !media.IsNotEditable;
            }));

            return markers;
        }

        /// <summary>
        /// Same test as above except that markers whose media lookup returns null are excluded.
        /// </summary>
        public List<ParameterViewModel> MarkersOnEditableMedia()
        {
            var markers = new List<ParameterViewModel>();

            markers.AddRange(_markerRepository.AllMarkers.Where(marker =>
            {
                var media = GetMediaFromid(marker.MediaId);
                return media != null && !media.IsNotEditable;
            }));

            return markers;
        }

        /// <summary>
        /// The context turns the global pixel offset into a frame and decides where the marker
        /// goes; it is given only the repository's markers in context.
        /// </summary>
        public void AddMarkerToMixer(double globalPixelOffset)
        {
            _markerContext.AddMarkerToMixer(_markerRepository.GetMarkersInContext(), globalPixelOffset);
        }

        /// <summary>
        /// The offset is relative to mediaVM's own left edge, not the timeline's.
        /// </summary>
        public void AddMarkerToMedia(double relativePixelOffset, IMediaViewModel mediaVM)
        {
            _markerContext.AddMarkerToMedia(_markerRepository.GetMarkersInContext(), mediaVM, relativePixelOffset);
        }

        private bool CanAddMarker()
        {
            // Adding is allowed only when the marker service finds no marker at the playhead's
            // current frame on the timeline or on visible media.
            return !_markerService.MarkersExistOnTimelineOrVisibleMedia(_markerRepository.AllMarkers, _playheadViewModel.CurrentFrame);
        }

        private void AddMarkerToActiveMixer()
        {
            // The editing state is signalled before the add so it is already set when the
            // timeline's add event arrives.
            _editingStateSignaller.SetIsParameterEditing(true, false, false);
            _markerContext.AddMarkerToMixerAtFrame(_markerRepository.GetMarkersInContext(), _playheadViewModel.CurrentFrame);
        }

        public void RemoveAllMarkers()
        {
            // Only the timeline is asked; the repository shrinks as MarkerRemovedFromTimeline and
            // MarkerRemovedFromMedia fire for each id.
            _timeline.RemoveMarkers(_markerRepository.AllMarkers.Cast<ParameterViewModel>().Select(m => m.ParameterId));
        }

        public void RemoveAllMixerMarkers()
        {
            // MixerMarkers is the view filtered by the current context's IsMarkerOnTheMixer.
            _timeline.RemoveMarkers(_markerRepository.MixerMarkers.Cast<ParameterViewModel>().Select(m => m.ParameterId));
        }

        public void UpdateMarkersForMedia(IMediaViewModel mediaVM)
        {
            // Recurses through groups first, then refreshes the visible parameter range once, on
            // the top-level media only.
            UpdateMarkersForMediaRecursively(mediaVM);
            mediaVM.UpdateParametersInVisibleRange();
        }

        /// <summary>
        /// Each marker on this media gets GlobalFrame = ParametricFrame + the media's global start;
        /// for a media starting at frame 300, a marker at parametric frame 12 lands at 312. The
        /// checked addition throws OverflowException instead of wrapping. AllMarkers is scanned
        /// once per media visited, and a group's children are visited recursively so their markers
        /// follow the group.
        /// </summary>
        private void UpdateMarkersForMediaRecursively(IMediaViewModel mediaVM)
        {
            foreach (var marker in _markerRepository.AllMarkers)
            {
                if (marker.MediaId == mediaVM.MediaId)
                {
                    marker.GlobalFrame = checked(marker.ParametricFrame + _mediaTimeCalculationService.GlobalStartFrameOfMedia(mediaVM, false));
                }
            }

            if (mediaVM is GroupViewModel groupVm)
            {
                foreach (var childMedia in groupVm.MediaHostViewModel.MediaList)
                {
                    UpdateMarkersForMediaRecursively(childMedia);
                }
            }
        }

        private void MarkerAddedToTimeline(object sender, ParameterAddedToTimelineEventArgs e)
        {
            // Timeline markers have no media, so the converted frame serves as both the global and
            // the parametric frame.
            var startFrame = TimeHelper.TimeUnitsToFrame(e.ParamTime, _projectRatesProvider.DurationPerFrame);
            // -1 is the MediaId these markers carry; UpdateTimelineMarkers skips it when
            // collecting media to notify.
            var markerVm = _markerFactory.Create((ObjectId)(-1), e.ParamId, startFrame, startFrame, e.ParamText);
            _markerRepository.AllMarkers.Add(markerVm);

            UpdateRightmostMarker();
            // The parameter track state is signalled here and on timeline removal, but not by the
            // media handlers.
            _editingStateSignaller.NotifyParameterTrackStateChanged();
        }

        private void MarkerRemovedFromTimeline(object sender, ParameterRemovedFromTimelineEventArgs e)
        {
            // An empty repository returns early without raising any notifications.
            if (!_markerRepository.AllMarkers.Any())
            {
                return;
            }

            // The marker is looked up by ParameterId.
            var marker = _markerRepository.AllMarkers.FirstOrDefault(m => m.ParameterId == e.ParamId);
            _markerRepository.AllMarkers.Remove(marker);

            UpdateRightmostMarker();
            _editingStateSignaller.NotifyParameterTrackStateChanged();
        }

        /// <summary>
        /// Unknown ids are ignored. The frames and text are rewritten, but the rightmost-marker
        /// properties are not raised here.
        /// </summary>
        private void MarkerChangedOnTimeline(object sender, ParameterChangedOnTimelineEventArgs e)
        {
            var markerVm = _markerRepository.AllMarkers.FirstOrDefault(m => m.ParameterId == e.ParamId);
            if (markerVm == null)
            {
                return;
            }

            markerVm.GlobalFrame = markerVm.ParametricFrame = TimeHelper.TimeUnitsToFrame(e.ParamTime, _projectRatesProvider.DurationPerFrame);
            markerVm.Text = e.ParamText;
        }

        /// <summary>
        /// A move can change which marker is furthest right, so the rightmost-marker properties are
        /// raised after the frames are set.
        /// </summary>
        private void MarkerMovedOnTimeline(object sender, ParameterMovedEventArgs e)
        {
            var markerVm = _markerRepository.AllMarkers.FirstOrDefault(m => m.ParameterId == e.ParamId);
            if (markerVm == null)
            {
                return;
            }

            markerVm.GlobalFrame = markerVm.ParametricFrame = TimeHelper.TimeUnitsToFrame(e.ParamTime, _projectRatesProvider.DurationPerFrame);
            UpdateRightmostMarker();
        }

        private void MarkerAddedToMedia(object sender, ParameterAddedToMediaEventArgs e)
        {
            var parametricStartFrame = TimeHelper.TimeUnitsToFrame(e.ParamTime, _projectRatesProvider.DurationPerFrame);
            // The factory gets 0 for the global frame, which the next line overwrites once the
            // hosting media's start frame is known.
            var markerVm = _markerFactory.Create(e.MediaId, e.ParamId, 0, parametricStartFrame, e.ParamText);
            // GlobalFrame = the media's global start + the parametric frame, e.g. 120 + 30 = 150;
            // checked throws on overflow.
            markerVm.GlobalFrame = checked(_mediaTimeCalculationService.GlobalStartFrameOfMedia(_mediaProvider.MediaFromId(e.MediaId), false) + markerVm.ParametricFrame);

            _markerRepository.AllMarkers.Add(markerVm);
            // The media is notified after the marker is in the repository so its Markers re-read
            // includes it.
            UpdateMediaHostingMarker(markerVm);
            UpdateRightmostMarker();
        }

        /// <summary>
        /// Unknown ids are ignored. The start frame comes from the media in the event, not from the
        /// marker's stored MediaId.
        /// </summary>
        private void MarkerChangedOnMedia(object sender, ParameterChangedOnMediaEventArgs e)
        {
            var markerVm = _markerRepository.AllMarkers.FirstOrDefault(m => m.ParameterId == e.ParamId);
            if (markerVm == null)
            {
                return;
            }
            markerVm.ParametricFrame = TimeHelper.TimeUnitsToFrame(e.ParamTime, _projectRatesProvider.DurationPerFrame);
            markerVm.GlobalFrame = checked(_mediaTimeCalculationService.GlobalStartFrameOfMedia(_mediaProvider.MediaFromId(e.MediaId), false) + markerVm.ParametricFrame);
            markerVm.Text = e.ParamText;
        }

        private void MarkerRemovedFromMedia(object sender, ParameterRemovedFromMediaEventArgs e)
        {
            var markerVm = _markerRepository.AllMarkers.FirstOrDefault(m => m.ParameterId == e.ParamId);
            if (markerVm == null)
            {
                return;
            }

            // The marker is removed before the media is notified so its re-read excludes it; the
            // marker's MediaId is still read afterwards to find that media.
            _markerRepository.AllMarkers.Remove(markerVm);
            UpdateMediaHostingMarker(markerVm);
            UpdateRightmostMarker();
        }

        private void MarkerMovedOnMedia(object sender, ParameterMovedOnMediaEventArgs e)
        {
            var markerVm = _markerRepository.AllMarkers.FirstOrDefault(m => m.ParameterId == e.ParamId);
            if (markerVm == null)
            {
                return;
            }

            // The offset is computed once and used for both GlobalFrame and ParametricFrame.
            var keyframeParametricOffset = TimeHelper.TimeUnitsToFrame(e.ParamTime, _projectRatesProvider.DurationPerFrame);
            markerVm.GlobalFrame = checked(_mediaTimeCalculationService.GlobalStartFrameOfMedia(_mediaProvider.MediaFromId(e.MediaId), false) + keyframeParametricOffset);
            markerVm.ParametricFrame = keyframeParametricOffset;

            // Then every marker on the same media is recomputed from its parametric frame,
            // including this one, and the media's visible parameter range is refreshed.
            UpdateMarkersForMedia(GetMediaFromid(markerVm.MediaId));
            UpdateRightmostMarker();
        }

        /// <summary>
        /// Selections are applied before deselections. Ids are matched through KeyframeId against
        /// ParameterId, and ids with no marker are ignored. The editing state is signalled once for
        /// each selected marker that is found.
        /// </summary>
        private void MarkerSelectionChanged(object sender, ParameterSelectionChangedEventArgs args)
        {
            foreach (var parameterSelectionChange in args.SelectedParameters)
            {
                var markervm = _markerRepository.AllMarkers.FirstOrDefault(m => m.ParameterId == parameterSelectionChange.KeyframeId);
                if (markervm != null)
                {
                    _editingStateSignaller.SetIsParameterEditing(true, false, false);
                    markervm.IsSelected = true;
                }
            }

            foreach (var parameterSelectionChange in args.DeselectedParameters)
            {
                var markervm = _markerRepository.AllMarkers.FirstOrDefault(m => m.ParameterId == parameterSelectionChange.KeyframeId);
                if (markervm != null)
                {
                    markervm.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Only publishes the focus event; the rename itself happens wherever the name field is
        /// edited.
        /// </summary>
        private void RenameMarker()
        {
            _eventAggregator.GetEvent<FocusOnMarkerNameEvent>().Publish();
        }

        private ICommand _RenameMarkerCommand;
        /// <summary>
        /// Each command below is created on its first read and cached in its backing field. Rename
        /// is enabled only when exactly one marker is selected.
        /// </summary>
        public ICommand RenameMarkerCommand => _RenameMarkerCommand ?? (_RenameMarkerCommand = new RelayCommand(RenameMarker, () => GetSelectedMarkers().Count() == 1));

        private ICommand _addMarkerToActiveMixerCommand;
        /// <summary>
        /// AddMarkerToActiveMixerCommand and AddMarkerWithShortcutCommand share the action and the
        /// CanAddMarker guard; the shortcut variant uses AudibleRelayCommand.
        /// </summary>
        public ICommand AddMarkerToActiveMixerCommand => _addMarkerToActiveMixerCommand ?? (_addMarkerToActiveMixerCommand = new RelayCommand(AddMarkerToActiveMixer, CanAddMarker));

        private ICommand _AddMarkerWithShortcutCommand;
        public ICommand AddMarkerWithShortcutCommand => _AddMarkerWithShortcutCommand ?? (_AddMarkerWithShortcutCommand = new AudibleRelayCommand(AddMarkerToActiveMixer, CanAddMarker));

        private bool CanRemoveSelectedMarkers()
        {
            return GetSelectedMarkers().Any();
        }

        /// <summary>
        /// The query is lazy and is enumerated by RemoveMarkers; the repository is updated later by
        /// the timeline's removal events.
        /// </summary>
        private void RemoveSelectedMarkers()
        {
            var selectedIds = _markerRepository.AllMarkers.Cast<ParameterViewModel>().
                Where(m => m.IsSelected).
                Select(m => m.ParameterId);

            _timeline.RemoveMarkers(selectedIds);
        }

        private ICommand _removeSelectedMarkersCommand;
        public ICommand RemoveSelectedMarkersCommand => _removeSelectedMarkersCommand ?? (_removeSelectedMarkersCommand = new RelayCommand(RemoveSelectedMarkers, CanRemoveSelectedMarkers));

        private ICommand _removeAllMixerMarkersCommand;
        /// <summary>
        /// Enabled while the context-filtered mixer view holds at least one marker.
        /// </summary>
        public ICommand RemoveAllMixersMarkersCommand => _removeAllMixerMarkersCommand ?? (_removeAllMixerMarkersCommand = new RelayCommand(RemoveAllMixerMarkers, () => !_markerRepository.MixerMarkers.IsEmpty));

        private ICommand _RemoveAllMarkersFromSelectedMediaCommand;
        /// <summary>
        /// Enabled while at least one marker sits on editable media; which markers belong to the
        /// selected media is decided by the timeline.
        /// </summary>
        public ICommand RemoveAllMarkersFromSelectedMediaCommand => _RemoveAllMarkersFromSelectedMediaCommand ?? (_RemoveAllMarkersFromSelectedMediaCommand = new RelayCommand(() => _timeline.RemoveAllMarkersFromSelectedMedia(), () => MarkersOnEditableMedia().Any()));

        private ICommand _removeAllMarkersCommand;
        /// <summary>
        /// Uses the broader editable test, so markers whose media cannot be found also enable this
        /// command.
        /// </summary>
        public ICommand RemoveAllMarkersCommand => _removeAllMarkersCommand ?? (_removeAllMarkersCommand = new RelayCommand(() => RemoveAllMarkers(), () => MarkersOnEditableMediaAndTimeline().Count > 0));

        /// <summary>
        /// Runs on every timeline tab change. The context and its filters are swapped before the
        /// repository refresh, so the refreshed views use the new filters. The HashSet collects
        /// each distinct media id once, with the -1 of timeline markers excluded, so each hosting
        /// media is notified a single time.
        /// </summary>
        private void UpdateTimelineMarkers(IMediaHost activeMediaHost)
        {
            SetupMarkerContext();
            _markerRepository.RefreshRepository();
            var mediaIds = new HashSet<ObjectId>(_markerRepository.AllMarkers.Where(m => m.MediaId != (ObjectId)(-1)).Select(m => m.MediaId));
            foreach (var mediaId in mediaIds)
            {
                _mediaProvider.MediaFromId(mediaId)?.RaiseMarkersPropertyChanged();
            }
        }

        // ********** START OF MARKER CONTEXT CODE ************
        private IMarkerContext _markerContext;

        /// <summary>
        /// Replaces the context and reassigns both view filters to the new context's predicates;
        /// called from the constructor and from each tab change.
        /// </summary>
        private void SetupMarkerContext()
        {
            _markerContext = _markerContextResolver.ResolveMarkerContext();
            _markerRepository.MixerMarkers.Filter = _markerContext.IsMarkerOnTheMixer;
            _markerRepository.VisibleMarkersInMixer.Filter = _markerContext.IsMarkerVisibleInMixer;
        }

        // ********** END OF MARKER CONTEXT CODE ************

        public void DeselectAllMarkers()
        {
            // Clearing is delegated to the marker service over every marker, not only the mixer
            // views.
            _markerService.DeselectMarkers(_markerRepository.AllMarkers);
        }
    }
}
