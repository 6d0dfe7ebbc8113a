using System;


namespace WPFTimeline.AttachedBehaviors
{
    /// <summary>
    /// Flags selecting which details to retrieve about the target under the mouse
    /// </summary>
    [Flags]
    public enum TrackInfoRetrievalDetails
    {
        RetrieveCollapsedGroup = 1,
        RetrieveMediaUnderTarget = 2,
        RetrieveTrimEnds = 4,
        /// <summary>
        /// Every bit except the sign bit, so that flags added later are included.
        /// </summary>
        All = 0x7fffffff,
    }
}
