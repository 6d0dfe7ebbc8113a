/*
 * Describes a transition being dragged onto the timeline: its id, the media on its left and right,
 * its long start and duration, and flags for whether it replaces another transition and whether it
 * is legal.
 */
using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    public class DraggingToTimelineTransitionChangedEventArgs : EventArgs
    {
        public ObjectId TransitionId { get; set; }
        public ObjectId LeftMediaId { get; set; }
        public ObjectId RightMediaId { get; set; }
        public long StartTime { get; set; }
        public long Duration { get; set; }
        public bool IsReplacingAnotherTransition { get; set; }
        public bool IsLegal { get;  set; }
    }
}
