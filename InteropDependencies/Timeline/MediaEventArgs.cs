using System;

namespace InteropDependencies.Timeline
{
    /// <summary>
    /// Raised when a media is added to or removed from the timeline.
    /// </summary>
    public class MediaEventArgs : EventArgs
    {
    }
}
