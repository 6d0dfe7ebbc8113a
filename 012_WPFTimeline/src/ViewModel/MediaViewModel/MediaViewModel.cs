/*
 * Timeline item for a single clip that adds to MediaViewModelBase only the online flag, the
 * callout kind and the callout number. Everything else, such as time details, selection, drags and
 * track placement, comes from the base, which receives all the services. For callout media,
 * TimelineViewModel passes CreateMediaViewModel a fresh number from its counter, and 0 for other
 * media. When a MediaViewModel flagged as a callout is removed, it frees the number read back from
 * CalloutNumber. CalloutNumber must therefore keep the value it was given for as long as the clip
 * lives.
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

using CalloutType = InteropDependencies.Annotations.CalloutType;

namespace WPFTimeline.ViewModel.MediaViewModel
{
    /// <summary>
    /// Timeline item for one clip (video, audio, image, callout, caption ...).
    /// </summary>
    public class MediaViewModel : MediaViewModelBase
    {
        /// <summary>
        /// Until it is first set, this holds the default value of CalloutType.
        /// </summary>
        private CalloutType _calloutType;

        /// <summary>
        /// Every parameter except isOnline is forwarded to MediaViewModelBase. The base call lists
        /// them in an order that differs from this signature; waveformProvider, for one, comes
        /// after mediaReplacer there. A new dependency must therefore be placed by the base
        /// constructor's order. cursorPathSegmentCoordinator and mediaPathSegmentCoordinator share
        /// the type IPathEditSegmentCoordinator, so swapping them would still compile. The same
        /// holds for any two arguments of one type.
        /// </summary>
        public MediaViewModel(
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
            IWaveformProvider waveformProvider,
            ICaptionProvider captionProvider,
            ICaptionManager captionManager,
            IWaveformManager waveformManager,
            bool isOnline,
            IProjectRatesProvider projectRatesProvider,
            IGhostTransitionManager ghostTransitionManager,
            IMediaReplacer mediaReplacer,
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
            : base(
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
                deploymentSwitchProvider)
        {
            // Set only after the base constructor has run, so code in the base constructor sees
            // IsOnline at its prior value, not at isOnline.
            IsOnline = isOnline;
        }

        /// <summary>
        /// The kind of callout this clip is, set when the engine reports a callout change.
        /// </summary>
        public CalloutType CalloutType
        {
            get => _calloutType;
            // SetProperty raises a change only when the kind differs, so reporting the same kind
            // twice notifies once.
            set => SetProperty(ref _calloutType, value);
        }

        /// <summary>
        /// The number the factory gives a callout when it is added to the timeline.
        /// </summary>
        public long CalloutNumber { get; set; }
    }
}
