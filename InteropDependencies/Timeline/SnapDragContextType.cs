namespace InteropDependencies.Timeline
{
    /// <summary>
    /// What is being dragged on the timeline when the engine looks for snap points (media, edges, playhead,
    /// selection ends, keyframes, markers, quizzes, transitions).
    /// </summary>
    public enum SnapDragContextType
    {
        Animation,
        AnimationDrag,
        ColorTimelineMarker,
        DraggingAnimations,
        DraggingMarker,
        EndTime,
        Keyframe,
        Media,
        MediaEnd,
        MediaStart,
        MoveRectSelectKeyframeToolEnd,
        MoveRectSelectKeyframeToolPlayhead,
        MoveRectSelectKeyframeToolStart,
        MoveRippleTrackPlayhead,
        Playhead,
        Quiz,
        SelectionEnd,
        SelectionRangeStart,
        SelectionStart,
        StartTime,
        Timeline_Drag,
        TransitionLeft,
        TransitionRight,
        TrimHead,
        TrimMediaLeft,
        TrimMediaRight,
        TrimTail
    }
}
