/*
 * Adds a value, a parameter time and a forward link to the base keyframe. Value drags and segment
 * range drags are forwarded to the keyframe modifier with the parent media id and the animation
 * type. HasNextKeyframe follows the link and is raised whenever the link changes.
 */
using InteropDependencies;
using InteropDependencies.Animations;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Interfaces;

namespace WPFTimeline.ViewModel.KeyframeViewModel
{
    /// <summary>
    /// Keyframe holding a value (such as an audio level) at a point of the clip; the clip links
    /// each to the next so a segment between two can be dragged as a range.
    /// </summary>
    public class DoubleKeyframeViewModel : KeyframeViewModel
    {
        private double _keyframeValue;
        private long _parameterTime;
        /// <summary>
        /// Null for the last keyframe of the chain; nothing in this class sets it.
        /// </summary>
        private DoubleKeyframeViewModel _nextKeyframe;

        public DoubleKeyframeViewModel(AnimationType animationType, IKeyframeModifier keyframeModifier, IKeyframeHost keyframeHost,
            IPixelsPerFrameProvider pixelsPerFrameProvider, ITimelineCommandProvider timelineCommandProvider,
            IPropertiesPanelVisualState propertiesPanelVisualState, IProjectRatesProvider projectRatesProvider)
            : base(animationType, keyframeModifier, keyframeHost, pixelsPerFrameProvider, timelineCommandProvider, propertiesPanelVisualState, projectRatesProvider)
        {
        }

        public double KeyframeValue
        {
            get => _keyframeValue;
            set => SetProperty(ref _keyframeValue, value);
        }

        public long ParameterTime
        {
            get => _parameterTime;
            set => SetProperty(ref _parameterTime, value);
        }

        public DoubleKeyframeViewModel NextKeyframe
        {
            get => _nextKeyframe;
            set
            {
                if (SetProperty(ref _nextKeyframe, value))
                {
                    // HasNextKeyframe is derived from the link, so it is raised only when
                    // SetProperty reports a new reference.
                    RaisePropertyChanged(nameof(HasNextKeyframe));
                }
            }
        }

        public bool HasNextKeyframe => NextKeyframe != null;

        public void DoubleKeyframeDrag(double newTime, double newValue, bool draggingSelectionLine)
        {
            // Unlike the base Drag, the time arrives as a double and comes with a value, so one
            // call moves the keyframe in time and value together.
            KeyframeModifier.DoubleKeyframeDrag(ParentMediaId, Id, AnimationType, newTime, newValue, draggingSelectionLine);
        }

        public void StartDoubleKeyframeRangeDrag(bool draggingAudioSelectionLine)
        {
            // A range drag is Start, then any number of DoubleKeyframeRangeDrag calls, then End.
            // The start names no keyframe, only the media and animation type.
            KeyframeModifier.StartDoubleKeyframeRangeDrag(ParentMediaId, AnimationType, draggingAudioSelectionLine);
        }

        public void DoubleKeyframeRangeDrag(ObjectId leftId, ObjectId rightId, double delta, bool draggingAudioSelectionLine)
        {
            // leftId and rightId name the two keyframes bounding the dragged segment. delta is
            // passed through unchanged.
            KeyframeModifier.DoubleKeyframeRangeDrag(ParentMediaId, AnimationType, leftId, rightId, delta, draggingAudioSelectionLine);
        }

        public void EndDoubleKeyframeRangeDrag(bool continueDrag)
        {
            // Passes only continueDrag, with no media, keyframe or animation type.
            KeyframeModifier.EndDoubleKeyframeRangeDrag(continueDrag);
        }
    }
}
