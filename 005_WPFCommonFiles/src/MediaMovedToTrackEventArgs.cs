/*
 * Adds the destination track id to the timeline media args of the moved media.
 */
using InteropDependencies;
namespace WPFCommonFiles
{
    public class MediaMovedToTrackEventArgs : TimelineMediaEventArgs
    {
        public ObjectId ToTrackId { get; set; }
    }
}
