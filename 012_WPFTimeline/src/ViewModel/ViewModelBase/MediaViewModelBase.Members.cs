/*
 * Holds the view-side state of one timeline media and forwards its edits to the media manager,
 * keyframe modifier, effect manager and track. The results come back through methods such as
 * SetIsSelected, AddAudioLevelKeyframe and RemoveKeyframe. Timing comes from MediaTimeDetails. The
 * parent track and parent media are looked up again on every read, from TrackId and ParentMixerId.
 * Many getters are derived, so each change raises notifications for the values that depend on it.
 * The constructor subscribes to the time-details range event and the frame-rate event; Dispose
 * removes both, so each instance must be disposed when it leaves the timeline.
 */
using InteropDependencies;
using InteropDependencies.Animations;
using InteropDependencies.CursorImage;
using InteropDependencies.Media;
using InteropDependencies.Timeline;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlTypes;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using WPFTimeline.Interfaces;
using WPFTimeline.Media;
using WPFTimeline.Waveform;
using WPFTimeline.ViewModel.KeyframeViewModel;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.Quizzes;
using WPFTimeline.ViewModel.ViewModelBase;
using System.Windows.Input;
using WPFTimeline.ViewModel.EffectViewModel;
using WPFCommonFiles.DataTypes;
using WPFTimeline.Transitions;
using WPFTimeline.ViewModel.TrackViewModel;
using WPFTimeline.Markers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.EditingState;
using WPFCommonFiles.Drags;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Playhead;
using WPFCommonFiles.Logging;
using WPFCommonFiles;
using WPFSharedFiles.DataTypes;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.PlaceholderMedia;
using WPFTimeline.ViewModel.CursorClickViewModel;
using WPFTimeline.PathEdit;
using WPFTimeline.DynamicCaption;
using WPFCommonFiles.Exceptions;
using WPFCommonFiles.Onboarding;
using AnimationType = InteropDependencies.Animations.AnimationType;
using DragPosition = InteropDependencies.Timeline.DragPosition;
using MediaTypes = InteropDependencies.Media.MediaTypes;
using IDragState = WPFCommonFiles.Drags.IDragState;
using IEditingStateSignaller = WPFCommonFiles.EditingState.IEditingStateSignaller;
using IViewportInfoProvider = WPFCommonFiles.Interfaces.IViewportInfoProvider;

using InteropDependencies.AssetLibrary;
using InteropDependencies.AudiateIntegration;
using InteropDependencies.DynamicCaption;
using InteropDependencies.PathEdit;
using InteropDependencies.Proxy;
using Prism.Events;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Audiate;
using WPFCommonFiles.AudioSynchronizer;
using WPFCommonFiles.CursorPath;
using WPFCommonFiles.EditAllAnimations;
using WPFCommonFiles.MediaPath;
using WPFCommonFiles.Mediators;
using WPFCommonFiles.Transitions;
using WPFCommonViewModel.Command;
using WPFSharedFiles.DeploymentTool;
using WPFTimeline.AttachedBehaviors;
using WPFTimeline.CustomCursor;
using WPFTimeline.ExtendFrame;
using WPFTimeline.Helpers;
using WPFTimeline.ViewModel.CaptionViewModel;
using IAssetLibraryGate = InteropDependencies.AssetLibrary.IAssetLibraryGate;

namespace WPFTimeline.ViewModel.ViewModelBase
{
    /// <summary>
    /// Base of the media items on the timeline (clips, groups, stitched media). It keeps the
    /// view-side state of one media and hands the edits to the managers it was given (media
    /// manager, keyframe modifier, track provider ...), which reach the engine's gates.
    /// </summary>
    public abstract partial class MediaViewModelBase : IMediaViewModel, IKeyframeHost, ISectionHeightProvider, IEffectDropTarget, IAnimationDropTarget, ITransitionDropTarget, IDisposable
    {
        /// <summary>
        /// Used only by ReplaceMediaWithMedia to offer the replacement choices.
        /// </summary>
        private readonly IMediaReplacer _mediaReplacer;
        /// <summary>
        /// Asked for the waveform data on every read of WaveformData; nothing is cached here.
        /// </summary>
        private readonly IWaveformManager _waveformManager;
        private readonly ICaptionProvider _captionProvider;
        /// <summary>
        /// The cursor-path and media-path coordinators share one interface but feed separate
        /// segment lists. Either may be null; then the matching keyframe lookups return null and
        /// the add/remove calls do nothing.
        /// </summary>
        private readonly IPathEditSegmentCoordinator _cursorPathSegmentCoordinator;
        private readonly IPathEditSegmentCoordinator _mediaPathSegmentCoordinator;
        private readonly ICursorImageRetriever _cursorImageRetriever;
        private readonly ITranscriptService _transcriptService;
        private readonly IMediaGhostMarkerLogic _ghostMarkerLogic;
        private readonly IMediaGhostQuizLogic _ghostQuizLogic;
        private readonly IGhostWordLogic _ghostWordLogic;

        /// <summary>
        /// Changed only through SetIsSelected. The IsSelected setter sends a request and does not
        /// write this field.
        /// </summary>
        private bool _isSelected;
        private bool _isInternalRevMediaSelected;
        private bool _isLocked;
        private bool _isInvisible;
        private bool _isOnline;
        private bool _isTrimmingStart;
        private bool _isTrimmingEnd;
        private bool _isModifyingClipSpeed;
        private bool _isKeyframePanelLockedOpen;
        private bool _showEffectAdded;
        private bool _isSmartFocusToolTipOpen;
        private bool _isTranscriptionInProgress;
        private bool _shouldShowGhostMarker;
        private bool _shouldShowGhostQuiz;
        private bool _shouldShowGhostWord;
        private bool _hasMediaDragOverReplaceDropZone;
        private bool _canAcceptReplacementMediaDrop;
        private bool _willReplaceOnDrop;
        private bool _isDisposed;
        private string _fileName;
        /// <summary>
        /// Starts at 1.0 so that, before any gain is set, the product in
        /// CombinedGainForWaveformDrawing leaves the parent's gain unchanged.
        /// </summary>
        private double _gain = 1.0;
        private double _keyframePanelHeight;
        private double _keyframePanelExpanderHeight;
        private double _thumbnailAndDisplayNameOffset;
        private double _thumbnailAndDisplayNameWidth;
        private ImageSource _thumbnail;
        // Boxed, so that loading this class (tests reach it through ITimelineCommandProvider)
        // needs no WPF assembly for the field's layout.
        private object _mediaColor;
        private ObjectId _waveformId;
        private MediaTypes _mediaType;
        private ViewportState _mediaViewportState;
        private ITransitionViewModel _leftTransition;
        private ITransitionViewModel _rightTransition;
        /// <summary>
        /// Created up front so the effect queries work before any effects are assigned; the setter
        /// may still replace it with null, which Effects handles.
        /// </summary>
        private MediaEffectsViewModel _mediaEffects = new MediaEffectsViewModel();
        private OnboardingToolTipViewModel _onboardingToolTipVM;

        /// <summary>
        /// Commands created lazily on first read and reused for the life of the media.
        /// </summary>
        private ICommand _editAudioCommand;
        private ICommand _addRemoveClipSpeedCommand;
        private ICommand _togglePanelLockCommand;
        private ICommand _updateMediaCommand;

