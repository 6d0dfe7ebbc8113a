namespace InteropDependencies.CursorClick
{
    /// <summary>
    /// The engine's operations on the left or right click keyframes of the selected cursor media.
    /// </summary>
    public interface ICursorClickGate
    {
        /// <summary>
        /// What can be done with the clicks of the given button at the playhead.
        /// </summary>
        CursorClickEditInfo GetCursorClickEditInfo(bool isLeftClick);

        /// <summary>
        /// Moves the playhead to the next click of the given button, or to the previous one when
        /// <paramref name="reverse"/> is true.
        /// </summary>
        void MovePlayheadToNextClick(bool reverse, bool isLeftClick);

        void AddKeyframe(bool isLeftClick);

        /// <summary>
        /// Removes the click keyframe at the playhead.
        /// </summary>
        void RemoveKeyframe();
    }
}
