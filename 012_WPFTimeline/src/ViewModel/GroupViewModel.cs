/*
 * View model for a group clip on the timeline. It reports combined properties of the group's child
 * media, such as clip count, visual, audio and audio points, and raises change notifications for
 * them whenever the media host's list changes. Only groups built with isRevMedia get a fade
 * controller, which is re-checked on playhead moves and play state changes and drives thumbnail
 * fading and hover state. Expanding or collapsing is stored locally and passed to the media
 * manager. During a drag, a hover timer can open a collapsed group and close its drop zone.
 */
using InteropDependencies;
using InteropDependencies.AssetLibrary;
using InteropDependencies.AudiateIntegration;
using InteropDependencies.DynamicCaption;
using InteropDependencies.PathEdit;
using InteropDependencies.Proxy;
using InteropDependencies.Timeline;
using Prism.Events;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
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
using WPFTimeline.AttachedBehaviors;
using WPFTimeline.CustomCursor;
using WPFTimeline.DynamicCaption;
using WPFTimeline.ExtendFrame;
using WPFTimeline.Helpers;
using WPFTimeline.Interfaces;
using WPFTimeline.Markers;
using WPFTimeline.Media;
using WPFTimeline.PathEdit;
using WPFTimeline.Playhead;
using WPFTimeline.Quizzes;
using WPFTimeline.Transitions;
using WPFTimeline.ViewModel.CaptionViewModel;
using WPFTimeline.ViewModel.EffectViewModel;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.PlaceholderMedia;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.ViewModel.TrackViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.Waveform;
using WPFElementsRes.Properties;
using WPFSharedFiles;
using WPFSharedFiles.DeploymentTool;
using WPFCommonViewModel.Command;
using IAssetLibraryGate = InteropDependencies.AssetLibrary.IAssetLibraryGate;
using TimelinePlayStateEventArgs = InteropDependencies.Timeline.TimelinePlayStateEventArgs;
using IDragState = WPFCommonFiles.Drags.IDragState;
using IEditingStateSignaller = WPFCommonFiles.EditingState.IEditingStateSignaller;
using IViewportInfoProvider = WPFCommonFiles.Interfaces.IViewportInfoProvider;

namespace WPFTimeline.ViewModel;

public class GroupViewModel : MediaViewModelBase, IMediaItemFadeResponder, IGroupViewModel, IGroupCommandProvider
{
    /// <summary>
    /// Used only by SendRevMediaToRev.
    /// </summary>
    private readonly IBridgeLauncher _bridgeLauncher;

    /// <summary>
    /// Created only when isRevMedia is true and null otherwise. Members that read it either check
    /// for null or check IsRevMedia first.
    /// </summary>
    private readonly MediaItemFadeController _mediaItemFadeController;

    // The hover length ReplaceMediaResolver waits before acting on a clip under a drag.
    private readonly ITimerWrapper _openGroupTimer = new TimerWrapper(TimeSpan.FromSeconds(0.67));

    /// <summary>
    /// Starts false, so a new view model treats the group as collapsed until it is toggled.
    /// </summary>
    private bool _isGroupExpanded;

    private bool _isCollapsedGroupDropZoneOpen;

    private Size _collapsedGroupDropZoneSize;

    private ICommand _toggleGroupExpandedCommand;

