using System;
using System.Collections.Generic;

namespace InteropDependencies.PathEdit
{
    /// <summary>
    /// Raised when path points were added, removed or changed.
    /// </summary>
    public class PathEditKeyframeEventArgs : EventArgs
    {
        public PathEditKeyframeEventArgs(IEnumerable<PathEditKeyframeInfo> keyframes)
        {
            Keyframes = keyframes;
        }

        public IEnumerable<PathEditKeyframeInfo> Keyframes { get; }
    }
}
