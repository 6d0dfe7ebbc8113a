namespace InteropDependencies.CursorPath
{
    /// <summary>
    /// The engine's operations on the cursor path keyframes shown on the timeline.
    /// </summary>
    public interface ICursorPathGate
    {
        void SetKeyframeIsSelected(ObjectId mediaId, ObjectId keyframeId, bool selected, bool multiple);

        void StartSelectedKeyframesDrag();

        /// <summary>
        /// Moves the selected keyframes by <paramref name="timeDelta"/> time units from where the
        /// drag started.
        /// </summary>
        void DragSelectedKeyframes(long timeDelta);

        void EndSelectedKeyframesDrag();

        bool CanAddCursorPathSegment();

        bool IsLastKeyframeInPausePoint(ObjectId keyframeId);
    }
}
