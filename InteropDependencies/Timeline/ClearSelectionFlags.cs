using System;

namespace InteropDependencies.Timeline
{
    /// <summary>
    /// Options for clearing the timeline selection.
    /// </summary>
    [Flags]
    public enum ClearSelectionFlags
    {
        None = 0,
        SkipTextClips = 1 << 0
    }
}
