/*
 * Builds the timeline's view models for newly added items from MediaAddedToTrackEventArgs: group,
 * stitched media, plain media and transition view models. Services received once in the
 * constructor are passed as the same instances to every view model built, so those view models
 * share that state. The three media create methods also make fresh helpers for each item: a
 * placeholder properties model carrying the event's note, a MediaReplacer over the timeline, and a
 * cursor and a media path segment editor, each wrapped in its own PathEditSegmentCoordinator.
 * Track, mixer and type values are copied from the arguments onto the view model after
 * construction, and the finished object is returned.
 */
using System;
using InteropDependencies;
using InteropDependencies.AssetLibrary;
using InteropDependencies.AudiateIntegration;
using InteropDependencies.DynamicCaption;
using InteropDependencies.PathEdit;
using InteropDependencies.Proxy;
using InteropDependencies.Timeline;
using InteropDependencies.Timeline.Tracks;
using Prism.Events;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Audiate;
using WPFCommonFiles.AudioSynchronizer;
using WPFCommonFiles.Bridge;
using WPFCommonFiles.CursorPath;
using WPFCommonFiles.Drags;
using WPFCommonFiles.EditAllAnimations;
using WPFCommonFiles.EditingState;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.MediaPath;
using WPFCommonFiles.Mediators;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonFiles.Transitions;
using WPFSharedFiles.DeploymentTool;
using WPFTimeline.AttachedBehaviors;
using WPFTimeline.CustomCursor;
using WPFTimeline.DynamicCaption;
using WPFTimeline.ExtendFrame;
using WPFTimeline.Helpers;
using WPFTimeline.Interfaces;
using WPFTimeline.Markers;
using WPFTimeline.PathEdit;
using WPFTimeline.Playhead;
using WPFTimeline.Quizzes;
using WPFTimeline.Transitions;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.CaptionViewModel;
using WPFTimeline.ViewModel.EffectViewModel;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.PlaceholderMedia;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.ViewModel.TrackViewModel;
using WPFTimeline.Waveform;
using IAssetLibraryGate = InteropDependencies.AssetLibrary.IAssetLibraryGate;
using IDragState = WPFCommonFiles.Drags.IDragState;
using IEditingStateSignaller = WPFCommonFiles.EditingState.IEditingStateSignaller;
using IViewportInfoProvider = WPFCommonFiles.Interfaces.IViewportInfoProvider;

namespace WPFTimeline.Media;

