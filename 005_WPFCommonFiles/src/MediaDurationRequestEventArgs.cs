using System;
using System.Collections.Generic;
using InteropDependencies;

namespace WPFCommonFiles
{
    /// <summary>
    ///     Arguments for the event that is fired when the Properties pane needs to get the
    ///     durations for all of the objects in the current Media Bin.
    /// </summary>
    public class MediaDurationRequestEventArgs : EventArgs
    {
        /// <summary>
        ///     IDs of the Media Bin items to retrieve duration for.
        /// </summary>
        public List<ObjectId> MediaIds { get; } = new List<ObjectId>();

        /// <summary>
        ///     Each clip whose duration is to be changed, with its new parametric range.
        /// </summary>
        public List<(ObjectId, Range<long>)> DurationChangeInfos { get; } = new List<(ObjectId, Range<long>)>();
    }
}