        /// <summary>
        /// Stores the dependencies as given, without null checks; only ProjectRatesProvider is
        /// checked before use. Several arguments are accepted but not kept.
        /// </summary>
        protected MediaViewModelBase(
            IPixelsPerFrameProvider pixelsPerFrameProvider,
            IProjectPropertiesProvider projectPropertiesProvider,
            IViewportInfoProvider viewportInfoProvider,
            IThumbnailUpdater thumbnailProvider,
            IEditingStateSignaller editingStateSignaller,
            IDragState dragState,
            ITimelineCommandProvider timelineCommandProvider,
            IPlayheadViewModel playheadViewModel,
            IKeyframeModifier keyframeModifier,
            IMediaDragger mediaDragger,
            IMediaProvider mediaProvider,
            IMediaTimeCalculationService mediaTimeCalculationService,
            ITrackProvider trackProvider,
            IMarkerManager markerManager,
            ISnaplineManager snaplineManager,
            IQuizManager quizManager,
            IProjectRatesProvider projectRatesProvider,
            IGhostTransitionManager ghostTransitionManager,
            IMediaReplacer mediaReplacer,
            IWaveformProvider waveformProvider,
            ICaptionProvider captionProvider,
            ICaptionManager captionManager,
            IWaveformManager waveformManager,
            PlaceholderMediaPropertiesViewModel placeholderMediaPropertiesViewModel,
            IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker,
            IEditAllAnimationsViewModel editAllAnimationsViewModel,
            IPropertiesPanelVisualState propertiesPanelVisualState,
            IEffectManager effectManager,
            ILibraryAssetsMediator libraryAssetsMediator,
            IAssetLibraryGate assetLibraryGate,
            LastUsedTransitionProvider lastUsedTransitionProvider,
            ITimelineMediaBoundaryModificationState timelineMediaBoundaryModificationState,
            IDragExtender dragExtender,
            IMediaMoverTargetCalculator mediaMoverTargetCalculator,
            IMediaManager mediaManager,
            ObjectId mediaId,
            IProxySourceGate proxySourceGate,
            IAudiateIntegration audiateIntegration,
            IAudiateIntegrationGate audiateIntegrationGate,
            IAudioSynchronizerViewModel audioSynchronizerViewModel,
            IMediaHost mediaHost,
            IGhostMarker ghostMarker,
            IMediaGhostMarkerLogic ghostMarkerLogic,
            IMediaGhostQuizLogic ghostQuizLogic,
            IGhostQuiz ghostQuiz,
            IGhostWordLogic ghostWordLogic,
            IGhostWord ghostWord,
            IMarkerService markerService,
            IQuizService quizService,
            IVirtualizedViewportEvaluator virtualizedViewportEvaluator,
            IEventAggregator eventAggregator,
            IPathEditGate pathEditGate,
            IDynamicCaptionGate dynamicCaptionGate,
            ICursorPathEditCoordinator cursorPathEditCoordinator,
            IPathEditSegmentCoordinator cursorPathSegmentCoordinator,
            IMediaPathEditCoordinator mediaPathEditCoordinator,
            IPathEditSegmentCoordinator mediaPathSegmentCoordinator,
            ICursorImageRetriever cursorImageRetriever,
            ITranscriptService transcriptService,
            IDeploymentSwitchProvider deploymentSwitchProvider)
        {
            PixelsPerFrameProvider = pixelsPerFrameProvider;
            ProjectPropertiesProvider = projectPropertiesProvider;
            ViewportInfoProvider = viewportInfoProvider;
            ThumbnailProvider = thumbnailProvider;
            EditingStateSignaller = editingStateSignaller;
            DragState = dragState;
            TimelineCommandProvider = timelineCommandProvider;
            PlayheadViewModel = playheadViewModel;
            KeyframeModifier = keyframeModifier;
            MediaDragger = mediaDragger;
            MediaProvider = mediaProvider;
            MediaTimeCalculationService = mediaTimeCalculationService;
            TrackProvider = trackProvider;
            MarkerManager = markerManager;
            SnaplineManager = snaplineManager;
            QuizManager = quizManager;
            ProjectRatesProvider = projectRatesProvider;
            _mediaReplacer = mediaReplacer;
            _waveformManager = waveformManager;
            _captionProvider = captionProvider;
            WaveformProvider = waveformProvider;
            PlaceholderMediaPropertiesViewModel = placeholderMediaPropertiesViewModel;
            PropertiesPanelVisualState = propertiesPanelVisualState;
            EffectManager = effectManager;
            MediaManager = mediaManager;
            MediaMoverTargetCalculator = mediaMoverTargetCalculator;
            MediaId = mediaId;
            MediaHostViewModel = mediaHost;
            _ghostMarkerLogic = ghostMarkerLogic;
            _ghostQuizLogic = ghostQuizLogic;
            _ghostWordLogic = ghostWordLogic;
            _cursorPathSegmentCoordinator = cursorPathSegmentCoordinator;
            _mediaPathSegmentCoordinator = mediaPathSegmentCoordinator;
            _cursorImageRetriever = cursorImageRetriever;
            _transcriptService = transcriptService;

            // The details get a callback rather than a finished object, so they read this media's
            // state when they need it instead of during construction.
            MediaTimeDetails = new MediaTimeDetailsViewModel(mediaTimeCalculationService, () => this);
            // Paired with the unsubscribe in Dispose(true); without that, the time details would
            // keep this instance alive.
            MediaTimeDetails.MediaRangeChanged += MediaTimeDetailsMediaRangeChanged;
            MediaMetadata = new MediaMetadataDelegator(this);

            // A null rates provider is allowed; OnFrameRateChanged then never runs, and Dispose
            // skips the matching unsubscribe.
            if (ProjectRatesProvider != null)
            {
                ProjectRatesProvider.FrameRateChanged += OnFrameRateChanged;
            }
        }

        #region Events

        /// <summary>
        /// Raised after the thumbnail/display-name range properties have been refreshed, whenever
        /// the time details report a range change.
        /// </summary>
        public event EventHandler MediaGlobalRangeChanged;

        /// <summary>
        /// Raised together with a WaveformData property change by RaiseWaveformDataChanged, for
        /// listeners that do not use property bindings.
        /// </summary>
        public event EventHandler WaveformDataChanged;

        #endregion

        #region Gates and providers

        public IMediaMetadata MediaMetadata { get; }
        public IMediaHost MediaHostViewModel { get; }
        public IPixelsPerFrameProvider PixelsPerFrameProvider { get; }
        public IProjectPropertiesProvider ProjectPropertiesProvider { get; }
        public IViewportInfoProvider ViewportInfoProvider { get; }
        public IThumbnailUpdater ThumbnailProvider { get; }
        public IEditingStateSignaller EditingStateSignaller { get; }
        public IDragState DragState { get; }
        public ITimelineCommandProvider TimelineCommandProvider { get; }
        public IPlayheadViewModel PlayheadViewModel { get; }
        public IKeyframeModifier KeyframeModifier { get; }
        public IMediaDragger MediaDragger { get; }
        public IMediaProvider MediaProvider { get; }
        public IWaveformProvider WaveformProvider { get; }
        public ICaptionProvider CaptionProvider => _captionProvider;
        public IMediaTimeCalculationService MediaTimeCalculationService { get; }
        public ITrackProvider TrackProvider { get; }
        public IMarkerManager MarkerManager { get; }
        public ISnaplineManager SnaplineManager { get; }
        public IQuizManager QuizManager { get; }
        public IProjectRatesProvider ProjectRatesProvider { get; }
        public IPropertiesPanelVisualState PropertiesPanelVisualState { get; }
        public IEffectManager EffectManager { get; }
        public IMediaManager MediaManager { get; }
        public IMediaMoverTargetCalculator MediaMoverTargetCalculator { get; }
        public IPlaceholderMediaPropertiesViewModel PlaceholderMediaPropertiesViewModel { get; }
        public IMediaTimeDetails MediaTimeDetails { get; }

        #endregion

        #region Identity and type

        public ObjectId MediaId { get; }

        /// <summary>
        /// TrackId and ParentMixerId are plain properties with no change notification. ParentTrack,
        /// TrackIndex, Height and ParentMedia are recomputed from them on each read, so bound views
        /// refresh only when something else raises their names.
        /// </summary>
        public ObjectId TrackId { get; set; }

