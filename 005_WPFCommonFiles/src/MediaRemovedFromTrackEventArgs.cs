/*
 * Adds the ids of the media to the left and right of the removed media.
 */
using InteropDependencies;
namespace WPFCommonFiles
{
    public class MediaRemovedFromTrackEventArgs : TimelineMediaEventArgs
    {
        public ObjectId LeftMediaId { get; set; }
        public ObjectId RightMediaId { get; set; }
    }
}
