using InteropDependencies;
using InteropDependencies.Animations;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.ViewModel.EffectViewModel;

namespace WPFTimeline.ViewModel.KeyframeViewModel
{
    /// <summary>
    /// Contract for one animation keyframe on a media.
    /// </summary>
    public interface IKeyFrameViewModel
    {
        /// <summary>
        /// Supplies the project rates used to convert between the keyframe's time values and frame
        /// values.
        /// </summary>
        IProjectRatesProvider ProjectRatesProvider { get; }
        /// <summary>
        /// True if the keyframe is in the current visible space of the timeline.
        /// </summary>
        bool IsInVisibleRange { get; set; }
        /// <summary>
        /// Determines if a given start and end time covers this keyframe's frame.
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        bool IsInRange(long startTime, long endTime);
        /// <summary>
        /// The frame the keyframe lives on.
        /// </summary>
        long KeyframeFrameNoAdjust { get; }

        /// <summary>
        /// If the keyframe is selected.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Sets IsSelected on the keyframe.
        /// </summary>
        /// <param name="selected"></param>
        /// <param name="multiple"></param>
        void SetIsSelected(bool selected, bool multiple);

        /// <summary>
        /// Keyframe frame in parameterized (offset) space.
        /// </summary>
        long KeyframeParametricFrame { get; set; }

        /// <summary>
        /// Keyframe time in parameterized (offset) space.
        /// </summary>
        long KeyframeParametricTime { get; set; }

        /// <summary>
        /// Keyframe's parent media.
        /// </summary>
        ObjectId ParentMediaId { get; set; }

        /// <summary>
        /// Keyframe's id.
        /// </summary>
        ObjectId Id { get; set; }

        /// <summary>
        /// Which animation type.
        /// </summary>
        AnimationType AnimationType { get; }

        /// <summary>
        /// Fire to call onto the server to change a value for the keyframe.
        /// </summary>
        void TriggerValueChanged();

        /// <param name="selectKeyframe">Indicates whether to select the keyframe or not when dragging.</param>
        /// <param name="draggingAudioSelectionLine">Indicates whether we are dragging the audio selection line</param>
        void StartDrag(bool selectKeyframe = true, bool draggingAudioSelectionLine = false);
        /// <summary>
        /// Moves the keyframe to the given time; valid only between StartDrag and EndDrag.
        /// </summary>
        void Drag(long newTime);
        /// <summary>
        /// Ends the drag opened by StartDrag.
        /// </summary>
        void EndDrag();
    }
}