        public ObjectId ParentMixerId { get; set; }

        public StreamTag StreamTag { get; set; }

        public bool CanHaveCursorFX { get; set; }

        public bool IsMatte { get; set; }

        /// <summary>
        /// Only MediaType itself is notified; the Is... flags derived from it are not raised here
        /// when it changes.
        /// </summary>
        public MediaTypes MediaType
        {
            get => _mediaType;
            set => SetProperty(ref _mediaType, value);
        }

        public string FileName
        {
            get => _fileName;
            set => SetProperty(ref _fileName, value);
        }

        /// <summary>
        /// Each check tests a single flag with HasFlag, so one media can report several kinds at
        /// once, for example both video and audio.
        /// </summary>
        public bool IsVideo => MediaType.HasFlag(MediaTypes.Video);
        public bool IsImage => MediaType.HasFlag(MediaTypes.Image);
        public bool IsCallout => MediaType.HasFlag(MediaTypes.Callout);
        public bool IsGroup => MediaType.HasFlag(MediaTypes.Group);
        public bool IsTrec => MediaType.HasFlag(MediaTypes.Trec);
        public bool IsPlaceholderMedia => MediaType.HasFlag(MediaTypes.Placeholder);
        public bool IsCaption => MediaType.HasFlag(MediaTypes.Caption);
        /// <summary>
        /// Groups and any media with a video or audio flag count as stitched.
        /// </summary>
        public bool IsStitchedMedia => IsGroup || IsVideoOrAudio;
        public bool IsRevMedia => MediaType.HasFlag(MediaTypes.RevMedia);
        /// <summary>
        /// Revision media counts as internal only inside a host owned by another media; on the main
        /// timeline ParentMedia is null.
        /// </summary>
        public bool IsInternalRevMedia => IsRevMedia && ParentMedia != null;
        public bool IsExtendFrame => false;
        public bool IsVideoOrAudio => IsVideo || MediaType.HasFlag(MediaTypes.Audio);
        public bool IsVisualOrAudio => IsVisual || HasAudio;
        public bool IsMediaTypeWithSource => !IsGroup && !IsPlaceholderMedia;
        /// <summary>
        /// Visual means anything other than exactly Audio. A value that combines Audio with Video
        /// counts as visual, and so does one with no flags at all.
        /// </summary>
        public virtual bool IsVisual => MediaType != MediaTypes.Audio;
        public virtual bool HasAudio => MediaType.HasFlag(MediaTypes.Audio);
        public virtual bool IsUnified => false;
        public bool IsAudiateLinkedMedia => IsUnified;

        public virtual bool IsOnline
        {
            get => _isOnline;
            set => SetProperty(ref _isOnline, value);
        }

        public virtual bool IsMouseOver { get; set; }

        #endregion

