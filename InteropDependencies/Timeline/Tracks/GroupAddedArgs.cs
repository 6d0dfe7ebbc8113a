using System;

namespace InteropDependencies.Timeline.Tracks
{
    /// <summary>
    /// Raised when a group was added to a track, with how far the group's content is trimmed at its
    /// start (timeline units).
    /// </summary>
    public class GroupAddedArgs : EventArgs
    {
        public GroupAddedArgs(ObjectId mediaId, long trimOffset)
        {
            MediaId = mediaId;
            TrimOffset = trimOffset;
        }

        public ObjectId MediaId { get; }

        public long TrimOffset { get; }
    }
}