/// <summary>
/// Every field is readonly and set once in the constructor, so the factory holds no changing state
/// of its own. Each result therefore depends only on the call's arguments and the injected
/// services.
/// </summary>
public class MediaFactory : IMediaFactory
{
    /// <summary>
    /// Each service below is passed straight through to constructors; the factory itself calls no
    /// member on any of them.
    /// </summary>
    private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
    private readonly IViewportInfoProvider _viewportInfoProvider;
    private readonly IMediaManager _mediaManager;
    /// <summary>
    /// Not handed to view models directly: each media create call wraps it in a new MediaReplacer,
    /// so every media view model gets its own replacer over the same timeline.
    /// </summary>
    private readonly ITimeline _timeline;
    private readonly IMediaProvider _mediaProvider;
    private readonly IEditingStateSignaller _editingStateSignaller;
    private readonly IDragState _dragState;
    private readonly ITimelineCommandProvider _timelineCommandProvider;
    private readonly IPlayheadViewModel _playheadViewModel;
    private readonly IKeyframeModifier _keyframeModifier;
    private readonly IMediaDragger _mediaDragger;
    private readonly IMediaTimeCalculationService _mediaTimeCalculationService;
    private readonly ITrackProvider _trackProvider;
    private readonly IPropertiesPanelVisualState _propertiesPanelVisualState;
    private readonly ILibraryAssetsMediator _libraryAssetsMediator;
    private readonly IAssetLibraryGate _assetLibraryGate;
    /// <summary>
    /// Injected as the concrete LastUsedTransitionProvider type rather than an interface, so any
    /// substitute must be that class or derive from it.
    /// </summary>
    private readonly LastUsedTransitionProvider _lastUsedTransitionProvider;
    private readonly IWaveformProvider _waveformProvider;
    private readonly ITimelineMediaBoundaryModificationState _timelineMediaBoundaryModificationState;
    private readonly IProxySourceGate _proxySourceGate;
    private readonly IAudiateIntegration _audiateIntegration;
    private readonly IAudiateIntegrationGate _audiateIntegrationGate;
    private readonly IAudioSynchronizerViewModel _audioSynchronizerViewModel;
    private readonly IMediaGhostMarkerLogic _mediaGhostMarkerLogic;
    private readonly IMediaGhostQuizLogic _mediaGhostQuizLogic;
    private readonly IGhostWordLogic _mediaGhostWordLogic;
    private readonly IQuizService _quizService;
    private readonly IMarkerService _markerService;
    private readonly IMarkerManager _markerManager;
    private readonly IQuizManager _quizManager;
    /// <summary>
    /// One of the few services also given to transition view models, along with pixels-per-frame,
    /// drag state, command provider, media provider, time calculation, media manager and project
    /// rates.
    /// </summary>
    private readonly ISnaplineManager _snaplineManager;
    /// <summary>
    /// Besides going to the view models, this is fed into both PathEditSegmentCoordinator instances
    /// built per call, together with _pixelsPerFrameProvider and _pathEditGate.
    /// </summary>
    private readonly IProjectRatesProvider _projectRatesProvider;
    private readonly IGhostTransitionManager _ghostTransitionManager;
    private readonly ICaptionProvider _captionProvider;
    private readonly ICaptionManager _captionManager;
    private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTracker;
    private readonly IEditAllAnimationsViewModel _editAllAnimationsViewModel;
    private readonly IEffectManager _effectManager;
    private readonly IDragExtender _dragExtender;
    private readonly IMediaMoverTargetCalculator _mediaMoverTargetCalculator;
    private readonly IGhostMarker _ghostMarker;
    private readonly IGhostQuiz _ghostQuiz;
    private readonly IGhostWord _ghostWord;
    private readonly IWaveformManager _waveformManager;
    private readonly IVirtualizedViewportEvaluator _virtualizedViewportEvaluator;
    /// <summary>
    /// Handed to each group, stitched and plain media view model; the transition view model does
    /// not receive it.
    /// </summary>
    private readonly IEventAggregator _eventAggregator;
    /// <summary>
    /// Shared by the view model and by the fresh CursorPathSegmentEditor, MediaPathSegmentEditor
    /// and PathEditSegmentCoordinator objects each media create call builds, so all of them work
    /// against the same gate.
    /// </summary>
    private readonly IPathEditGate _pathEditGate;
    private readonly IDynamicCaptionGate _dynamicCaptionGate;
    private readonly ICursorPathEditCoordinator _cursorPathEditCoordinator;
    private readonly IMediaPathEditCoordinator _mediaPathEditCoordinator;
    private readonly ICursorImageRetriever _cursorImageRetriever;
    private readonly IThumbnailUpdater _thumbnailUpdater;
    /// <summary>
    /// Only CreateGroupViewModel passes this on; the stitched, plain media and transition view
    /// models are built without it.
    /// </summary>
    private readonly IBridgeLauncher _bridgeLauncher;
    private readonly ITranscriptService _transcriptService;
    private readonly IDeploymentSwitchProvider _deploymentSwitchProvider;
                
