namespace WPFTimeline.Interfaces {
    /// <summary>
    /// Defines an interface for displaying keyframes on a virtualized UI
    /// </summary>
    public interface IVirtualizingKeyframe {
        /// <summary>
        /// A long to describe the keyframe location in parametric frames
        /// </summary>
        long KeyframeParametricFrame { get; }

        /// <summary>
        /// A double to describe the keyframe location in parametric time
        /// </summary>
        double KeyframeParametricTime { get; }
    }
}
