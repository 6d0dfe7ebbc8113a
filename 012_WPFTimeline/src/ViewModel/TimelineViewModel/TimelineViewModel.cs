/*
 * Builds the timeline's view models from engine events. It takes the first mixer reported and
 * makes a track view model for each track added. For each media added to a track, it makes a
 * group, stitched or clip view model with a host of its own, then moves or removes them as
 * reported. Selection and duration reports are copied onto the media and onto this host, and its
 * media list is watched to raise MediaAdded and MediaRemoved. It also holds the services the views
 * reach, zoom and scroll helpers and the effect-added popup state. Ripple drags and accelerator
 * suppression go to the timeline gate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using FeatureSwitching;
using InteropDependencies.Media;
using InteropDependencies.Timeline;
using SharedManagedTypes;
using WPFCommonFiles;
using WPFCommonFiles.AssetService;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Library.CloudTeamLibrary;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonFiles.Transitions;
using WPFCommonViewModel.Command;
using WPFTimeline.Interfaces;
using WPFTimeline.Markers;
using WPFTimeline.Media;
using WPFTimeline.Playhead;
using WPFTimeline.Quizzes;
using WPFTimeline.Transitions;
using WPFTimeline.ViewModel.EffectViewModel;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.ViewModel.TrackViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using IDragState = WPFCommonFiles.Drags.IDragState;
using IEditingStateSignaller = WPFCommonFiles.EditingState.IEditingStateSignaller;
using IViewportInfoProvider = WPFCommonFiles.Interfaces.IViewportInfoProvider;

namespace WPFTimeline.ViewModel.TimelineViewModel
{
    /// <summary>
    /// The main timeline: the top media host (its duration is the mixer's) and the services the
    /// timeline's views and behaviors reach through it. Playhead ripple drags go to the engine gate.
    /// </summary>
    public class TimelineViewModel : MediaHostViewModel, ITimelineViewModel, IPlayheadRippleDragHandler, IProjectPropertiesProvider, IDisposable
    {
        /// <summary>
        /// The timeline gate is the source of mixer, selection and duration reports, and the target
        /// of the accelerator and ripple-drag calls.
        /// </summary>
        private readonly ITimeline _timeline;
        private bool _isAnimationDurationDragOccuring;
        private bool _isExplorerDragOverTimeline;
        private bool _isScrollingHorizontally;
        private bool _isEffectAddedPopupOpen;
        private bool _isBehaviorAdded;
        /// <summary>
        /// The track labels' column, whose width the drop's time leaves out of the pointer's place.
        /// </summary>
        private GridLength _trackHeaderWidth = new GridLength(150);
        private ICommand _zoomToFitCommand;
        private ICommand _zoomInCommand;
        private ICommand _zoomOutCommand;
        /// <summary>
        /// The list instance whose CollectionChanged is hooked. It is kept so the hook can be moved
        /// when MediaList is replaced and removed in Dispose.
        /// </summary>
        private ObservableCollection<IMediaViewModel> _observedMediaList;

        /// <summary>
        /// Most services are null-checked and throw ArgumentNullException. mediaProvider,
        /// trackProvider, pixelsPerFrameProvider, mediaManager, projectRatesProvider,
        /// featureManager and displayName are not checked here, and mediaFactory may be null.
        /// </summary>
        public TimelineViewModel(ITimeline timeline,
                                 IMixer mixer,
                                 ITrack trackGate,
                                 IMediaProvider mediaProvider,
                                 ITrackProvider trackProvider,
                                 ITrackModifier trackModifier,
                                 IPixelsPerFrameProvider pixelsPerFrameProvider,
                                 IViewportInfoProvider viewportInfoProvider,
                                 IMediaManager mediaManager,
                                 IMediaDragger mediaDragger,
                                 IEffectManager effectManager,
                                 ICamtasiaFeatureManager featureManager,
                                 IProjectRatesProvider projectRatesProvider,
                                 IPlayheadViewModel playheadViewModel,
                                 IPlayerProvider playerProvider,
                                 ISnaplineManager snaplineManager,
                                 IMarkerManager markerManager,
                                 IQuizManager quizManager,
                                 IMarkerRepository markerRepository,
                                 IQuizRepository quizRepository,
                                 IEditingStateSignaller editingStateSignaller,
                                 ITransitionManager transitionManager,
                                 IGhostTransitionManager ghostTransitionManager,
                                 ITransitionProvider transitionProvider,
                                 IDragState dragState,
                                 IAssetServiceImporter assetServiceImporter,
                                 IDynamicCaptionGate dynamicCaptionGate,
                                 IEditorConfig config,
                                 MultiSelectRectangleManager multiSelectRectangleManager,
                                 ITeamLibraryManager teamLibraryManager,
                                 string displayName,
                                 IMediaFactory mediaFactory = null)
            : base(mediaProvider, trackProvider, pixelsPerFrameProvider, mediaManager, featureManager, projectRatesProvider, true, displayName)
        {
            _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
            MediaProvider = mediaProvider;
            TrackProvider = trackProvider;
            TrackModifier = trackModifier ?? throw new ArgumentNullException(nameof(trackModifier));
            PixelsPerFrameProvider = pixelsPerFrameProvider;
            ViewportInfoProvider = viewportInfoProvider ?? throw new ArgumentNullException(nameof(viewportInfoProvider));
            MediaManager = mediaManager;
            MediaDragger = mediaDragger ?? throw new ArgumentNullException(nameof(mediaDragger));
            EffectManager = effectManager ?? throw new ArgumentNullException(nameof(effectManager));
            ProjectRatesProvider = projectRatesProvider;
            PlayheadViewModel = playheadViewModel ?? throw new ArgumentNullException(nameof(playheadViewModel));
            PlayerProvider = playerProvider ?? throw new ArgumentNullException(nameof(playerProvider));
            SnaplineManager = snaplineManager ?? throw new ArgumentNullException(nameof(snaplineManager));
            MarkerManager = markerManager ?? throw new ArgumentNullException(nameof(markerManager));
            QuizManager = quizManager ?? throw new ArgumentNullException(nameof(quizManager));
            MarkerRepository = markerRepository ?? throw new ArgumentNullException(nameof(markerRepository));
            QuizRepository = quizRepository ?? throw new ArgumentNullException(nameof(quizRepository));
            EditingStateSignaller = editingStateSignaller ?? throw new ArgumentNullException(nameof(editingStateSignaller));
            TransitionManager = transitionManager ?? throw new ArgumentNullException(nameof(transitionManager));
            GhostTransitionManager = ghostTransitionManager ?? throw new ArgumentNullException(nameof(ghostTransitionManager));
            _transitionProvider = transitionProvider ?? throw new ArgumentNullException(nameof(transitionProvider));
            DragState = dragState ?? throw new ArgumentNullException(nameof(dragState));
            AssetServiceImporter = assetServiceImporter ?? throw new ArgumentNullException(nameof(assetServiceImporter));
            DynamicCaptionGate = dynamicCaptionGate ?? throw new ArgumentNullException(nameof(dynamicCaptionGate));
            Config = config ?? throw new ArgumentNullException(nameof(config));
            MultiSelectRectangleManager = multiSelectRectangleManager ?? throw new ArgumentNullException(nameof(multiSelectRectangleManager));
            // Built here over the pixels-per-frame provider rather than passed in, so zoom steps
            // act on the same provider the base constructor received.
            TimelineZoomAdjuster = new TimelineZoomAdjuster(pixelsPerFrameProvider);
            TeamLibraryManager = teamLibraryManager ?? throw new ArgumentNullException(nameof(teamLibraryManager));

            // The base constructor has already set MediaList. Watching this object's own
            // PropertyChanged lets the hook follow MediaList when it is replaced.
            _observedMediaList = MediaList;
            _observedMediaList.CollectionChanged += OnMediaListCollectionChanged;
            PropertyChanged += OnMediaListReplaced;

            _mixer = mixer ?? throw new ArgumentNullException(nameof(mixer));
            _trackGate = trackGate ?? throw new ArgumentNullException(nameof(trackGate));
            // Track additions and removals come from the mixer, per-track changes from the track
            // gate, and mixer, selection and duration reports from the timeline. Only reports
            // raised after these lines are seen.
            _mixer.TrackAdded += OnTrackAdded;
            _mixer.TrackRemoved += OnTrackRemoved;
            _trackGate.TrackChanged += OnTrackChanged;
            _trackGate.TrackHiddenChanged += OnTrackHiddenChanged;
            _trackGate.TrackLockedChanged += OnTrackLockedChanged;
            _trackGate.TrackMatteModeChanged += OnTrackMatteModeChanged;
            _trackGate.TrackIsMagneticChanged += OnTrackIsMagneticChanged;
            _trackGate.TrackIsSoloChanged += OnTrackIsSoloChanged;
            _timeline.MixerAdded += OnMixerAdded;
            _timeline.MediaSelectionChanged += OnMediaSelectionChanged;
            _timeline.TimelineDurationChanged += OnTimelineDurationChanged;
            _featureManager = featureManager;
            _mediaFactory = mediaFactory;
            // Without a media factory the timeline shows no media the engine adds.
            if (_mediaFactory != null)
            {
                // Media reports need the factory to build view models, so they are hooked only
                // when a factory is given.
                _trackGate.MediaAddedToTrack += OnMediaAddedToTrack;
                _trackGate.MediaRemovedFromTrack += OnMediaRemovedFromTrack;
                _trackGate.MediaMovedToTrack += OnMediaMovedToTrack;
            }
        }

        #region Tracks reported by the engine

        /// <summary>
        /// Set by the first mixer report and never cleared, so this timeline binds to one mixer for
        /// its whole life.
        /// </summary>
        private bool _hasMixer;

        /// <summary>
        /// The main timeline takes the mixer the engine reports while it has none, and its media and
        /// track lists are kept under that mixer.
        /// </summary>
        private void OnMixerAdded(object sender, MixerEventArgs e)
        {
            // Every mixer report after the first is ignored.
            if (_hasMixer)
                return;
            // MixerId is set before the lists are created, because the providers keep a host's
            // lists under its mixer id.
            MixerId = e.MixerId;
            _hasMixer = true;
            MediaProvider.InitializeNewMediaList(this);
            TrackProvider.InitializeNewTrackList(this);
            // The timeline shows the mixer's live media and track lists.
            Initialize(null);
        }

        /// <summary>
        /// The engine's selection is applied to the media view models, which the commands and the
        /// views read.
        /// </summary>
        private void OnMediaSelectionChanged(object sender, MediaSelectionChangedEventArgs e)
        {
            // The ids are copied once, and multiple is true whenever more than one is selected.
            // With ids {a, b}, media a and b get (true, true) and every other media gets (false,
            // true). With a single id, every call passes multiple as false.
            var selected = e.SelectedMediaIds.ToList();
            // The loop walks a copy of AllMedia, so changes in the provider during the loop do not
            // affect the walk.
            foreach (var media in MediaProvider.AllMedia().ToList())
                media.SetIsSelected(selected.Contains(media.MediaId), selected.Count > 1);
        }

        /// <summary>
        /// The engine's duration becomes this host's Duration, which DurationInFramesOfProject
        /// below converts to frames for zooming.
        /// </summary>
        private void OnTimelineDurationChanged(object sender, TimelineDurationEventArgs e) => Duration = e.Duration;

        private readonly IMixer _mixer;
        private readonly ITrack _trackGate;

        /// <summary>
        /// Each track the mixer reports gets its view model, kept by the track provider under its mixer.
        /// </summary>
        private void OnTrackAdded(object sender, TrackAddedEventArgs e)
        {
            // The track is placed at the reported index under its mixer. Then the host holding
            // that mixer, if one is known yet, raises its track info change.
            TrackProvider.AddTrack(e.MixerId, new TrackViewModel.TrackViewModel(e, TrackProvider, TrackModifier), e.TrackIndex);
            MediaProvider.MediaHostWithMixerId(e.MixerId)?.RaiseTrackInfoDictionaryChanged();
        }

        private void OnTrackRemoved(object sender, TrackEventArgs e)
        {
            // A track the provider does not know is ignored.
            var track = TrackProvider.GetTrack(e.TrackId);
            if (track == null)
                return;
            TrackProvider.RemoveTrack(track);
            // ParentMixerId is read before Dispose, and the track leaves the provider before it is
            // disposed.
            MediaProvider.MediaHostWithMixerId(track.ParentMixerId)?.RaiseTrackInfoDictionaryChanged();
            track.Dispose();
        }

        /// <summary>
        /// Unknown ids, or tracks that are not TrackViewModel instances, give null, so the ?. calls
        /// below drop the report.
        /// </summary>
        private TrackViewModel.TrackViewModel ReportedTrack(TrackEventArgs e) => TrackProvider.GetTrack(e.TrackId) as TrackViewModel.TrackViewModel;

        private void OnTrackChanged(object sender, TrackChangedEventArgs e) => ReportedTrack(e)?.OnTrackChanged(e);
        private void OnTrackHiddenChanged(object sender, TrackHiddenChangedEventArgs e) => ReportedTrack(e)?.OnHiddenChanged(e.IsHidden);
        private void OnTrackLockedChanged(object sender, TrackLockedChangedEventArgs e) => ReportedTrack(e)?.OnLockedChanged(e.IsLocked);
        private void OnTrackMatteModeChanged(object sender, TrackMatteModeChangedEventArgs e) => ReportedTrack(e)?.OnMatteModeChanged(e.MatteMode);
        private void OnTrackIsMagneticChanged(object sender, TrackIsMagneticChangedEventArgs e) => ReportedTrack(e)?.OnIsMagneticChanged(e.IsMagnetic);

        private void OnTrackIsSoloChanged(object sender, TrackIsSoloChangedEventArgs e) => ReportedTrack(e)?.OnIsSoloChanged(e.IsSolo);

        private readonly IMediaFactory _mediaFactory;
        private readonly ICamtasiaFeatureManager _featureManager;
        /// <summary>
        /// A number is taken when a callout clip is added and handed back with FreeNumber when it
        /// is removed.
        /// </summary>
        private readonly UniqueCounter _calloutNumbers = new UniqueCounter();

        /// <summary>
        /// Each media the engine adds to a track gets its view model (a group, stitched media or a
        /// clip) with a host of its own, in the media lists of the track and its mixer. A group's host holds
        /// the group's inner mixer, whose tracks and media are reported after it.
        /// </summary>
        private void OnMediaAddedToTrack(object sender, MediaAddedToTrackEventArgs e)
        {
            // A transition joins the transitions, which the engine's report of it places on the
            // media it lies between.
            if (e.MediaType.HasFlag(MediaTypes.TRANSITION))
            {
                // Transitions never reach the track or media lists, so the track lookup below is
                // skipped for them.
                _transitionProvider.AddTransition(e.MediaId, _mediaFactory.CreateTransitionViewModel(e));
                return;
            }
            var track = TrackProvider.GetTrack(e.TrackId);
            // A media on a track the provider does not know is dropped without a view model.
            if (track == null)
                return;
            // The mixer of the receiving track, which is a group's inner mixer when the track
            // belongs to a group.
            var mixerId = track.ParentMixerId;
            // Every media gets a new host of its own. The main timeline passes true where these
            // hosts pass false.
            var host = new MediaHostViewModel(MediaProvider, TrackProvider, PixelsPerFrameProvider, MediaManager, _featureManager, ProjectRatesProvider, false, e.DisplayName);
            IMediaViewModel media;
            if (e.MediaType.HasFlag(MediaTypes.Group))
            {
                // The host takes the group's inner mixer id before its lists are created, so the
                // inner tracks and media reported later land under this host.
                host.MixerId = e.InnerMixerId;
                MediaProvider.InitializeNewMediaList(host);
                TrackProvider.InitializeNewTrackList(host);
                media = _mediaFactory.CreateGroupViewModel(e, this, host, mixerId);
            }
            else if (e.StitchTimes.Count > 0)
            {
                // Any non-group media with stitch times becomes stitched media; the group flag is
                // checked first.
                media = _mediaFactory.CreateStitchedMediaViewModel(e, this, host, mixerId);
            }
            else
            {
                // Only media that reach this branch and are flagged as callouts take a number.
                // Groups and stitched media never do, which matches the removal code freeing
                // numbers only for MediaViewModel callouts.
                media = _mediaFactory.CreateMediaViewModel(e, this, host, mixerId, e.MediaType.HasFlag(MediaTypes.Callout) ? _calloutNumbers.GetFreshNumber() : 0);
            }
            // The host is initialized with its media before the time information is set and before
            // the media enters any list.
            host.Initialize(media);
            // Start, duration and stretch come from the report; the last argument is always 0
            // here.
            media.MediaTimeDetails.SetTimeInformation(e.StartTime, e.Duration, e.Stretch, 0);
            // The media is added to its mixer's list in the provider first, then to the track's
            // own media list.
            MediaProvider.AddMedia(mixerId, media);
            track.MediaList.Add(media);
        }

        private void OnMediaRemovedFromTrack(object sender, MediaRemovedFromTrackEventArgs e)
        {
            // Transition ids are looked up first, since transitions never entered the media lists.
            if (_transitionProvider.TransitionFromId(e.MediaId) is { } transition)
            {
                RemoveTransition(transition);
                return;
            }
            var media = MediaProvider.MediaFromId(e.MediaId);
            // Unknown ids are ignored.
            if (media == null)
                return;
            if (media is MediaViewModel.MediaViewModel { MediaType: var type } clip && type.HasFlag(MediaTypes.Callout))
                _calloutNumbers.FreeNumber(clip.CalloutNumber);
            // The media leaves the provider's mixer list, then the track's list, then
            // TrackProvider hears of the removal. Dispose comes last, so it runs only once no list
            // holds the media.
            MediaProvider.RemoveMedia(media.ParentMixerId, e.TrackId, e.MediaId);
            TrackProvider.GetTrack(e.TrackId)?.MediaList.Remove(media);
            TrackProvider.MediaRemoved(media);
            media.Dispose();
        }

        private readonly ITransitionProvider _transitionProvider;

        /// <summary>
        /// A transition taken off its track leaves the media it was joined to.
        /// </summary>
        private void RemoveTransition(TransitionViewModel transition)
        {
            // Each side is cleared only if it still points to this transition, so a media already
            // joined to another transition keeps that one.
            if (MediaProvider.MediaFromId(transition.LeftConnectedMediaId) is { } left && left.RightTransition == transition)
                left.RightTransition = null;
            if (MediaProvider.MediaFromId(transition.RightConnectedMediaId) is { } right && right.LeftTransition == transition)
                right.LeftTransition = null;
            _transitionProvider.RemoveTransition(transition.TransitionId);
        }

        /// <summary>
        /// A media moved to a track of another mixer moves to that mixer's media list too.
        /// </summary>
        private void OnMediaMovedToTrack(object sender, MediaMovedToTrackEventArgs e)
        {
            var media = MediaProvider.MediaFromId(e.MediaId);
            var toTrack = TrackProvider.GetTrack(e.ToTrackId);
            // Nothing happens unless both the media and the target track are known.
            if (media == null || toTrack == null)
                return;
            // The provider and both tracks' lists are updated before TrackId changes, so the
            // TrackId notification comes when the media is already in its new track's list.
            MediaProvider.MoveMediaToNewTrack(media, e.TrackId, e.ToTrackId);
            TrackProvider.GetTrack(e.TrackId)?.MediaList.Remove(media);
            toTrack.MediaList.Add(media);
            media.TrackId = e.ToTrackId;
            // The views place the media by its track.
            (media as MediaViewModelBase)?.OnPropertyChanged(nameof(IMediaViewModel.TrackId));
            media.RaiseHeightChanged();
            if (toTrack.ParentMixerId != media.ParentMixerId)
            {
                // Mixer lists change only when the move crosses mixers. MoveMediaToNewMixer
                // receives the old ParentMixerId, which is updated right after it.
                MediaProvider.MoveMediaToNewMixer(media, media.ParentMixerId, toTrack.ParentMixerId);
                media.ParentMixerId = toTrack.ParentMixerId;
            }
        }

        #endregion

        /// <summary>
        /// Both are raised from the watched media list, once per item removed or added, each with a
        /// new empty MediaEventArgs.
        /// </summary>
        public event EventHandler<MediaEventArgs> MediaAdded;
        public event EventHandler<MediaEventArgs> MediaRemoved;

        /// <summary>
        /// Raised with the paths of assets from the asset bin dropped on the timeline.
        /// </summary>
        public event EventHandler<List<string>> AssetsDropped;

        /// <summary>
        /// Only raises AssetsDropped with the given list as it is.
        /// </summary>
        public void AssetsDroppedOnTimeline(List<string> assetPaths) => AssetsDropped?.Invoke(this, assetPaths);

        /// <summary>
        /// The host's keyboard accelerators are held off while the menu of the given key is open.
        /// </summary>
        public void SuppressAcceleratorTable(string key) => _timeline.SuppressAcceleratorTable(key);

        /// <summary>
        /// The counterpart of SuppressAcceleratorTable; both pass the key straight to the timeline
        /// gate.
        /// </summary>
        public void ResumeAcceleratorTable(string key) => _timeline.ResumeAcceleratorTable(key);

        #region Services

        public IMediaProvider MediaProvider { get; }
        public ITrackProvider TrackProvider { get; }
        public ITrackModifier TrackModifier { get; }
        public IPixelsPerFrameProvider PixelsPerFrameProvider { get; }
        public IViewportInfoProvider ViewportInfoProvider { get; }
        public IMediaManager MediaManager { get; }
        public IMediaDragger MediaDragger { get; }
        public IEffectManager EffectManager { get; }
        public IProjectRatesProvider ProjectRatesProvider { get; }
        public IPlayheadViewModel PlayheadViewModel { get; }
        public IPlayerProvider PlayerProvider { get; }
        /// <summary>
        /// This view model is its own ripple drag handler, and its three ripple calls go to the
        /// timeline gate.
        /// </summary>
        public IPlayheadRippleDragHandler PlayheadRippleDragHandler => this;
        public ISnaplineManager SnaplineManager { get; }
        public IMarkerManager MarkerManager { get; }
        public IQuizManager QuizManager { get; }
        /// <summary>
        /// The markers and quizzes the managers keep, which the timeline's trays show.
        /// </summary>
        public IMarkerRepository MarkerRepository { get; }
        public IQuizRepository QuizRepository { get; }
        public IEditingStateSignaller EditingStateSignaller { get; }
        public ITransitionManager TransitionManager { get; }
        public IGhostTransitionManager GhostTransitionManager { get; }
        public IDragState DragState { get; }
        public IAssetServiceImporter AssetServiceImporter { get; }
        public IDynamicCaptionGate DynamicCaptionGate { get; }
        public IEditorConfig Config { get; }
        public MultiSelectRectangleManager MultiSelectRectangleManager { get; }
        public ITimelineZoomAdjuster TimelineZoomAdjuster { get; }
        public ITeamLibraryManager TeamLibraryManager { get; }

        #endregion

        #region State

        /// <summary>
        /// These read through to other objects and raise no change notification from this class.
        /// </summary>
        public bool IsMarkerEditing => EditingStateSignaller.IsMarkerEditing;

        public bool IsQuizEditing => EditingStateSignaller.IsQuizEditing;

        public bool IsPlaying => PlayheadViewModel.IsPlaying;

        /// <summary>
        /// Plain flags for the views; setting them changes nothing else here.
        /// </summary>
        public bool IsAnimationDurationDragOccuring
        {
            get => _isAnimationDurationDragOccuring;
            set => SetProperty(ref _isAnimationDurationDragOccuring, value);
        }

        public bool IsExplorerDragOverTimeline
        {
            get => _isExplorerDragOverTimeline;
            set => SetProperty(ref _isExplorerDragOverTimeline, value);
        }

        public bool IsScrollingHorizontally
        {
            get => _isScrollingHorizontally;
            set => SetProperty(ref _isScrollingHorizontally, value);
        }

        public GridLength TrackHeaderWidth
        {
            get => _trackHeaderWidth;
            set => SetProperty(ref _trackHeaderWidth, value);
        }

        /// <summary>
        /// Open while the popup telling that an effect or a behavior was added shows.
        /// </summary>
        public bool IsEffectAddedPopupOpen
        {
            get => _isEffectAddedPopupOpen;
            set => SetProperty(ref _isEffectAddedPopupOpen, value);
        }

        /// <summary>
        /// True when the open popup tells of a behavior, false of an effect.
        /// </summary>
        public bool IsBehaviorAdded
        {
            get => _isBehaviorAdded;
            // Only ShowEffectAddedPopup sets it.
            private set => SetProperty(ref _isBehaviorAdded, value);
        }

        #endregion

        #region Zoom and scroll

        /// <summary>
        /// Each command is created on first read and reused afterwards.
        /// </summary>
        public ICommand ZoomToFitCommand => _zoomToFitCommand ??= new RelayCommand(ZoomToFit);

        /// <summary>
        /// One step of the zoom adjuster, in or out, as the timeline's zoom buttons ask.
        /// </summary>
        public ICommand ZoomInCommand => _zoomInCommand ??= new RelayCommand(TimelineZoomAdjuster.ZoomIn);

        public ICommand ZoomOutCommand => _zoomOutCommand ??= new RelayCommand(TimelineZoomAdjuster.ZoomOut);

        /// <summary>
        /// The host's Duration in time units, converted to frames with the project's duration per
        /// frame.
        /// </summary>
        private long DurationInFramesOfProject => TimeHelper.TimeUnitsToFrame(Duration, ProjectRatesProvider.DurationPerFrame);

        private void ZoomToFit()
        {
            // Zooms to the range from frame 0 to the project's last frame, with 0 as the last
            // argument.
            ViewportInfoProvider.ZoomToRange(0, DurationInFramesOfProject, 0);
        }

        /// <summary>
        /// Zooms to fit only when the end of the media lies past the end of the viewport.
        /// </summary>
        public void HorizontalZoomToFitIfNeeded()
        {
            // The test is strictly greater, so a project ending exactly on the viewport's end
            // frame is left as it is.
            if (DurationInFramesOfProject > ViewportInfoProvider.ViewportEndFrame)
            {
                ZoomToFit();
            }
        }

        public void MovePlayheadToViewPortStartIfNecessary()
        {
            long frame = PlayheadViewModel.CurrentFrame;
            // Both viewport ends count as inside. With a viewport of frames 100 to 400, a playhead
            // at 50 or 401 jumps to 100, while one at 400 stays.
            if (frame < ViewportInfoProvider.ViewportStartFrame || frame > ViewportInfoProvider.ViewportEndFrame)
            {
                PlayheadViewModel.CurrentFrame = ViewportInfoProvider.ViewportStartFrame;
            }
        }

        public void ScrollToShowMedia(IMediaViewModel media)
        {
            if (media == null)
            {
                // A null media is ignored.
                return;
            }

            // Uses the global start and end of the media's thumbnail and display name area.
            ViewportInfoProvider.ScrollHorizontallyToShowInterval(media.ThumbnailAndDisplayNameGlobalStartTime, media.ThumbnailAndDisplayNameGlobalEndTime);
        }

        /// <summary>
        /// Scrolls so that the track of the first selected media shows.
        /// </summary>
        public void VerticalScrollToSelection()
        {
            IMediaViewModel media = MediaProvider.SelectedMedia().FirstOrDefault();
            // With no selection, or a selected media without a track, nothing scrolls.
            if (media?.ParentTrack == null)
            {
                return;
            }

            double heightBelowTrackTop = TrackProvider.GetHeightFromTopOfTrackToBottomOfTimeline(media.ParentTrack.TrackId);
            // Positions are measured up from the bottom. With an extent of 1000 and 300 from the
            // track's top to the bottom, the track's top is at 700, so 700 to 700 plus the track
            // height is brought into view.
            double top = ViewportInfoProvider.ViewportExtentHeight - heightBelowTrackTop;
            ViewportInfoProvider.ScrollVerticallyToShowInterval(top, media.ParentTrack.Height);
        }

        #endregion

        public void ShowEffectAddedPopup(bool isBehavior)
        {
            // The kind is set before the popup opens, so the popup reads the right kind from the
            // moment it shows.
            IsBehaviorAdded = isBehavior;
            IsEffectAddedPopupOpen = true;
        }

        public void AttachSelectionPartsToPlayhead()
        {
            PlayheadViewModel.AttachSelectionPartsToPlayhead();
        }

        /// <summary>
        /// Every media made from the source file refreshes its proxy state.
        /// </summary>
        public void UpdateProxyStatus(string sourceFilePath)
        {
            // Paths are compared ignoring case, and a media with a null FileName never matches a
            // non-null path.
            foreach (IMediaViewModel media in MediaProvider.AllMedia().Where(m => string.Equals(m.FileName, sourceFilePath, StringComparison.OrdinalIgnoreCase)))
            {
                media.UpdateProxyStatus();
            }
        }

        #region IPlayheadRippleDragHandler

        /// <summary>
        /// The ripple drag steps are passed through to the timeline gate in the order they are
        /// called.
        /// </summary>
        public void PlayheadRippleDragStart() => _timeline.PlayheadRippleDragStart();

        public void PlayheadRippleDragDelta() => _timeline.PlayheadRippleDragDelta();

        public void PlayheadRippleDragEnd() => _timeline.PlayheadRippleDragEnd();

        #endregion

        /// <summary>
        /// The host takes the mixer's list once the mixer is known; the add and remove reports
        /// follow the list in use.
        /// </summary>
        private void OnMediaListReplaced(object sender, PropertyChangedEventArgs e)
        {
            // Only a replacement by a different instance moves the hook; any other property change
            // returns at once.
            if (e.PropertyName != nameof(MediaList) || ReferenceEquals(_observedMediaList, MediaList))
            {
                return;
            }

            // The old list is unhooked before the new one is hooked, so the old list stops
            // reporting and no list reports twice.
            _observedMediaList.CollectionChanged -= OnMediaListCollectionChanged;
            _observedMediaList = MediaList;
            _observedMediaList.CollectionChanged += OnMediaListCollectionChanged;
        }

        private void OnMediaListCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removals are reported before additions, one event per item. A Clear arrives as Reset
            // with no OldItems, so it raises no MediaRemoved.
            foreach (IMediaViewModel media in e.OldItems?.OfType<IMediaViewModel>() ?? Enumerable.Empty<IMediaViewModel>())
            {
                MediaRemoved?.Invoke(this, new MediaEventArgs());
            }

            foreach (IMediaViewModel media in e.NewItems?.OfType<IMediaViewModel>() ?? Enumerable.Empty<IMediaViewModel>())
            {
                MediaAdded?.Invoke(this, new MediaEventArgs());
            }
        }

        public void Dispose()
        {
            // Unhooks from this object's own PropertyChanged and from the list currently watched.
            PropertyChanged -= OnMediaListReplaced;
            _observedMediaList.CollectionChanged -= OnMediaListCollectionChanged;
            GC.SuppressFinalize(this);
        }
    }
}
