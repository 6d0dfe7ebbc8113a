/*
 * Represents a timeline media item that tracks stitch positions in frames, keeps its segment list
 * in step with the engine, and fades its thumbnail. Stitch positions arrive as time units and are
 * converted to frames. Existing stitch view models are updated in place, added or trimmed as
 * needed, and rescaled when the frame rate changes. A fade controller is driven by playhead moves,
 * play-state changes and the mouse-over flag, and its change event is re-raised as a
 * ShouldFadeOutThumbnail property change. Dispose removes the playhead subscriptions made in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies;
using InteropDependencies.AssetLibrary;
using InteropDependencies.AudiateIntegration;
using InteropDependencies.DynamicCaption;
using InteropDependencies.Effects;
using InteropDependencies.PathEdit;
using InteropDependencies.Proxy;
using InteropDependencies.Timeline;
using Prism.Events;
using SharedManagedTypes;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Audiate;
using WPFCommonFiles.AudioSynchronizer;
using WPFCommonFiles.CursorPath;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Effects;
using WPFCommonFiles.EditAllAnimations;
using WPFCommonFiles.EditingState;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonFiles.Transitions;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.MediaPath;
using WPFCommonFiles.Mediators;
using WPFSharedFiles.DeploymentTool;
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
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.ViewModel.TrackViewModel;
using WPFTimeline.Waveform;
using IAssetLibraryGate = InteropDependencies.AssetLibrary.IAssetLibraryGate;
using TimelinePlayStateEventArgs = InteropDependencies.Timeline.TimelinePlayStateEventArgs;
using IDragState = WPFCommonFiles.Drags.IDragState;
using IEditingStateSignaller = WPFCommonFiles.EditingState.IEditingStateSignaller;
using IViewportInfoProvider = WPFCommonFiles.Interfaces.IViewportInfoProvider;

namespace WPFTimeline.ViewModel
{
    public class StitchedMediaViewModel : MediaViewModelBase, IMediaItemFadeResponder 
    {
        /// <summary>
        /// Owns the thumbnail-fade state. It is created with this item as responder and with the
        /// shared playhead view model, and it is consulted by ShouldFadeOutThumbnail and
        /// IsMouseOver.
        /// </summary>
        private readonly MediaItemFadeController _mediaItemFadeController;

        /// <summary>
        /// Stored locally because IsOnline is overridden here; the constructor's isOnline value is
        /// the only argument not forwarded to the base.
        /// </summary>
        private bool _isOnline;

        public StitchedMediaViewModel(IPixelsPerFrameProvider pixelsPerFrameProvider,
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
                             bool isOnline,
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
            : base(pixelsPerFrameProvider, projectPropertiesProvider, viewportInfoProvider, thumbnailProvider,
                editingStateSignaller, dragState, timelineCommandProvider, playheadViewModel, keyframeModifier, mediaDragger, mediaProvider,
                mediaTimeCalculationService, trackProvider, markerManager, snaplineManager, quizManager, projectRatesProvider, ghostTransitionManager, mediaReplacer, waveformProvider, captionProvider, captionManager, waveformManager, placeholderMediaPropertiesViewModel, editingAnalyticsEventTrackerTracker, editAllAnimationsViewModel, propertiesPanelVisualState, effectManager, libraryAssetsMediator, assetLibraryGate, lastUsedTransitionProvider, timelineMediaBoundaryModificationState, dragExtender, mediaMoverTargetCalculator, mediaManager, mediaId, proxySourceGate, audiateIntegration, audiateIntegrationGate, audioSynchronizerViewModel, mediaHost, ghostMarker, ghostMarkerLogic, ghostQuizLogic, ghostQuiz, ghostWordLogic, ghostWord, markerService, quizService, virtualizedViewportEvaluator, eventAggregator, pathEditGate, dynamicCaptionGate, cursorPathEditCoordinator, cursorPathSegmentCoordinator, mediaPathEditCoordinator, mediaPathSegmentCoordinator, cursorImageRetriever, transcriptService, deploymentSwitchProvider)
        {
            // Created before any update call, so UpdateStitchTimes and StitchNearFrame can rely on
            // a non-null collection.
            StitchFrames = new ObservableCollection<StitchViewModel>();

            _isOnline = isOnline;
            // Built after _isOnline is set and before the playhead subscriptions, so the handlers
            // below always find a controller to call.
            _mediaItemFadeController = new MediaItemFadeController(this, PlayheadViewModel);
            _mediaItemFadeController.ShouldFadeThumbnailChanged += MediaItemFadeControllerShouldFadeThumbnailChanged;

            // Both playhead events lead to the same re-check of whether the playhead is over this
            // media. These two subscriptions are the ones Dispose removes.
            PlayheadViewModel.PlayHeadChanged += PlayheadViewModelPlayHeadChanged;
            PlayheadViewModel.PlayStateChanged += PlayheadViewModelPlayStateChanged;
        }

        /// <summary>
        /// The playhead handlers are detached only on an explicit dispose, and always before the
        /// base class disposes its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                PlayheadViewModel.PlayHeadChanged -= PlayheadViewModelPlayHeadChanged;
                PlayheadViewModel.PlayStateChanged -= PlayheadViewModelPlayStateChanged;
            }

            base.Dispose(disposing);
        }

        public ObservableCollection<StitchViewModel> StitchFrames { get; }

        /// <summary>
        /// Keeps the collection in step with the engine's list by index, reusing existing
        /// StitchViewModel instances so bound views update rather than rebuild. Null leaves the
        /// stitches unchanged, and an empty list removes them all. Example: with 3 stitches and 5
        /// new times, indexes 0 to 2 are updated and 3 and 4 are appended; with 5 stitches and 2
        /// new times, 0 and 1 are updated and 4, 3 and 2 are removed.
        /// </summary>
        public void UpdateStitchTimes(List<long> newStitchTimes)
        {
            if (newStitchTimes is null)
            {
                return;
            }

            var newStiches = newStitchTimes.Count;

            for (var i = 0; i < newStiches; i++)
            {
                // Incoming values are time units, and dividing by the project's duration per frame
                // gives the frame that the stitch views and StitchNearFrame compare against.
                var newTime = TimeHelper.TimeUnitsToFrame(newStitchTimes[i], ProjectRatesProvider.DurationPerFrame);

                // At this point the collection is never shorter than i, since each earlier pass
                // either updated or appended one entry, so an append always lands at index i.
                if (StitchFrames.Count <= i)
                {
                    StitchFrames.Add(new StitchViewModel(newTime));
                }
                else
                {
                    StitchFrames[i].StitchFrame = newTime;
                }
            }

            if (StitchFrames.Count > newStiches)
            {
                // Removal runs from the end backward, so each RemoveAt hits the current last item
                // and the remaining indexes never shift.
                for (int i = StitchFrames.Count - 1; i >= newStiches; i--)
                {
                    StitchFrames.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Replaces the segments with those the engine reports. Null input leaves them unchanged.
        /// </summary>
        public void UpdateMediaSegments(List<MediaSegment> newMediaSegments)
        {
            if (newMediaSegments is null)
            {
                return;
            }

            // Clearing before adding means the list afterward holds only the reported segments, in
            // the order given.
            MediaSegments.Clear();
            MediaSegments.AddRange(newMediaSegments);
        }

        public override bool IsOnline
        {
            get => _isOnline;
            set
            {
                // SetProperty returns true only when the value changes, so the thumbnail is
                // refreshed just on an offline-to-online transition. Setting true again, or going
                // offline, does not request it.
                if (SetProperty(ref _isOnline, value) && _isOnline)
                {
                    ThumbnailProvider.UpdateThumbnail(this);
                }
            }
        }

        /// <summary>
        /// Returns the stitch nearest to frame, within frameBuffer frames, or null. Stitches at
        /// frame 0 or at or beyond the media's duration are ignored. The default buffer of 0 needs
        /// an exact match. Example: stitches at 0, 40 and 90 with a duration of 100, frame 45 and
        /// buffer 10 give the stitch at 40 (distance 5). Because OrderBy is stable, ties keep
        /// collection order.
        /// </summary>
        public StitchViewModel StitchNearFrame(long frame, long frameBuffer = 0)
        {
            return StitchFrames
                .Where(stitch => stitch.StitchFrame > 0
                    && stitch.StitchFrame < MediaTimeDetails.DurationInFrames
                    && Math.Abs(stitch.StitchFrame - frame) <= frameBuffer)
                .OrderBy(stitch => Math.Abs(stitch.StitchFrame - frame))
                .FirstOrDefault();
        }

        /// <summary>
        /// Any playhead move may put the playhead over or off this media, so the fade state is
        /// re-evaluated.
        /// </summary>
        private void PlayheadViewModelPlayHeadChanged(object sender, PlayHeadEventArgs e)
        {
            _mediaItemFadeController.VerifyPlayheadOverMedia();
        }

        /// <summary>
        /// Starting or stopping playback can change whether the thumbnail should fade, even when
        /// the playhead position stays the same.
        /// </summary>
        private void PlayheadViewModelPlayStateChanged(object sender, TimelinePlayStateEventArgs e)
        {
            _mediaItemFadeController.VerifyPlayheadOverMedia();
        }

        public bool ShouldFadeOutThumbnail => _mediaItemFadeController.ShouldFadeOutThumbnail;

        /// <summary>
        /// Turns the controller's event into a property change, so bindings to
        /// ShouldFadeOutThumbnail re-read the controller's current value.
        /// </summary>
        private void MediaItemFadeControllerShouldFadeThumbnailChanged(object sender, ShouldFadeMediaThumbnailEventArgs e)
        {
            OnPropertyChanged(nameof(ShouldFadeOutThumbnail));
        }

        /// <summary>
        /// The mouse-over state lives in the fade controller rather than a local field, so hovering
        /// feeds straight into the fade decision.
        /// </summary>
        public override bool IsMouseOver
        {
            get => _mediaItemFadeController.IsMouseOverDisplayNameThumbnailArea;
            set
            {
                // Skipping equal values avoids writing to the controller and raising a change
                // notification when nothing changed.
                if (_mediaItemFadeController.IsMouseOverDisplayNameThumbnailArea == value) return;
                _mediaItemFadeController.IsMouseOverDisplayNameThumbnailArea = value;
                OnPropertyChanged(nameof(IsMouseOver));
            }
        }

        /// <summary>
        /// Each stitch is rescaled with the event's old-to-new frame conversion, and each
        /// StitchFrame assignment raises its own change notification.
        /// </summary>
        protected override void OnFrameRateChanged(object sender, FrameRateChangedEventArgs e)
        {
            foreach (var stitch in StitchFrames)
            {
                stitch.StitchFrame = e.ConvertOldFrameToNewFrame(stitch.StitchFrame);
            }
        }
    }
}
