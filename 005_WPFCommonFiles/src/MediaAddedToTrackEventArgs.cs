/*
 * Describes media added to a track in one object: display and file names, the inner mixer id, long
 * start, duration and audio start times, media and stream kind, stretch, and online and cursor
 * effect flags. Transition fields, namely the left and right media ids, the type, the style and a
 * reversal flag, sit beside the media fields, and Note carries free text.
 */
using System.Collections.Generic;
using WPFCommonFiles.DataTypes;
using InteropDependencies;
using MediaTypes = InteropDependencies.Media.MediaTypes;
using TransitionType = InteropDependencies.Transitions.TransitionType;

namespace WPFCommonFiles
{
    public class MediaAddedToTrackEventArgs : TimelineMediaEventArgs
    {
        public string DisplayName { get; set; }
        public string FileName { get; set; }
        public ObjectId InnerMixerId { get; set; }
        public long Duration { get; set; }
        public long StartTime { get; set; }
        public long AudioMediaStartTime { get; set; }
        public MediaTypes MediaType { get; set; }
        public StreamTag StreamTag { get; set; }
        public double Stretch { get; set; }
        /// <summary>
        /// StitchTimes is get-only and starts empty, so a sender adds times to this list instead of
        /// assigning a new one.
        /// </summary>
        public List<double> StitchTimes { get;  } = new List<double>();
        public ObjectId LeftMediaId { get; set; }
        public ObjectId RightMediaId { get; set; }
        public TransitionType TransitionType { get; set; }
        public TransitionStyle TransitionStyleType { get; set; }
        public bool IsTransitionReversed { get; set; }
        public bool IsOnline { get; set; }
        public bool CanHaveCursorFX { get; set; }
        public string Note { get; set; }

    }
}
