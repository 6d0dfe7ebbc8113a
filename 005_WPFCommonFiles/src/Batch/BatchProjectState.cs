using System;

namespace WPFCommonFiles.Batch
{
    /// <summary>
    /// The flags the engine's batch check returns for a source file; none set means it was not checked yet.
    /// </summary>
    [Flags]
    public enum BatchProjectState
    {
        NotChecked = 0,
        InvalidProject = 1,
        InvalidProjectVersion = 2,
        EmptyTimeline = 4,
        HasOfflineMedia = 8,
        HasMarkers = 16,
        HasInteractiveFeatures = 32
    }
}