    public GroupViewModel(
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
        IBridgeLauncher bridgeLauncher,
        ITranscriptService transcriptService,
        IDeploymentSwitchProvider deploymentSwitchProvider,
        bool isRevMedia) :
        base(
            pixelsPerFrameProvider,
            projectPropertiesProvider,
            viewportInfoProvider,
            thumbnailProvider,
            editingStateSignaller,
            dragState,
            timelineCommandProvider,
            playheadViewModel,
            keyframeModifier,
            mediaDragger,
            mediaProvider,
            mediaTimeCalculationService,
            trackProvider,
            markerManager,
            snaplineManager,
            quizManager,
            projectRatesProvider,
            ghostTransitionManager,
            mediaReplacer,
            waveformProvider,
            captionProvider,
            captionManager,
            waveformManager,
            placeholderMediaPropertiesViewModel,
            editingAnalyticsEventTrackerTracker,
            editAllAnimationsViewModel,
            propertiesPanelVisualState,
            effectManager,
            libraryAssetsMediator,
            assetLibraryGate,
            lastUsedTransitionProvider,
            timelineMediaBoundaryModificationState,
            dragExtender,
            mediaMoverTargetCalculator,
            mediaManager,
            mediaId,
            proxySourceGate,
            audiateIntegration,
            audiateIntegrationGate,
            audioSynchronizerViewModel,
            mediaHost,
            ghostMarker,
            ghostMarkerLogic,
            ghostQuizLogic,
            ghostQuiz,
            ghostWordLogic,
            ghostWord,
            markerService,
            quizService,
            virtualizedViewportEvaluator,
            eventAggregator,
            pathEditGate,
            dynamicCaptionGate,
            cursorPathEditCoordinator,
            cursorPathSegmentCoordinator,
            mediaPathEditCoordinator,
            mediaPathSegmentCoordinator,
            cursorImageRetriever,
            transcriptService,
            deploymentSwitchProvider
            )
    {
        // Marked online from construction.
        IsOnline = true;

        _bridgeLauncher = bridgeLauncher ?? throw new ArgumentNullException(nameof(bridgeLauncher));

        if (isRevMedia)
        {
            // The controller receives this instance as its fade responder, together with the
            // playhead it checks against.
            _mediaItemFadeController = new MediaItemFadeController(this, PlayheadViewModel);
            _mediaItemFadeController.ShouldFadeThumbnailChanged += MediaItemFadeControllerShouldFadeThumbnailChanged;

            // Handle change state on playhead play
            PlayheadViewModel.PlayHeadChanged += PlayheadViewModelPlayHeadChanged;
            PlayheadViewModel.PlayStateChanged += PlayheadViewModelPlayStateChanged;
        }

        // The aggregated properties are computed on each read, so this handler re-raises their
        // notifications after membership changes.
        MediaHostViewModel.MediaListChanged += HandleMediaListChanged;
        _openGroupTimer.Tick += OpenGroupTimerTick;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Removing handlers that were never attached, as in non-rev groups, has no effect, so
            // this runs for every group.
            PlayheadViewModel.PlayHeadChanged -= PlayheadViewModelPlayHeadChanged;
            PlayheadViewModel.PlayStateChanged -= PlayheadViewModelPlayStateChanged;
            // The timer is stopped before its handler is detached, so no tick can reach a view
            // model that is being disposed.
            _openGroupTimer.StopTimer();
            _openGroupTimer.Tick -= OpenGroupTimerTick;
        }

