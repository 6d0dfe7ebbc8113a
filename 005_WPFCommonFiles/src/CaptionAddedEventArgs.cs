/*
 * Describes one added caption keyframe on a media: its id, text, long time and justification code.
 */
using InteropDependencies;
namespace WPFCommonFiles
{
    public class CaptionAddedEventArgs : TimelineMediaEventArgs
    {
        public ObjectId KeyframeId { get; set; }
        public string Text { get; set; }
        public long Time { get;  set; }
        public int Justification { get; set; }
    }
}