    /// <summary>
    /// Rejects any null dependency with ArgumentNullException naming that parameter. Checks run top
    /// to bottom, so with several nulls only the first in this order is reported, and no instance
    /// is returned.
    /// </summary>
    public MediaFactory(IPixelsPerFrameProvider pixelsPerFrameProvider,IViewportInfoProvider viewportInfoProvider, IMediaManager mediaManager,ITimeline timeline, IMediaProvider mediaProvider, IEditingStateSignaller editingStateSignaller, IDragState dragState,ITimelineCommandProvider timelineCommandProvider, IPlayheadViewModel playheadViewModel, IKeyframeModifier keyframeModifier, IMediaDragger mediaDragger, IMediaTimeCalculationService mediaTimeCalculationService, ITrackProvider trackProvider, IPropertiesPanelVisualState propertiesPanelVisualState, ILibraryAssetsMediator libraryAssetsMediator, IAssetLibraryGate assetLibraryGate, LastUsedTransitionProvider lastUsedTransitionProvider, IWaveformProvider waveformProvider, ITimelineMediaBoundaryModificationState timelineMediaBoundaryModificationState, IProxySourceGate proxySourceGate, IAudiateIntegration audiateIntegration, IAudiateIntegrationGate audiateIntegrationGate, IAudioSynchronizerViewModel audioSynchronizerViewModel, IMediaGhostMarkerLogic mediaGhostMarkerLogic, IMediaGhostQuizLogic mediaGhostQuizLogic, IGhostWordLogic mediaGhostWordLogic, IQuizService quizService, IMarkerService markerService, IMarkerManager markerManager, IQuizManager quizManager, ISnaplineManager snaplineManager, IProjectRatesProvider projectRatesProvider, IGhostTransitionManager ghostTransitionManager, ICaptionProvider captionProvider, ICaptionManager captionManager, IEditingAnalyticsEventTracker editingAnalyticsEventTracker, IEditAllAnimationsViewModel editAllAnimationsViewModel, IEffectManager effectManager, IDragExtender dragExtender, IMediaMoverTargetCalculator mediaMoverTargetCalculator, IGhostMarker ghostMarker, IGhostQuiz ghostQuiz, IGhostWord ghostWord, IWaveformManager waveformManager, IVirtualizedViewportEvaluator virtualizedViewportEvaluator, IEventAggregator eventAggregator, IPathEditGate pathEditGate, IDynamicCaptionGate dynamicCaptionGate, ICursorPathEditCoordinator cursorPathEditCoordinator, IMediaPathEditCoordinator mediaPathEditCoordinator, ICursorImageRetriever cursorImageRetriever, IThumbnailUpdater thumbnailUpdater, IBridgeLauncher bridgeLauncher, ITranscriptService transcriptService, IDeploymentSwitchProvider deploymentSwitchProvider)
    {
        // The ?? throw pattern checks and assigns in one step, so once construction succeeds no
        // field is null.
        _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
        _viewportInfoProvider = viewportInfoProvider ?? throw new ArgumentNullException(nameof(viewportInfoProvider));
        _mediaManager = mediaManager ?? throw new ArgumentNullException(nameof(mediaManager));          
        _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
        _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
        _editingStateSignaller = editingStateSignaller ?? throw new ArgumentNullException(nameof(editingStateSignaller));
        _dragState = dragState ?? throw new ArgumentNullException(nameof(dragState));
        _timelineCommandProvider = timelineCommandProvider ?? throw new ArgumentNullException(nameof(timelineCommandProvider));
        _playheadViewModel = playheadViewModel ?? throw new ArgumentNullException(nameof(playheadViewModel));
        _keyframeModifier = keyframeModifier ?? throw new ArgumentNullException(nameof(keyframeModifier));
        _mediaDragger = mediaDragger ?? throw new ArgumentNullException(nameof(mediaDragger));
        _mediaTimeCalculationService = mediaTimeCalculationService ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
        _trackProvider = trackProvider ?? throw new ArgumentNullException(nameof(trackProvider));
        _propertiesPanelVisualState = propertiesPanelVisualState ?? throw new ArgumentNullException(nameof(propertiesPanelVisualState));
        _libraryAssetsMediator = libraryAssetsMediator ?? throw new ArgumentNullException(nameof(libraryAssetsMediator));
        _assetLibraryGate = assetLibraryGate ?? throw new ArgumentNullException(nameof(assetLibraryGate));
        _lastUsedTransitionProvider = lastUsedTransitionProvider ?? throw new ArgumentNullException(nameof(lastUsedTransitionProvider));
        _waveformProvider = waveformProvider ?? throw new ArgumentNullException(nameof(waveformProvider));
        _timelineMediaBoundaryModificationState = timelineMediaBoundaryModificationState ?? throw new ArgumentNullException(nameof(timelineMediaBoundaryModificationState));
        _proxySourceGate = proxySourceGate ?? throw new ArgumentNullException(nameof(proxySourceGate));
        _audiateIntegration = audiateIntegration ?? throw new ArgumentNullException(nameof(audiateIntegration));
        _audiateIntegrationGate = audiateIntegrationGate ?? throw new ArgumentNullException(nameof(audiateIntegrationGate));
        _audioSynchronizerViewModel = audioSynchronizerViewModel ?? throw new ArgumentNullException(nameof(audioSynchronizerViewModel));
        _mediaGhostMarkerLogic = mediaGhostMarkerLogic ?? throw new ArgumentNullException(nameof(mediaGhostMarkerLogic));
        _mediaGhostQuizLogic = mediaGhostQuizLogic ?? throw new ArgumentNullException(nameof(mediaGhostQuizLogic));
        _mediaGhostWordLogic = mediaGhostWordLogic ?? throw new ArgumentNullException(nameof(mediaGhostWordLogic));
        _quizService = quizService ?? throw new ArgumentNullException(nameof(quizService));
        _markerService = markerService ?? throw new ArgumentNullException(nameof(markerService));
        _markerManager = markerManager ?? throw new ArgumentNullException(nameof(markerManager));
        _quizManager = quizManager ?? throw new ArgumentNullException(nameof(quizManager));
        _snaplineManager = snaplineManager ?? throw new ArgumentNullException(nameof(snaplineManager));                
        _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
        _ghostTransitionManager = ghostTransitionManager ?? throw new ArgumentNullException(nameof(ghostTransitionManager));
        _captionProvider = captionProvider ?? throw new ArgumentNullException(nameof(captionProvider));
        _captionManager = captionManager ?? throw new ArgumentNullException(nameof(captionManager));
        _editingAnalyticsEventTracker = editingAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTracker));
        _editAllAnimationsViewModel = editAllAnimationsViewModel ?? throw new ArgumentNullException(nameof(editAllAnimationsViewModel));            
        _effectManager = effectManager ?? throw new ArgumentNullException(nameof(effectManager));
        _dragExtender = dragExtender ?? throw new ArgumentNullException(nameof(dragExtender));
        _mediaMoverTargetCalculator = mediaMoverTargetCalculator ?? throw new ArgumentNullException(nameof(mediaMoverTargetCalculator));
        _ghostMarker = ghostMarker ?? throw new ArgumentNullException(nameof(ghostMarker));
        _ghostQuiz = ghostQuiz ?? throw new ArgumentNullException(nameof(ghostQuiz));
        _ghostWord = ghostWord ?? throw new ArgumentNullException(nameof(ghostWord));
        _waveformManager = waveformManager ?? throw new ArgumentNullException(nameof(waveformManager));
        _virtualizedViewportEvaluator = virtualizedViewportEvaluator ?? throw new ArgumentNullException(nameof(virtualizedViewportEvaluator));
        _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        _pathEditGate = pathEditGate ?? throw new ArgumentNullException(nameof(pathEditGate));
        _dynamicCaptionGate = dynamicCaptionGate ?? throw new ArgumentNullException(nameof(dynamicCaptionGate));
        _cursorPathEditCoordinator = cursorPathEditCoordinator ?? throw new ArgumentNullException(nameof(cursorPathEditCoordinator));
        _mediaPathEditCoordinator = mediaPathEditCoordinator ?? throw new ArgumentNullException(nameof(mediaPathEditCoordinator));
        _cursorImageRetriever = cursorImageRetriever ?? throw new ArgumentNullException(nameof(cursorImageRetriever));
        _thumbnailUpdater = thumbnailUpdater ?? throw new ArgumentNullException(nameof(thumbnailUpdater));
        _bridgeLauncher = bridgeLauncher ?? throw new ArgumentNullException(nameof(bridgeLauncher));
        _transcriptService = transcriptService ?? throw new ArgumentNullException(nameof(transcriptService));
        _deploymentSwitchProvider = deploymentSwitchProvider ?? throw new ArgumentNullException(nameof(deploymentSwitchProvider));
    }

    /// <summary>
    /// Builds a group view model for the item described by args. The media id, track id and media
    /// type come from args, while parentMixerId and mediaHostViewModel come from the caller. Unlike
    /// the other media methods it passes no args.IsOnline value, and it is the only one given
    /// _bridgeLauncher and a callout flag.
    /// </summary>
    public GroupViewModel CreateGroupViewModel(MediaAddedToTrackEventArgs args, IProjectPropertiesProvider projectPropertiesProvider, IMediaHost mediaHostViewModel, ObjectId parentMixerId)
    {
        // Each view model gets its own new placeholder model instance; only Note is taken from
        // args.
        PlaceholderMediaPropertiesViewModel placeholderMediaModel = new()
        {
            Note = args.Note
        };

        // Both editors take the shared path edit gate but are new for each call. Each one is
        // wrapped in its own PathEditSegmentCoordinator inside the constructor argument list.
        var cursorPathSegmentEditor = new CursorPathSegmentEditor(_pathEditGate);
        var mediaPathSegmentEditor = new MediaPathSegmentEditor(_pathEditGate);
        // True only when the added item's MediaType is Callout. For example, a group added with
        // MediaType Callout gets true, and any other type gets false.
        bool canShowCalloutId = args.MediaType == InteropDependencies.Media.MediaTypes.Callout;
        // Arguments are positional, and their order differs between the three media view model
        // constructors, so any edit must follow each constructor's own signature. The two
        // PathEditSegmentCoordinator arguments share a type: here the one wrapping the cursor
        // editor sits right after _cursorPathEditCoordinator, and the one wrapping the media
        // editor sits right after _mediaPathEditCoordinator. Swapping them would still compile.
        GroupViewModel groupViewModel = new(_pixelsPerFrameProvider, projectPropertiesProvider, _viewportInfoProvider, _thumbnailUpdater, _editingStateSignaller, _dragState, _timelineCommandProvider, _playheadViewModel, _keyframeModifier, _mediaDragger, _mediaProvider, _mediaTimeCalculationService, _trackProvider, _markerManager, _snaplineManager, _quizManager, _projectRatesProvider, _ghostTransitionManager, new MediaReplacer(_timeline), _waveformProvider, _captionProvider, _captionManager, _waveformManager, placeholderMediaModel, _editingAnalyticsEventTracker, _editAllAnimationsViewModel, _propertiesPanelVisualState, _effectManager, _libraryAssetsMediator, _assetLibraryGate, _lastUsedTransitionProvider, _timelineMediaBoundaryModificationState, _dragExtender, _mediaMoverTargetCalculator, _mediaManager, args.MediaId, _proxySourceGate, _audiateIntegration, _audiateIntegrationGate, _audioSynchronizerViewModel, mediaHostViewModel, _ghostMarker, _mediaGhostMarkerLogic, _mediaGhostQuizLogic, _ghostQuiz, _mediaGhostWordLogic, _ghostWord, _markerService, _quizService, _virtualizedViewportEvaluator, _eventAggregator, _pathEditGate, _dynamicCaptionGate, _cursorPathEditCoordinator, new PathEditSegmentCoordinator(_pixelsPerFrameProvider, _projectRatesProvider, _pathEditGate, cursorPathSegmentEditor), _mediaPathEditCoordinator, new PathEditSegmentCoordinator(_pixelsPerFrameProvider, _projectRatesProvider, _pathEditGate, mediaPathSegmentEditor), _cursorImageRetriever, _bridgeLauncher, _transcriptService, _deploymentSwitchProvider, canShowCalloutId);
        // These values are set after the constructor returns, so code in the constructor cannot
        // see them. TrackId and MediaType come from args, and ParentMixerId comes from the caller.
        groupViewModel.TrackId = args.TrackId;
        groupViewModel.ParentMixerId = parentMixerId;
        groupViewModel.MediaType = args.MediaType;

        return groupViewModel;
    }

    /// <summary>
    /// Builds a stitched media view model the same way as the group one, but passes args.IsOnline
    /// and no bridge launcher or callout flag. It also copies StreamTag, CanHaveCursorFX and
    /// FileName from args.
    /// </summary>
    public StitchedMediaViewModel CreateStitchedMediaViewModel(MediaAddedToTrackEventArgs args, IProjectPropertiesProvider projectPropertiesProvider, IMediaHost mediaHostViewModel, ObjectId parentMixerId)
    {
        PlaceholderMediaPropertiesViewModel placeholderMediaModel = new()
        {
            Note = args.Note
        };

        // Fresh for each call, as in CreateGroupViewModel, so no two view models share an editor.
        var cursorPathSegmentEditor = new CursorPathSegmentEditor(_pathEditGate);
        var mediaPathSegmentEditor = new MediaPathSegmentEditor(_pathEditGate);

        // Here args.IsOnline is passed right after _quizManager; the MediaViewModel constructor
        // takes it at a different position, after _waveformManager.
        StitchedMediaViewModel stitchedMediaViewModel = new(_pixelsPerFrameProvider, projectPropertiesProvider, _viewportInfoProvider, _thumbnailUpdater, _editingStateSignaller, _dragState, _timelineCommandProvider, _playheadViewModel, _keyframeModifier, _mediaDragger, _mediaProvider, _mediaTimeCalculationService, _trackProvider, _markerManager, _snaplineManager, _quizManager, args.IsOnline, _projectRatesProvider, _ghostTransitionManager, new MediaReplacer(_timeline), _waveformProvider, _captionProvider, _captionManager, _waveformManager, placeholderMediaModel, _editingAnalyticsEventTracker, _editAllAnimationsViewModel, _propertiesPanelVisualState, _effectManager, _libraryAssetsMediator, _assetLibraryGate, _lastUsedTransitionProvider, _timelineMediaBoundaryModificationState, _dragExtender, _mediaMoverTargetCalculator, _mediaManager, args.MediaId, _proxySourceGate, _audiateIntegration, _audiateIntegrationGate, _audioSynchronizerViewModel, mediaHostViewModel, _ghostMarker, _mediaGhostMarkerLogic, _mediaGhostQuizLogic, _ghostQuiz, _mediaGhostWordLogic, _ghostWord, _markerService, _quizService, _virtualizedViewportEvaluator, _eventAggregator, _pathEditGate, _dynamicCaptionGate, _cursorPathEditCoordinator, new PathEditSegmentCoordinator(_pixelsPerFrameProvider, _projectRatesProvider, _pathEditGate, cursorPathSegmentEditor), _mediaPathEditCoordinator, new PathEditSegmentCoordinator(_pixelsPerFrameProvider, _projectRatesProvider, _pathEditGate, mediaPathSegmentEditor), _cursorImageRetriever, _transcriptService, _deploymentSwitchProvider);

        stitchedMediaViewModel.TrackId = args.TrackId;
        stitchedMediaViewModel.ParentMixerId = parentMixerId;
        stitchedMediaViewModel.MediaType = args.MediaType;
        // StreamTag, CanHaveCursorFX and FileName are copied unchanged from args after
        // construction.
        stitchedMediaViewModel.StreamTag = args.StreamTag;
        stitchedMediaViewModel.CanHaveCursorFX = args.CanHaveCursorFX;
        stitchedMediaViewModel.FileName = args.FileName;

        return stitchedMediaViewModel;
    }

    /// <summary>
    /// Builds a plain media view model. It is the only create method that takes calloutNumber,
    /// which is stored on the result unchanged. Like the stitched method, it passes args.IsOnline
    /// and omits the bridge launcher.
    /// </summary>
    public WPFTimeline.ViewModel.MediaViewModel.MediaViewModel CreateMediaViewModel(MediaAddedToTrackEventArgs args, IProjectPropertiesProvider projectPropertiesProvider, IMediaHost mediaHostViewModel, ObjectId parentMixerId, long calloutNumber)
    {
        PlaceholderMediaPropertiesViewModel placeholderMediaModel = new()
        {
            Note = args.Note
        };

        var cursorPathSegmentEditor = new CursorPathSegmentEditor(_pathEditGate);
        var mediaPathSegmentEditor = new MediaPathSegmentEditor(_pathEditGate);

        // Here the waveform provider, caption provider, caption manager, waveform manager and
        // args.IsOnline come before _projectRatesProvider, unlike in the other two constructors.
        // Keep this list matched to the MediaViewModel constructor rather than copied from the
        // others.
        WPFTimeline.ViewModel.MediaViewModel.MediaViewModel mediaViewModel = new(_pixelsPerFrameProvider, projectPropertiesProvider, _viewportInfoProvider, _thumbnailUpdater, _editingStateSignaller, _dragState, _timelineCommandProvider, _playheadViewModel, _keyframeModifier, _mediaDragger, _mediaProvider, _mediaTimeCalculationService, _trackProvider, _markerManager, _snaplineManager, _quizManager, _waveformProvider, _captionProvider, _captionManager, _waveformManager, args.IsOnline, _projectRatesProvider, _ghostTransitionManager, new MediaReplacer(_timeline), placeholderMediaModel, _editingAnalyticsEventTracker, _editAllAnimationsViewModel, _propertiesPanelVisualState, _effectManager, _libraryAssetsMediator, _assetLibraryGate, _lastUsedTransitionProvider, _timelineMediaBoundaryModificationState, _dragExtender, _mediaMoverTargetCalculator, _mediaManager, args.MediaId, _proxySourceGate, _audiateIntegration, _audiateIntegrationGate, _audioSynchronizerViewModel, mediaHostViewModel, _ghostMarker, _mediaGhostMarkerLogic, _mediaGhostQuizLogic, _ghostQuiz, _mediaGhostWordLogic, _ghostWord, _markerService, _quizService, _virtualizedViewportEvaluator, _eventAggregator, _pathEditGate, _dynamicCaptionGate, _cursorPathEditCoordinator, new PathEditSegmentCoordinator(_pixelsPerFrameProvider, _projectRatesProvider, _pathEditGate, cursorPathSegmentEditor), _mediaPathEditCoordinator, new PathEditSegmentCoordinator(_pixelsPerFrameProvider, _projectRatesProvider, _pathEditGate, mediaPathSegmentEditor), _cursorImageRetriever, _transcriptService, _deploymentSwitchProvider);

        mediaViewModel.TrackId = args.TrackId;
        mediaViewModel.ParentMixerId = parentMixerId;
        mediaViewModel.FileName = args.FileName;
        mediaViewModel.MediaType = args.MediaType;
        mediaViewModel.StreamTag = args.StreamTag;
        // The callout number is the caller's value, not taken from args. For example, a call with
        // calloutNumber 3 yields CalloutNumber 3 whatever the media type.
        mediaViewModel.CalloutNumber = calloutNumber;
        mediaViewModel.CanHaveCursorFX = args.CanHaveCursorFX;

        return mediaViewModel;
    }

    /// <summary>
    /// Builds a transition view model from far fewer services than the media view models and
    /// creates no helpers for the item. The object initializer sets TransitionId from args.MediaId
    /// and DisplayName from args.DisplayName after the constructor has run. No track, mixer or type
    /// values are set.
    /// </summary>
    public TransitionViewModel CreateTransitionViewModel(MediaAddedToTrackEventArgs args) =>
        new(_pixelsPerFrameProvider, _dragState, _timelineCommandProvider, _mediaProvider, _mediaTimeCalculationService, _snaplineManager, _mediaManager, _projectRatesProvider)
        {
            TransitionId = args.MediaId,
            DisplayName = args.DisplayName
        };
}
