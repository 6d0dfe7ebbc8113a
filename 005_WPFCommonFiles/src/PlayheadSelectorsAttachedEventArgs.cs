using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    /// <summary>
    /// Holds Information about the Playhead and Selectors being attached Event.
    /// </summary>
    public class PlayheadSelectorsAttachedEventArgs : EventArgs
    {
        /// <summary>
        /// Whether the start and end selectors follow the playhead.
        /// </summary>
        public bool StartAttached { get; set; }
        public bool EndAttached { get; set; }
    }
}
