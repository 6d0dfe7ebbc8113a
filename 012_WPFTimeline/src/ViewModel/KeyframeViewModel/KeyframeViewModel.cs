/*
 * Common state and behaviour of a keyframe on a clip, built on Prism's BindableBase so every
 * setter notifies only on a real change. Selection and drags are not decided here: SetIsSelected
 * and the drag methods pass the parent media id, the keyframe id and the animation type to the
 * keyframe modifier. Only IsDragging is kept locally around a drag. When the frame changes, the
 * host is told, and derived classes may widen IsInRange.
 */
using InteropDependencies;
using InteropDependencies.Animations;
using Prism.Mvvm;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Interfaces;

namespace WPFTimeline.ViewModel.KeyframeViewModel
{
    /// <summary>
    /// Base of the keyframe items on a clip: where the keyframe sits in the clip (time and frame),
    /// its selection, and its drag, which is handed to the keyframe modifier with the parent
    /// media's id, the keyframe's id and its animation type.
    /// </summary>
    public abstract class KeyframeViewModel : BindableBase, IKeyFrameViewModel
    {
        /// <summary>
        /// Starts true, so a new keyframe counts as visible until it is set otherwise.
        /// </summary>
        private bool _isInVisibleRange = true;
        private bool _isSelected;
        private bool _isDragging;
        private long _keyframeParametricFrame;
        private long _keyframeParametricTime;

        protected KeyframeViewModel(AnimationType animationType, IKeyframeModifier keyframeModifier, IKeyframeHost keyframeHost,
            IPixelsPerFrameProvider pixelsPerFrameProvider, ITimelineCommandProvider timelineCommandProvider,
            IPropertiesPanelVisualState propertiesPanelVisualState, IProjectRatesProvider projectRatesProvider)
        {
            AnimationType = animationType;
            KeyframeModifier = keyframeModifier;
            KeyframeHost = keyframeHost;
            PixelsPerFrameProvider = pixelsPerFrameProvider;
            TimelineCommandProvider = timelineCommandProvider;
            PropertiesPanelVisualState = propertiesPanelVisualState;
            ProjectRatesProvider = projectRatesProvider;
        }

        public IKeyframeModifier KeyframeModifier { get; }
        public IKeyframeHost KeyframeHost { get; }
        public IPixelsPerFrameProvider PixelsPerFrameProvider { get; }
        public ITimelineCommandProvider TimelineCommandProvider { get; }
        public IPropertiesPanelVisualState PropertiesPanelVisualState { get; }
        public IProjectRatesProvider ProjectRatesProvider { get; }

        public AnimationType AnimationType { get; }
        public ObjectId ParentMediaId { get; set; }
        public ObjectId Id { get; set; }

        public bool IsInVisibleRange
        {
            get => _isInVisibleRange;
            set => SetProperty(ref _isInVisibleRange, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public bool IsDragging
        {
            get => _isDragging;
            // The setter is private, so only SetIsDragging, StartDrag and EndDrag change this
            // flag.
            private set => SetProperty(ref _isDragging, value);
        }

        /// <summary>
        /// Setting it tells the host, so the clip can re-sort or re-link its keyframes.
        /// </summary>
        public long KeyframeParametricFrame
        {
            get => _keyframeParametricFrame;
            set
            {
                if (SetProperty(ref _keyframeParametricFrame, value))
                {
                    // KeyframeFrameNoAdjust is virtual and derived from the frame, so it is raised
                    // here. The host is told only on a real change, and the call is skipped when
                    // no host was given.
                    RaisePropertyChanged(nameof(KeyframeFrameNoAdjust));
                    KeyframeHost?.OnChildKeyframeTimeChanged(Id, AnimationType);
                }
            }
        }

        public long KeyframeParametricTime
        {
            get => _keyframeParametricTime;
            set => SetProperty(ref _keyframeParametricTime, value);
        }

        public virtual long KeyframeFrameNoAdjust => KeyframeParametricFrame;

        /// <summary>
        /// True when the keyframe's frame lies within [startTime, endTime], both in frames.
        /// </summary>
        public virtual bool IsInRange(long startTime, long endTime)
        {
            // Both ends are inclusive. With the range 100 to 200, frames 100 and 200 are in and
            // 201 is out.
            return KeyframeParametricFrame >= startTime && KeyframeParametricFrame <= endTime;
        }

        public void SetIsSelected(bool selected, bool multiple)
        {
            // IsSelected is left unchanged here; the request goes only to the modifier.
            KeyframeModifier.SetKeyframeIsSelected(ParentMediaId, Id, AnimationType, selected, multiple);
        }

        public void SetIsDragging(bool isDragging)
        {
            IsDragging = isDragging;
        }

        public void TriggerValueChanged()
        {
            // Raises both notifications without changing the values, for when SetProperty would
            // see equal values and stay silent.
            RaisePropertyChanged(nameof(KeyframeParametricFrame));
            RaisePropertyChanged(nameof(KeyframeParametricTime));
        }

        public void StartDrag(bool selectKeyframe = true, bool draggingAudioSelectionLine = false)
        {
            // Asks for selection only when the keyframe is not selected yet, and passes multiple
            // as false. Grabbing a keyframe that is already selected leaves the selection
            // untouched.
            if (selectKeyframe && !IsSelected)
            {
                SetIsSelected(true, false);
            }
            // IsDragging becomes true before the modifier starts the drag, and it stays true until
            // EndDrag.
            IsDragging = true;
            KeyframeModifier.StartKeyframeDrag(ParentMediaId, Id, AnimationType, draggingAudioSelectionLine);
        }

        public void Drag(long newTime)
        {
            KeyframeModifier.KeyframeDrag(ParentMediaId, Id, AnimationType, newTime);
        }

        public void EndDrag()
        {
            // Only the animation type is passed. IsDragging is cleared after the modifier has
            // ended the drag.
            KeyframeModifier.EndKeyframeDrag(AnimationType);
            IsDragging = false;
        }
    }
}
