/*
 * A keyframe spanning a lead-in that ends on its parametric frame. It stores the lead-in both as a
 * duration and in frames, and derives its start frame from the frames value. It widens the base
 * range test to the whole span and forwards the three steps of an end drag to the keyframe
 * modifier. The media provider and time calculation service are only stored and exposed; nothing
 * here uses them.
 */
using InteropDependencies;
using InteropDependencies.Animations;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.MediaViewModel;

namespace WPFTimeline.ViewModel.KeyframeViewModel
{
    /// <summary>
    /// Keyframe with a lead-in: it starts LeadInDurationInFrames before its parametric frame and
    /// ends on it. Either end can be dragged to change the lead-in.
    /// </summary>
    public class DurationKeyframeViewModel : KeyframeViewModel
    {
        private long _leadInDuration;
        private long _leadInDurationInFrames;

        public DurationKeyframeViewModel(AnimationType animationType, IKeyframeModifier keyframeModifier, IKeyframeHost keyframeHost,
            IMediaProvider mediaProvider, IMediaTimeCalculationService mediaTimeCalculationService,
            IPixelsPerFrameProvider pixelsPerFrameProvider, ITimelineCommandProvider timelineCommandProvider,
            IProjectRatesProvider projectRatesProvider, IPropertiesPanelVisualState propertiesPanelVisualState)
            : base(animationType, keyframeModifier, keyframeHost, pixelsPerFrameProvider, timelineCommandProvider, propertiesPanelVisualState, projectRatesProvider)
        {
            MediaProvider = mediaProvider;
            MediaTimeCalculationService = mediaTimeCalculationService;
        }

        public IMediaProvider MediaProvider { get; }
        public IMediaTimeCalculationService MediaTimeCalculationService { get; }

        /// <summary>
        /// Setting LeadInDuration alone does not move KeyframeStartFrame; only
        /// LeadInDurationInFrames feeds it and raises it.
        /// </summary>
        public long LeadInDuration
        {
            get => _leadInDuration;
            set => SetProperty(ref _leadInDuration, value);
        }

        public long LeadInDurationInFrames
        {
            get => _leadInDurationInFrames;
            set
            {
                if (SetProperty(ref _leadInDurationInFrames, value))
                {
                    RaisePropertyChanged(nameof(KeyframeStartFrame));
                }
            }
        }

        /// <summary>
        /// A keyframe at frame 120 with a 30-frame lead-in starts at frame 90.
        /// </summary>
        public long KeyframeStartFrame => KeyframeParametricFrame - LeadInDurationInFrames;

        /// <summary>
        /// A duration keyframe counts as in range when any part of its lead-in overlaps the range.
        /// </summary>
        public override bool IsInRange(long startTime, long endTime)
        {
            // For the range 100 to 200, a span from 90 to 120 counts, since 120 ≥ 100 and 90 ≤
            // 200. A span from 50 to 95 does not, since it ends before the range starts.
            return KeyframeParametricFrame >= startTime && KeyframeStartFrame <= endTime;
        }

        public void StartDurationDrag(bool isRightKeyframe)
        {
            // isRightKeyframe tells which end is grabbed, and the same flag goes to each
            // DurationDrag of that drag. EndDurationDrag closes the drag with the keyframe and
            // animation type only.
            KeyframeModifier.StartDurationDrag(ParentMediaId, Id, AnimationType, isRightKeyframe);
        }

        public void DurationDrag(double newTime, bool isRightKeyframe)
        {
            KeyframeModifier.DurationDrag(ParentMediaId, Id, AnimationType, newTime, isRightKeyframe);
        }

        public void EndDurationDrag()
        {
            KeyframeModifier.EndDurationDrag(ParentMediaId, Id, AnimationType);
        }
    }
}