        #region Selection, lock and visibility

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // The selection goes through the media manager, which reports back through
                // SetIsSelected; a media selected here joins the selection, as the rubber band
                // selects each media it touches.
                if (_isSelected != value)
                {
                    MediaManager.SetIsMediaSelected(MediaId, value, true);
                }
            }
        }

        /// <summary>
        /// Called back by the media manager to apply a selection change. The smart-focus tooltip
        /// closes only when this media really goes from selected to unselected in a single
        /// selection. Deselecting during a multi-select, or re-sending the current value, leaves
        /// the tooltip as it is.
        /// </summary>
        public void SetIsSelected(bool isSelected, bool multiSelect)
        {
            if (SetProperty(ref _isSelected, isSelected, nameof(IsSelected)) && !multiSelect && !isSelected)
            {
                IsSmartFocusToolTipOpen = false;
            }
        }

        public bool IsInternalRevMediaSelected
        {
            get => _isInternalRevMediaSelected;
            set => SetProperty(ref _isInternalRevMediaSelected, value);
        }

        public bool IsLocked
        {
            get => _isLocked;
            set => SetProperty(ref _isLocked, value);
        }

        public bool IsInvisible
        {
            get => _isInvisible;
            set => SetProperty(ref _isInvisible, value);
        }

        /// <summary>
        /// Asked of the media manager on every read. It is separate from the IsLocked field, which
        /// only this class and its users set.
        /// </summary>
        public bool IsNotEditable => MediaManager.IsMediaOnNotEditableTrack(MediaId);

        public bool IsSmartFocusToolTipOpen
        {
            get => _isSmartFocusToolTipOpen;
            set => SetProperty(ref _isSmartFocusToolTipOpen, value);
        }

        public ViewportState MediaViewportState
        {
            get => _mediaViewportState;
            set => SetProperty(ref _mediaViewportState, value);
        }

        /// <summary>
        /// The getter returns default(Color) until a color is stored. The setter compares against
        /// that result, so assigning the default first raises nothing, and changes raise MediaColor
        /// under its own name.
        /// </summary>
        public Color MediaColor
        {
            get => _mediaColor is Color color ? color : default;
            set
            {
                if (!value.Equals(MediaColor))
                {
                    _mediaColor = value;
                    OnPropertyChanged();
                }
            }
        }

        public OnboardingToolTipViewModel OnboardingToolTipVM
        {
            get => _onboardingToolTipVM;
            set => SetProperty(ref _onboardingToolTipVM, value);
        }

        #endregion

        #region Track and parent

        /// <summary>
        /// Null when the provider has no track for TrackId. Then TrackIndex falls back to -1 and
        /// Height to 0.
        /// </summary>
        public ITrackViewModel ParentTrack => TrackProvider.GetTrack(TrackId);

        public int TrackIndex => ParentTrack?.TrackIndex ?? -1;

        /// <summary>
        /// The media that owns the host this media is in (a group or stitched media), none on the
        /// main timeline.
        /// </summary>
        public IMediaViewModel ParentMedia => MediaProvider.MediaHostWithMixerId(ParentMixerId)?.MediaOwner;

        public double Stretch => MediaTimeDetails.Stretch;

        /// <summary>
        /// At the top level there is no parent media, so the factor is 1.0 and ParentedDuration
        /// equals the media's own duration.
        /// </summary>
        public double ParentStretch => ParentMedia?.Stretch ?? 1.0;

        public long ParentedStartTime => MediaTimeCalculationService.GlobalStartTimeOfMedia(this);

        /// <summary>
        /// Duration scaled by the parent's stretch, truncated toward zero: 300 × 1.5 = 450, and 301
        /// × 0.5 = 150.5, which becomes 150.
        /// </summary>
        public long ParentedDuration => (long)(MediaTimeDetails.Duration * ParentStretch);

        public long InternalVisibleEndTime => MediaTimeDetails.VisibleEndTime;

        /// <summary>
        /// The gap from this media's end to the next media's start on the same track. For example,
        /// a start of 200 and duration of 500 against a next media at 1000 gives 300. An overlap
        /// gives a negative value, and long.MaxValue means there is no next media.
        /// </summary>
        public long TimeToNextMedia
        {
            get
            {
                var next = MediaProvider.GetNextMediaOnTrack(MediaId, TrackId);
                return next == null
                    ? long.MaxValue
                    : next.MediaTimeDetails.StartTimeOnTrack - (MediaTimeDetails.StartTimeOnTrack + MediaTimeDetails.Duration);
            }
        }

        public long ThumbnailAndDisplayNameGlobalStartTime => MediaTimeDetails.GlobalVisibleStartTime;

        public long ThumbnailAndDisplayNameGlobalEndTime => MediaTimeDetails.GlobalVisibleEndTime;

        public double ThumbnailAndDisplayNameOffset
        {
            get => _thumbnailAndDisplayNameOffset;
            set => SetProperty(ref _thumbnailAndDisplayNameOffset, value);
        }

        public double ThumbnailAndDisplayNameWidth
        {
            get => _thumbnailAndDisplayNameWidth;
            set => SetProperty(ref _thumbnailAndDisplayNameWidth, value);
        }

        public ImageSource Thumbnail
        {
            get => _thumbnail;
            set => SetProperty(ref _thumbnail, value);
        }

        /// <summary>
        /// To be called when the parent's stretch changes, because neither derived value is
        /// notified by anything else here.
        /// </summary>
        public void ParentStretchChange()
        {
            OnPropertyChanged(nameof(ParentStretch));
            OnPropertyChanged(nameof(ParentedDuration));
        }

        /// <summary>
        /// True when the visible part reaches the media's real end, that is, the end has not been
        /// cut off by the visible range.
        /// </summary>
        public bool IsMediaEndInVisibleRange() => MediaTimeDetails.GlobalVisibleEndTime >= MediaTimeDetails.GlobalEndTime;

        /// <summary>
        /// Turns each range change of the time details into refreshes of the two global thumbnail
        /// times, then raises MediaGlobalRangeChanged.
        /// </summary>
        private void MediaTimeDetailsMediaRangeChanged(object sender, MediaRangeChangedEventArgs e)
        {
            OnPropertyChanged(nameof(ThumbnailAndDisplayNameGlobalStartTime));
            OnPropertyChanged(nameof(ThumbnailAndDisplayNameGlobalEndTime));
            MediaGlobalRangeChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Hook for derived media to react to a project frame-rate change; the base does nothing.
        /// Overrides run only when a rates provider was given.
        /// </summary>
        protected virtual void OnFrameRateChanged(object sender, FrameRateChangedEventArgs e)
        {
        }

        #endregion

        #region Heights and keyframe panel

        /// <summary>
        /// Zero when the track cannot be found, which also makes TotalHeight equal to the keyframe
        /// panel height alone.
        /// </summary>
        public double Height => ParentTrack?.Height ?? 0;

        /// <summary>
        /// Raises both totals that depend on the panel height, but only when the value changes.
        /// </summary>
        public double KeyframePanelHeight
        {
            get => _keyframePanelHeight;
            set
            {
                if (SetProperty(ref _keyframePanelHeight, value))
                {
                    OnPropertyChanged(nameof(TotalHeight));
                    OnPropertyChanged(nameof(CompositeKeyframePanelHeight));
                }
            }
        }

        public double KeyframePanelExpanderHeight
        {
            get => _keyframePanelExpanderHeight;
            set => SetProperty(ref _keyframePanelExpanderHeight, value);
        }

        public double CompositeKeyframePanelHeight => KeyframePanelHeight;

        /// <summary>
        /// Track height plus the keyframe panel: a 60-unit track with a 40-unit panel gives 100.
        /// </summary>
        public double TotalHeight => Height + KeyframePanelHeight;

        public bool IsKeyframePanelLockedOpen
        {
            get => _isKeyframePanelLockedOpen;
            set => SetProperty(ref _isKeyframePanelLockedOpen, value);
        }

        public ICommand TogglePanelLockCommand =>
            _togglePanelLockCommand ??= new RelayCommand(() => IsKeyframePanelLockedOpen = !IsKeyframePanelLockedOpen);

        /// <summary>
        /// Nothing here detects a track height change, so the owner must call this to refresh
        /// Height and TotalHeight.
        /// </summary>
        public void RaiseHeightChanged()
        {
            OnPropertyChanged(nameof(Height));
            OnPropertyChanged(nameof(TotalHeight));
        }

        #endregion

        #region Editing state

        /// <summary>
        /// Audio editing applies to this media only if it has audio, so a pure image stays out of
        /// audio-editing mode even when the mode is on.
        /// </summary>
        public bool IsAudioEditing => EditingStateSignaller.IsAudioEditing && HasAudio;

        /// <summary>
        /// The order sets precedence: marker, then quiz, then transcript. If parameter editing is
        /// on without any of the three, the result is still None.
        /// </summary>
        public ParameterEditingType ParameterTypeBeingEdited =>
            !EditingStateSignaller.IsParameterEditing ? ParameterEditingType.None
            : EditingStateSignaller.IsMarkerEditing ? ParameterEditingType.Marker
            : EditingStateSignaller.IsQuizEditing ? ParameterEditingType.Quiz
            : EditingStateSignaller.IsTranscriptEditing ? ParameterEditingType.Transcript
            : ParameterEditingType.None;

        /// <summary>
        /// Any parameter edit in progress shows the parameter track in full; otherwise it is
        /// hidden.
        /// </summary>
        public ParameterTrackVisibility ParameterTrackState =>
            ParameterTypeBeingEdited == ParameterEditingType.None ? ParameterTrackVisibility.None : ParameterTrackVisibility.Full;

        /// <summary>
        /// Handlers with event signatures for the editing-state events; they only refresh the
        /// derived properties above.
        /// </summary>
        public void TimelineAudioEditingChanged(object sender, EventArgs e) => OnPropertyChanged(nameof(IsAudioEditing));

        public void TimelineParameterEditingChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(ParameterTypeBeingEdited));
            OnPropertyChanged(nameof(ParameterTrackState));
        }

        /// <summary>
        /// Plain flags without change notification; FinishAnimationDrop clears AnimationBeingAdded
        /// on every clip it affects.
        /// </summary>
        public bool AnimationBeingAdded { get; set; }
        public bool EffectBeingAdded { get; set; }
        public bool IsBehaviorAdded { get; set; }
        public bool RippleInsertStartEdgeTimerRunning { get; set; }
        public bool RippleInsertEndEdgeTimerRunning { get; set; }

        public bool ShowEffectAdded
        {
            get => _showEffectAdded;
            set => SetProperty(ref _showEffectAdded, value);
        }

        /// <summary>
        /// IsBehaviorAdded is set before ShowEffectAdded, so whatever opens on ShowEffectAdded
        /// already sees the right kind.
        /// </summary>
        public void ShowEffectAddedPopup(bool isBehavior)
        {
            IsBehaviorAdded = isBehavior;
            ShowEffectAdded = true;
        }

        /// <summary>
        /// A null drag state counts as no drag, and animations are also refused by audio-only
        /// media.
        /// </summary>
        public bool IsValidAnimationDrag => DragState?.IsAnimationDragging == true && IsVisual;

        public bool IsValidEffectDrag => DragState?.IsEffectDragging == true;

        /// <summary>
        /// The clip an effect was dropped on is selected, if it is not already.
        /// </summary>
        public void FinishEffectDrop(string effectModelName)
        {
            // Selects through the media manager, passing false in the third argument where the
            // IsSelected setter passes true.
            if (!IsSelected)
            {
                MediaManager.SetIsMediaSelected(MediaId, true, false);
            }
        }

        /// <summary>
        /// Audio clips take no animations or transitions.
        /// </summary>
        public bool CanAcceptAnimationDrop() => MediaType != MediaTypes.Audio;

        /// <summary>
        /// A drop on a selected clip applies to the whole selection, so each selected clip's flag
        /// is cleared.
        /// </summary>
        public void FinishAnimationDrop()
        {
            // A drop on an unselected clip affects only that clip.
            var clips = IsSelected ? MediaProvider.SelectedMedia() : new List<IMediaViewModel> { this };
            foreach (var clip in clips)
            {
                clip.AnimationBeingAdded = false;
            }
        }

        public bool CanAcceptTransitionDrop() => MediaType != MediaTypes.Audio;

        public IMediaViewModel TransitionParent => this;

        /// <summary>
        /// A transition dropped on a selected clip goes to every selected clip.
        /// </summary>
        public void AddTransition(string transition, InteropDependencies.Transitions.TransitionPosition transitionPosition)
        {
            if (IsSelected)
            {
                ParentTrack.AddTransitionToSelectedMedia(transition, transitionPosition);
            }
            else
            {
                ParentTrack.AddTransitionToMedia(MediaId, transition, transitionPosition);
            }
        }

        #endregion

        #region Trimming, clip speed and effects

        /// <summary>
        /// Each trimming edge raises the combined IsTrimming when it changes, so either edge
        /// starting or stopping refreshes the shared flag.
        /// </summary>
        public bool IsTrimmingStart
        {
            get => _isTrimmingStart;
            set
            {
                if (SetProperty(ref _isTrimmingStart, value))
                {
                    OnPropertyChanged(nameof(IsTrimming));
                }
            }
        }

        public bool IsTrimmingEnd
        {
            get => _isTrimmingEnd;
            set
            {
                if (SetProperty(ref _isTrimmingEnd, value))
                {
                    OnPropertyChanged(nameof(IsTrimming));
                }
            }
        }

        public bool IsTrimming => IsTrimmingStart || IsTrimmingEnd;

        /// <summary>
        /// The offset and the dragged edge go straight to the media manager; the result returns
        /// through the time details.
        /// </summary>
        public void Trim(long offset, DragPosition dragPosition) => MediaManager.MediaTrim(MediaId, offset, dragPosition);

        /// <summary>
        /// Only media with a freely set length (images, callouts and placeholders) may change
        /// duration, and only when their track takes edits.
        /// </summary>
        public virtual bool CanAdjustDuration => !IsNotEditable && (IsImage || IsCallout || IsPlaceholderMedia);

        /// <summary>
        /// Tests a stitch at the playhead by default. With a pixel offset, the time becomes the
        /// media's global start plus the offset converted to time units: a start of 1000 and an
        /// offset worth 30 units tests 1030.
        /// </summary>
        public bool CanStitch(double? pixelOffset)
        {
            long time = PlayheadViewModel.CurrentTime;
            if (pixelOffset.HasValue)
            {
                time = MediaTimeDetails.GlobalStartTime + PixelsPerFrameProvider.PixelsToTimeUnits(pixelOffset.Value);
            }

            return MediaManager.CanStitchMedia(MediaId, time);
        }

        public ICommand StitchMediaCommand => TimelineCommandProvider.StitchSelectedItemsCommand;

        /// <summary>
        /// The media's context menu opened at a new point: the commands its items bind are asked
        /// again whether they can run there.
        /// </summary>
        public void OnContextMenuPlacementPointChanged() => CommandManager.InvalidateRequerySuggested();

        /// <summary>
        /// The stitch near the opened context menu changed; the commands are asked again as above.
        /// </summary>
        public void OnStitchNearContextMenuChanged() => CommandManager.InvalidateRequerySuggested();

        public ICommand UpdateMediaCommand => _updateMediaCommand ??= new RelayCommand(() => MediaManager.UpdateMediaSource(MediaId));

        public ICommand ReplaceWithPlaceholderCommand => TimelineCommandProvider.ReplaceWithPlaceholderCommand;

        public bool IsModifyingClipSpeed
        {
            get => _isModifyingClipSpeed;
            set => SetProperty(ref _isModifyingClipSpeed, value);
        }

        /// <summary>
        /// Start, ModifyClipSpeed (any number of times) and End must come in this order. The flag
        /// is raised before the start request and lowered before the end request, so bound views
        /// follow the whole gesture.
        /// </summary>
        public void StartModifyingClipSpeed()
        {
            IsModifyingClipSpeed = true;
            MediaManager.StartModifyingMediaClipSpeed(MediaId);
        }

        public void ModifyClipSpeed(long timeOffset, DragPosition dragPosition) => MediaManager.ModifyMediaClipSpeed(MediaId, timeOffset, dragPosition);

        public void EndModifyingClipSpeed()
        {
            IsModifyingClipSpeed = false;
            MediaManager.EndModifyingMediaClipSpeed(MediaId);
        }

        /// <summary>
        /// The same start/modify/end sequence as clip speed, for one effect on this media, without
        /// a local flag.
        /// </summary>
        public void StartModifyingEffect(ObjectId effectId) => MediaManager.StartModifyingMediaEffect(MediaId, effectId);

        public void ModifyEffect(ObjectId effectId, long timeOffset, DragPosition dragPosition) => MediaManager.ModifyMediaEffect(MediaId, effectId, timeOffset, dragPosition);

        public void EndModifyingEffect(ObjectId effectId) => MediaManager.EndModifyingMediaEffect(MediaId, effectId);

        public MediaEffectsViewModel MediaEffects
        {
            get => _mediaEffects;
            set => SetProperty(ref _mediaEffects, value);
        }

        /// <summary>
        /// Flattens the effect tracks into one sequence; it is empty when MediaEffects is null, so
        /// the Has... checks below return false.
        /// </summary>
        private IEnumerable<IEffectViewModel> Effects => MediaEffects?.Tracks.SelectMany(track => track) ?? Enumerable.Empty<IEffectViewModel>();

        public IEffectViewModel EffectWithId(ObjectId effectId) => MediaEffects?.EffectWithId(effectId);

        public bool HasEffects => Effects.Any();
        public bool HasVisualEffects => Effects.Any(effect => effect.IsVisualEffect);
        public bool HasAudioEffects => Effects.Any(effect => effect.IsAudioEffect);
        public bool HasCursorEffects => Effects.Any(effect => effect.IsCursorEffect);
        public bool HasClipSpeed => Effects.Any(effect => effect.IsClipSpeed);
        public bool HasEffectsOnSelectedMedia => EffectManager.IsAnyEffectOnMediaSelected(MediaId);
        public bool ShowAddRemoveClipSpeed => IsVideoOrAudio || IsGroup;

        /// <summary>
        /// With a clip-speed effect the speed is the inverse of the stretch: a stretch of 2 gives
        /// 0.5, a stretch of 0.5 gives 2. Without one it is 1.0 whatever the stretch.
        /// </summary>
        public double ClipSpeed => HasClipSpeed ? 1.0 / Stretch : 1.0;

        public ICommand AddRemoveClipSpeedCommand =>
            _addRemoveClipSpeedCommand ??= new RelayCommand(() => EffectManager.AddClipSpeedToSelectedMedia());

        #endregion

        #region Transitions

        /// <summary>
        /// Each side raises its own Has flag and the combined HasConnectedTransition, but only when
        /// the transition object really changes.
        /// </summary>
        public ITransitionViewModel LeftTransition
        {
            get => _leftTransition;
            set
            {
                if (SetProperty(ref _leftTransition, value))
                {
                    OnPropertyChanged(nameof(HasLeftTransition));
                    OnPropertyChanged(nameof(HasConnectedTransition));
                }
            }
        }

        public ITransitionViewModel RightTransition
        {
            get => _rightTransition;
            set
            {
                if (SetProperty(ref _rightTransition, value))
                {
                    OnPropertyChanged(nameof(HasRightTransition));
                    OnPropertyChanged(nameof(HasConnectedTransition));
                }
            }
        }

        public bool HasLeftTransition => LeftTransition != null;
        public bool HasRightTransition => RightTransition != null;
        public bool HasConnectedTransition => HasLeftTransition || HasRightTransition;
        /// <summary>
        /// Only concrete TransitionViewModel instances can count as selected; other
        /// ITransitionViewModel implementations always give false here.
        /// </summary>
        public bool HasConnectedTransitionOnSelectedMedia =>
            (LeftTransition as TransitionViewModel)?.IsSelected == true || (RightTransition as TransitionViewModel)?.IsSelected == true;

        #endregion

        #region Audio

        public ObservableCollection<AudioLevelKeyframeViewModel> AudioLevelKeyframeList { get; } = new ObservableCollection<AudioLevelKeyframeViewModel>();

        /// <summary>
        /// Virtual, so derived media may count audio points differently; the base just checks
        /// whether any points exist.
        /// </summary>
        public virtual bool HasAudioPoints => AudioLevelKeyframeList.Count > 0;

        public bool HasAudioPointsOnSelectedMedia => AudioLevelKeyframeList.Any(keyframe => keyframe.IsSelected);

        /// <summary>
        /// Changing the gain refreshes only this media's combined value; children's combined gains
        /// are not notified from here.
        /// </summary>
        public double Gain
        {
            get => _gain;
            set
            {
                if (SetProperty(ref _gain, value))
                {
                    OnPropertyChanged(nameof(CombinedGainForWaveformDrawing));
                }
            }
        }

        /// <summary>
        /// Multiplies up the parent chain: a gain of 0.5 inside a parent whose combined gain is 0.8
        /// draws at 0.4.
        /// </summary>
        public double CombinedGainForWaveformDrawing => Gain * (ParentMedia?.CombinedGainForWaveformDrawing ?? 1.0);

        public ICommand AddAudioKeyframeCommand => TimelineCommandProvider.AddAudioKeyframeCommand;

        public ICommand EditAudioCommand => _editAudioCommand ??= new RelayCommand(() => EditingStateSignaller.IsAudioEditing = !EditingStateSignaller.IsAudioEditing);

        /// <summary>
        /// Adds an audio point at the given time of the media through the keyframe modifier; the
        /// view model arrives back through AddAudioLevelKeyframe.
        /// </summary>
        public void AddAudioKeyframe(long time) => KeyframeModifier.AddDoubleKeyframeToMedia(MediaId, AnimationType.Audio, time);

        /// <summary>
        /// After each addition the points are linked again in time order, then the two flags the
        /// drawer and context menu depend on are raised.
        /// </summary>
        public void AddAudioLevelKeyframe(AudioLevelKeyframeViewModel keyframeVMToAdd)
        {
            AudioLevelKeyframeList.Add(keyframeVMToAdd);
            LinkAudioLevelKeyframes();
            OnPropertyChanged(nameof(HasAudioPoints));
            OnPropertyChanged(nameof(HasItemsToRemove));
        }

        public AudioLevelKeyframeViewModel AudioLevelKeyframeWithId(ObjectId audioLevelKeyframeId) =>
            AudioLevelKeyframeList.FirstOrDefault(keyframe => keyframe.Id == audioLevelKeyframeId);

        /// <summary>
        /// The audio level between the two points around the time, linear between them; the
        /// first or last point's level outside them, full level without points.
        /// </summary>
        public double AudioLevelValueAtTime(double parameterTime)
        {
            // Sorted by ParameterTime on each call, so the list itself may be in any order.
            var points = AudioLevelKeyframeList.OrderBy(keyframe => keyframe.ParameterTime).ToList();
            if (points.Count == 0)
            {
                return 1.0;
            }

            if (parameterTime <= points[0].ParameterTime)
            {
                return points[0].KeyframeValue;
            }

            for (int i = 1; i < points.Count; i++)
            {
                if (parameterTime <= points[i].ParameterTime)
                {
                    var left = points[i - 1];
                    var right = points[i];
                    double span = right.ParameterTime - left.ParameterTime;
                    // Linear blend: points (0, 0.2) and (100, 1.0) at time 25 give 0.2 + 0.8 × 25
                    // / 100 = 0.4. Two points at the same time give the later one's value, which
                    // avoids dividing by zero.
                    return span <= 0 ? right.KeyframeValue :
                        left.KeyframeValue + (right.KeyframeValue - left.KeyframeValue) * (parameterTime - left.ParameterTime) / span;
                }
            }

            // Past the last point, that point's level holds.
            return points[points.Count - 1].KeyframeValue;
        }

        /// <summary>
        /// This media's level times the level its parent media has at the same moment.
        /// </summary>
        public double CombinedAudioLevelValueAtTime(double parameterTime)
        {
            double value = AudioLevelValueAtTime(parameterTime);
            var parent = ParentMedia;
            if (parent == null)
            {
                return value;
            }

            // Maps this media's parameter time into the parent's time: a track start of 1000, a
            // parameter start of 200, time 300 and parent stretch 2 give 1000 + 100 × 2 = 1200.
            // The recursion stops at the top media.
            double parentTime = MediaTimeDetails.StartTimeOnTrack + (parameterTime - MediaTimeDetails.ParameterStartTime) * ParentStretch;
            return value * parent.CombinedAudioLevelValueAtTime(parentTime);
        }

        public ObjectId WaveformId
        {
            get => _waveformId;
            set
            {
                // A new waveform id refreshes the waveform data property and raises
                // WaveformDataChanged; the same id does neither.
                if (SetProperty(ref _waveformId, value))
                {
                    RaiseWaveformDataChanged();
                }
            }
        }

        /// <summary>
        /// Recomputed from the waveform manager on every read, so each notification leads to a
        /// fresh fetch.
        /// </summary>
        public IWaveformData WaveformData => _waveformManager.GetWaveformData(this);

        /// <summary>
        /// Plain properties with no notification; listeners learn of layout changes only through
        /// UpdateWaveformLayout.
        /// </summary>
        public long WaveformStartTime { get; set; }

        public long WaveformEndTime { get; set; }

        /// <summary>
        /// The heights of the clip's top and bottom (audio) sections, kept in step with the clip's
        /// height by AudioSectionResizer.
        /// </summary>
        public double TopSectionHeight { get; set; }

        public double BottomSectionHeight { get; set; }

        /// <summary>
        /// A fixed list that other code fills in; it is not observable, so bindings do not see its
        /// changes.
        /// </summary>
        public List<MediaSegment> MediaSegments { get; } = new List<MediaSegment>();

        protected void RaiseWaveformDataChanged()
        {
            OnPropertyChanged(nameof(WaveformData));
            WaveformDataChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Lets outside code force a waveform redraw, for example after a layout change, without
        /// changing WaveformId.
        /// </summary>
        public void UpdateWaveformLayout() => RaiseWaveformDataChanged();

        #endregion

        #region Keyframes and animations

        public ObservableCollection<VisualAnimationViewModel> VisualAnimationList { get; } = new ObservableCollection<VisualAnimationViewModel>();

        /// <summary>
        /// Follows the visual animation list. RemoveKeyframe raises it, but nothing here raises it
        /// when items are added.
        /// </summary>
        public bool HasAnimation => VisualAnimationList.Count > 0;

        public bool HasAnimationOnSelectedMedia => VisualAnimationList.Any(animation => animation.IsSelected);

        public ObservableCollection<CursorClickViewModel.CursorClickViewModel> CursorLeftClickList { get; } = new ObservableCollection<CursorClickViewModel.CursorClickViewModel>();

        public ObservableCollection<CursorClickViewModel.CursorClickViewModel> CursorRightClickList { get; } = new ObservableCollection<CursorClickViewModel.CursorClickViewModel>();

        public IKeyFrameViewModel KeyframeWithId(ObjectId keyframeId) =>
            (IKeyFrameViewModel)AudioLevelKeyframeWithId(keyframeId) ?? VisualAnimationList.FirstOrDefault(animation => animation.Id == keyframeId);

        /// <summary>
        /// Any type other than Visual searches the audio list.
        /// </summary>
        public IKeyFrameViewModel KeyframeWithId(ObjectId keyframeId, AnimationType keyframeType) =>
            keyframeType == AnimationType.Visual
                ? VisualAnimationList.FirstOrDefault(animation => animation.Id == keyframeId)
                : AudioLevelKeyframeWithId(keyframeId);

        public IKeyFrameViewModel ZoomWithId(ObjectId zoomId) => VisualAnimationList.FirstOrDefault(animation => animation.Id == zoomId);

        /// <summary>
        /// Both ends are inclusive, so a keyframe exactly at the visible start or end counts as
        /// visible.
        /// </summary>
        public bool IsKeyframeInVisibleRange(IKeyFrameViewModel keyframe) =>
            keyframe.KeyframeParametricTime >= MediaTimeDetails.VisibleStartTime &&
            keyframe.KeyframeParametricTime <= MediaTimeDetails.VisibleEndTime;

        /// <summary>
        /// Visual goes to the animation list; every other type goes to the audio list.
        /// </summary>
        public void RemoveKeyframe(ObjectId keyframeId, AnimationType keyframeType)
        {
            if (keyframeType == AnimationType.Visual)
            {
                RemoveKeyframe(VisualAnimationList, keyframeId, keyframeType);
            }
            else
            {
                RemoveKeyframe(AudioLevelKeyframeList, keyframeId, keyframeType);
            }
        }

        public void RemoveKeyframe<T>(ObservableCollection<T> keyframeList, ObjectId keyframeId, AnimationType keyframeType) where T : KeyframeViewModel.KeyframeViewModel
        {
            var keyframe = keyframeList.FirstOrDefault(item => item.Id == keyframeId);
            if (keyframe != null)
            {
                RemoveKeyframe(keyframeList, keyframe, keyframeType);
            }
        }

        /// <summary>
        /// Nothing happens unless the item was really in the list. Removing an audio point relinks
        /// the remaining points, then the matching Has flag and HasItemsToRemove are raised.
        /// </summary>
        public void RemoveKeyframe<T>(ObservableCollection<T> keyframeList, T keyframe, AnimationType keyframeType) where T : KeyframeViewModel.KeyframeViewModel
        {
            if (keyframeList.Remove(keyframe))
            {
                if (keyframeType != AnimationType.Visual)
                {
                    LinkAudioLevelKeyframes();
                }
                OnPropertyChanged(keyframeType == AnimationType.Visual ? nameof(HasAnimation) : nameof(HasAudioPoints));
                OnPropertyChanged(nameof(HasItemsToRemove));
            }
        }

        /// <summary>
        /// Only AudioLevel moves relink the points, because their next-point links depend on time
        /// order; visual keyframe moves need nothing here.
        /// </summary>
        public void OnChildKeyframeTimeChanged(ObjectId keyframeId, AnimationType keyframeType)
        {
            if (keyframeType == AnimationType.AudioLevel)
            {
                LinkAudioLevelKeyframes();
            }
        }

        /// <summary>
        /// Links each audio point to the next one in time, the last to none.
        /// </summary>
        private void LinkAudioLevelKeyframes()
        {
            // Ordered by KeyframeParametricFrame; AudioLevelValueAtTime sorts by ParameterTime
            // instead.
            var points = AudioLevelKeyframeList.OrderBy(keyframe => keyframe.KeyframeParametricFrame).ToList();
            for (int i = 0; i < points.Count; i++)
            {
                points[i].NextKeyframe = i + 1 < points.Count ? points[i + 1] : null;
            }
        }

        public void UpdateCanRemoveChecks() => OnPropertyChanged(nameof(HasItemsToRemove));

        /// <summary>
        /// Refreshes the visibility flag of every audio point and visual animation against the
        /// current visible range; ActiveAnimationMediaTimeChange calls it when the media's times
        /// change.
        /// </summary>
        public void UpdateParametersInVisibleRange()
        {
            foreach (IKeyFrameViewModel keyframe in AudioLevelKeyframeList.Cast<IKeyFrameViewModel>().Concat(VisualAnimationList))
            {
                keyframe.IsInVisibleRange = IsKeyframeInVisibleRange(keyframe);
            }
        }

        public void SetActiveAnimation()
        {
            // Audio-only media that is not stitched does not refresh the selection flags.
            if (IsVisual || IsStitchedMedia)
            {
                ActiveAnimationSelectionChanged();
            }
        }

        public void ActiveAnimationEffectSelectionChanged() => OnPropertyChanged(nameof(HasEffectsOnSelectedMedia));

        public void ActiveAnimationMediaTimeChange() => UpdateParametersInVisibleRange();

        public void ActiveAnimationSelectionChanged()
        {
            OnPropertyChanged(nameof(HasAnimationOnSelectedMedia));
            OnPropertyChanged(nameof(HasAudioPointsOnSelectedMedia));
        }

        #endregion

        #region Markers, quizzes, transcript

        /// <summary>
        /// Asked of the quiz manager on every read, so each notification returns that manager's
        /// current collection.
        /// </summary>
        public ObservableCollection<IQuizViewModel> Quizzes => QuizManager.GetQuizzesForMediaId(MediaId);

        /// <summary>
        /// A null list from the marker manager gives false in both checks, because null?.Count &gt;
        /// 0 is false and null == true is false.
        /// </summary>
        public bool HasMarkers => MarkerManager.GetMarkersForMediaId(MediaId)?.Count > 0;

        public bool HasMarkersOnSelectedMedia => MarkerManager.GetMarkersForMediaId(MediaId)?.Any(marker => marker.IsSelected) == true;

        public bool HasQuizzes => Quizzes?.Count > 0;

        public bool HasQuizzesOnSelectedMedia => Quizzes?.Any(quiz => quiz.IsSelected) == true;

        public bool HasTranscript => _transcriptService.HasTranscriptWithWords(MediaId);

        /// <summary>
        /// The captions on this media, from the caption provider.
        /// </summary>
        public ObservableCollection<CaptionViewModel.CaptionViewModel> CaptionList => _captionProvider.CaptionList(MediaId);

        public bool HasCaptions => CaptionList.Count > 0;

        /// <summary>
        /// Combines everything the media drawer can remove. It is raised by keyframe add/remove and
        /// UpdateCanRemoveChecks, so other changes, such as new effects, markers or transitions,
        /// need UpdateCanRemoveChecks to show.
        /// </summary>
        public bool HasItemsToRemove => HasAudioPoints || HasAnimation || HasEffects || HasMarkers || HasQuizzes || HasConnectedTransition;

        public bool HasItemsInMediaDrawer => HasItemsToRemove;

        public bool NeedsRemoveItemsSeparator => HasItemsToRemove;

        public void RaiseMarkersPropertyChanged()
        {
            // The marker manager updates its list first, so the HasMarkers raised next reads the
            // new state.
            MarkerManager.UpdateMarkersForMedia(this);
            OnPropertyChanged(nameof(HasMarkers));
        }

        public void RaiseQuizzesPropertyChanged()
        {
            // Same order as for markers: refresh the quiz data, then announce Quizzes and
            // HasQuizzes.
            QuizManager.UpdateQuizzesForMedia(this);
            OnPropertyChanged(nameof(Quizzes));
            OnPropertyChanged(nameof(HasQuizzes));
        }

        public void TranscriptChanged()
        {
            OnPropertyChanged(nameof(HasTranscript));
            OnPropertyChanged(nameof(TranscriptionTrayState));
        }

        /// <summary>
        /// No transcript with words shows nothing. Otherwise the transcript service's
        /// detailed-display switch chooses between the detailed and summary word displays.
        /// </summary>
        public TranscriptionTrayState TranscriptionTrayState =>
            !HasTranscript ? TranscriptionTrayState.NoTranscriptDisplay
            : _transcriptService.IsDetailedWordDisplayActive() ? TranscriptionTrayState.DetailedWordDisplay
            : TranscriptionTrayState.SummaryWordDisplay;

        public bool IsTranscriptionInProgress
        {
            get => _isTranscriptionInProgress;
            set => SetProperty(ref _isTranscriptionInProgress, value);
        }

        public bool ShouldShowGhostMarker
        {
            get => _shouldShowGhostMarker;
            set => SetProperty(ref _shouldShowGhostMarker, value);
        }

        public bool ShouldShowGhostQuiz
        {
            get => _shouldShowGhostQuiz;
            set => SetProperty(ref _shouldShowGhostQuiz, value);
        }

        public bool ShouldShowGhostWord
        {
            get => _shouldShowGhostWord;
            set => SetProperty(ref _shouldShowGhostWord, value);
        }

        /// <summary>
        /// All three ghost offsets are fixed at zero in this class.
        /// </summary>
        public double GhostMarkerAdjustedHorizontalPixelOffsetForMedia => 0;
        public double GhostQuizAdjustedHorizontalPixelOffsetForMedia => 0;
        public double GhostWordAdjustedHorizontalPixelOffsetForMedia => 0;

        #endregion

        #region Path edit and cursor images

        public ObservableCollection<IPathEditSegmentViewModel> CursorPathSegments { get; } = new ObservableCollection<IPathEditSegmentViewModel>();

        public ObservableCollection<IPathEditSegmentViewModel> MediaPathSegments { get; } = new ObservableCollection<IPathEditSegmentViewModel>();

        /// <summary>
        /// A null coordinator yields null rather than throwing.
        /// </summary>
        public IPathEditKeyframeViewModel CursorPathKeyframeWithId(ObjectId keyframeId) => _cursorPathSegmentCoordinator?.KeyframeWithId(keyframeId);

        public IPathEditKeyframeViewModel MediaPathKeyframeWithId(ObjectId keyframeId) => _mediaPathSegmentCoordinator?.KeyframeWithId(keyframeId);

        public void AddCursorPathKeyframes(IEnumerable<IPathEditKeyframeViewModel> addedKeyframeVMs) =>
            ChangePathKeyframes(_cursorPathSegmentCoordinator, CursorPathSegments, coordinator => coordinator.AddKeyframes(addedKeyframeVMs));

        public void RemoveCursorPathKeyframes(IEnumerable<IPathEditKeyframeViewModel> removedKeyframeVMs) =>
            ChangePathKeyframes(_cursorPathSegmentCoordinator, CursorPathSegments, coordinator => coordinator.RemoveKeyframes(removedKeyframeVMs));

        public void AddMediaPathKeyframes(IEnumerable<IPathEditKeyframeViewModel> addedKeyframeVMs) =>
            ChangePathKeyframes(_mediaPathSegmentCoordinator, MediaPathSegments, coordinator => coordinator.AddKeyframes(addedKeyframeVMs));

        public void RemoveMediaPathKeyframes(IEnumerable<IPathEditKeyframeViewModel> removedKeyframeVMs) =>
            ChangePathKeyframes(_mediaPathSegmentCoordinator, MediaPathSegments, coordinator => coordinator.RemoveKeyframes(removedKeyframeVMs));

        public IPathEditSegmentViewModel CursorPathSegmentWithKeyframeId(ObjectId keyframeId) => SegmentWithKeyframeId(CursorPathSegments, keyframeId);

        public IPathEditSegmentViewModel MediaPathSegmentWithKeyframeId(ObjectId keyframeId) => SegmentWithKeyframeId(MediaPathSegments, keyframeId);

        private static IPathEditSegmentViewModel SegmentWithKeyframeId(IEnumerable<IPathEditSegmentViewModel> segments, ObjectId keyframeId) =>
            segments.FirstOrDefault(segment => segment.PathKeyframes.Any(keyframe => keyframe.Id == keyframeId));

        /// <summary>
        /// Runs the change on the coordinator, then rebuilds the matching segment list from the
        /// coordinator's segments. With no coordinator it does neither, so the list stays as it
        /// was.
        /// </summary>
        private static void ChangePathKeyframes(
            IPathEditSegmentCoordinator coordinator,
            ObservableCollection<IPathEditSegmentViewModel> segments,
            Action<IPathEditSegmentCoordinator> change)
        {
            if (coordinator == null)
            {
                return;
            }

            change(coordinator);

            // The segments are rebuilt in place so bound views keep the same collection.
            segments.Clear();
            foreach (var segment in coordinator.GetSegments())
            {
                segments.Add(segment);
            }
        }

        public ObservableRangeCollection<ICursorImageViewModel> CursorImages { get; } = new ObservableRangeCollection<ICursorImageViewModel>();

        /// <summary>
        /// Cursor images are cached by keyframe id. The first request builds the view model and
        /// loads its bitmap; later requests for the same id return the cached one unchanged, even
        /// if times or path differ. With no retriever, the bitmap stays null.
        /// </summary>
        public ICursorImageViewModel GetCursorImage(CursorImageInformation cursorImageInformation)
        {
            var image = CursorImages.FirstOrDefault(item => item.KeyframeId == cursorImageInformation.Id);
            if (image != null)
            {
                return image;
            }

            image = new CursorImageViewModel(ProjectRatesProvider)
            {
                MediaId = MediaId,
                KeyframeId = cursorImageInformation.Id,
                KeyframeParameterTime = cursorImageInformation.ParameterTime,
                KeyframeParametricTime = cursorImageInformation.ParametricTime,
                CursorFilenameImagePath = cursorImageInformation.CursorFilenameImagePath,
                CursorImageBitmap = _cursorImageRetriever?.GetImage(cursorImageInformation.CursorFilenameImagePath)
            };
            CursorImages.Add(image);
            return image;
        }

        #endregion

        #region Replace media

        public bool HasMediaDragOverReplaceDropZone
        {
            get => _hasMediaDragOverReplaceDropZone;
            set
            {
                // Both replace-drop flags refresh IsShowingReplaceMediaOptions, which needs a drag
                // over the drop zone and an acceptable drop at the same time.
                if (SetProperty(ref _hasMediaDragOverReplaceDropZone, value))
                {
                    OnPropertyChanged(nameof(IsShowingReplaceMediaOptions));
                }
            }
        }

        public bool CanAcceptReplacementMediaDrop
        {
            get => _canAcceptReplacementMediaDrop;
            set
            {
                if (SetProperty(ref _canAcceptReplacementMediaDrop, value))
                {
                    OnPropertyChanged(nameof(IsShowingReplaceMediaOptions));
                }
            }
        }

        public bool WillReplaceOnDrop
        {
            get => _willReplaceOnDrop;
            set => SetProperty(ref _willReplaceOnDrop, value);
        }

        public bool IsShowingReplaceMediaOptions => HasMediaDragOverReplaceDropZone && CanAcceptReplacementMediaDrop;

        /// <summary>
        /// Offers the media being dragged over this one as its replacement.
        /// </summary>
        public void ReplaceMediaWithMedia()
        {
            if (!CanAcceptReplacementMediaDrop)
            {
                return;
            }

            var replacements = MediaProvider.SelectedMedia().Where(media => media.MediaId != MediaId).ToList();
            if (replacements.Count > 0)
            {
                _mediaReplacer.ShowReplaceOptions(this, replacements);
            }
        }

        /// <summary>
        /// Proxy status is read through IsOnline, so a change there is shown only by re-raising
        /// that property.
        /// </summary>
        public void UpdateProxyStatus() => OnPropertyChanged(nameof(IsOnline));

        /// <summary>
        /// Only sends the request; FileName and other shown values change when the media manager
        /// reports back.
        /// </summary>
        public void RequestRename(string newName) => MediaManager.RenameMedia(MediaId, newName);

        #endregion

        #region Dispose

        /// <summary>
        /// The standard dispose pattern; it suppresses finalization even though this class declares
        /// no finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Safe to call more than once: after the first call the flag returns early. With disposing
        /// true it detaches both handlers from the constructor, so the time details and rates
        /// provider stop calling into this media.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                MediaTimeDetails.MediaRangeChanged -= MediaTimeDetailsMediaRangeChanged;
                if (ProjectRatesProvider != null)
                {
                    ProjectRatesProvider.FrameRateChanged -= OnFrameRateChanged;
                }
            }

            _isDisposed = true;
        }

        #endregion
    }
}