        base.Dispose(disposing);
    }

    private void HandleMediaListChanged(object sender, EventArgs e)
    {
        // Also raises HasItemsToRemove, which depends on the audio points of the group's media.
        UpdateHasAudioPoints();

        OnPropertyChanged(nameof(ClipCountFormatted));
        OnPropertyChanged(nameof(HasItemsInMediaDrawer));
        OnPropertyChanged(nameof(HasAudio));
        OnPropertyChanged(nameof(IsVisual));
    }

    public string ClipCountFormatted
    {
        get
        {
            // A count of 1 uses the singular string. Any other count, including 0, goes through
            // the plural format; for example, 3 is inserted as "3".
            var count = MediaHostViewModel.MediaList.Count;
            return count == 1 ?
                Resources.IDS_Group_Clip_Count_Single :
                string.Format(Resources.IDS_Group_Clip_Count_Plural, count.ToString());
        }
    }

    /// <summary>
    /// Determines if there are any visual media in this Group.
    /// </summary>
    public override bool IsVisual => MediaHostViewModel.MediaList.Any(media => media.IsVisual);

    /// <summary>
    /// Determines the group has any media with audio points
    /// </summary>
    public override bool HasAudioPoints => MediaHostViewModel.MediaList.Any(media => media.HasAudioPoints);

    /// <summary>
    /// Determines the group has any media with audio
    /// </summary>
    public override bool HasAudio
    {
        // An empty group reports false, because Any finds no match.
        get => MediaHostViewModel.MediaList.Any(media => media.HasAudio);
    }

    /// <summary>
    /// Public so callers can request audio-point notifications without waiting for a media list
    /// change.
    /// </summary>
    public void UpdateHasAudioPoints()
    {
        OnPropertyChanged(nameof(HasAudioPoints));
        OnPropertyChanged(nameof(HasItemsToRemove));
    }

    /// <summary>
    /// Playhead moves and play state changes both trigger a recheck of whether the playhead is over
    /// this media.
    /// </summary>
    private void PlayheadViewModelPlayHeadChanged(object sender, PlayHeadEventArgs e)
    {
        _mediaItemFadeController.VerifyPlayheadOverMedia();
    }

    private void PlayheadViewModelPlayStateChanged(object sender, TimelinePlayStateEventArgs e)
    {
        _mediaItemFadeController.VerifyPlayheadOverMedia();
    }

    /// <summary>
    /// The &amp;&amp; short-circuits, so the controller is read only when IsRevMedia is true.
    /// </summary>
    public bool ShouldFadeOutThumbnail =>
        IsRevMedia && _mediaItemFadeController.ShouldFadeOutThumbnail;

    private void MediaItemFadeControllerShouldFadeThumbnailChanged(
        object sender,
        ShouldFadeMediaThumbnailEventArgs e)
    {
        // Only re-raises the notification; the fade value itself is read from the controller.
        OnPropertyChanged(nameof(ShouldFadeOutThumbnail));
    }

    public override bool IsMouseOver
    {
        // Groups without a fade controller always report false, and writes to them are ignored.
        get => _mediaItemFadeController != null && _mediaItemFadeController.IsMouseOverDisplayNameThumbnailArea;
        set
        {
            // Returning on an equal value avoids raising a notification when nothing changed.
            if (_mediaItemFadeController == null ||
                _mediaItemFadeController.IsMouseOverDisplayNameThumbnailArea == value)
            {
                return;
            }

            _mediaItemFadeController.IsMouseOverDisplayNameThumbnailArea = value;
            OnPropertyChanged(nameof(IsMouseOver));
        }
    }

    public void SendRevMediaToRev()
    {
        // Selects this group through the media manager with the flags true and false before the
        // bridge is launched for it.
        MediaManager.SetIsMediaSelected(MediaId, true, false);

        _bridgeLauncher.LaunchForRevMedia(MediaId);
    }

    /// <summary>
    /// Shows or hides the group's tracks; the engine is told of each change.
    /// </summary>
    public bool IsGroupExpanded
    {
        get => _isGroupExpanded;
        // Private, so the value changes only through ToggleGroupExpanded, which is also used by
        // the command and by the hover timer.
        private set
        {
            // SetProperty returns false for an unchanged value, so the media manager is called
            // only on a real change.
            if (SetProperty(ref _isGroupExpanded, value))
            {
                MediaManager.SetIsGroupExpanded(MediaId, value);
            }
        }
    }

    public void ToggleGroupExpanded()
    {
        IsGroupExpanded = !IsGroupExpanded;
    }

    /// <summary>
    /// Created on first access and then reused, so bindings share a single command instance.
    /// </summary>
    public ICommand ToggleGroupExpandedCommand => _toggleGroupExpandedCommand ??= new RelayCommand(ToggleGroupExpanded);

    public bool IsCollapsedGroupDropZoneOpen
    {
        get => _isCollapsedGroupDropZoneOpen;
        // Set by the view; the hover timer closes it when it opens the group.
        set => SetProperty(ref _isCollapsedGroupDropZoneOpen, value);
    }

    /// <summary>
    /// The rendered size of the collapsed group's drop zone.
    /// </summary>
    public Size CollapsedGroupDropZoneSize
    {
        get => _collapsedGroupDropZoneSize;
        // Stored only for bindings; nothing in this class reads it.
        set => SetProperty(ref _collapsedGroupDropZoneSize, value);
    }

    /// <summary>
    /// Reflects the timer's enabled state, which lets callers avoid starting it again while a hover
    /// is already timing.
    /// </summary>
    public bool IsOpenGroupTimerRunning => _openGroupTimer.IsEnabled;

    public void TriggerOpenGroupTimer()
    {
        // The handler below runs after 0.67 seconds unless CancelOpenGroupTimer is called first.
        _openGroupTimer.StartTimer();
    }

    public void CancelOpenGroupTimer()
    {
        _openGroupTimer.StopTimer();
    }

    /// <summary>
    /// A hover that lasts the timer's length opens the collapsed group and closes its drop zone.
    /// </summary>
    private void OpenGroupTimerTick(object sender, EventArgs e)
    {
        // Stopped first, so each trigger produces at most one tick.
        _openGroupTimer.StopTimer();
        IsCollapsedGroupDropZoneOpen = false;
        // A group that is already expanded only has its drop zone closed and is not collapsed
        // again.
        if (!IsGroupExpanded)
        {
            ToggleGroupExpanded();
        }
    }
}
