namespace WPFTimeline.CursorPath
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Contract for one segment of a cursor path, bounded by its first and last keyframes and
    /// holding the keyframes within it.
    /// </summary>
    public interface ICursorPathSegmentViewModel
    {
        /// <summary>
        /// The first keyframe of the segment.
        /// </summary>
        ICursorPathKeyframeViewModel FirstKeyframe { get; set; }

        /// <summary>
        /// The last keyframe of the segment.
        /// </summary>
        ICursorPathKeyframeViewModel LastKeyframe { get; set; }
        
        /// <summary>
        /// The keyframes for the segment.
        /// </summary>
        ObservableCollection<ICursorPathKeyframeViewModel> CursorPathKeyframes { get; }

        /// <summary>
        /// True, if the segment is selected.
        /// </summary>
        bool IsSelected { get; }

        /// <summary>
        /// Called when a keyframe inside this segment moves.
        /// </summary>
        void KeyframeWithinSegmentMoved();

        /// <summary>
        /// Called when a keyframe inside this segment changes its selection state.
        /// </summary>
        void KeyframeWithinSegmentChangedSelection();
    }
}
