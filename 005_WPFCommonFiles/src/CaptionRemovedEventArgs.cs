/*
 * Adds the id of the removed caption keyframe to the timeline media args.
 */
using InteropDependencies;
namespace WPFCommonFiles
{
    public class CaptionRemovedEventArgs : TimelineMediaEventArgs
    {
        public ObjectId KeyframeId { get; set; }
    }
}
