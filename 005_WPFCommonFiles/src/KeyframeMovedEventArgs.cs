/*
 * Reports a moved keyframe by its id and animation type, with its new time as a double; the media
 * comes from the base args.
 */
using WPFCommonFiles.DataTypes;
using InteropDependencies;
using AnimationType = InteropDependencies.Animations.AnimationType;

namespace WPFCommonFiles
{
    public class KeyframeMovedEventArgs : TimelineMediaEventArgs
    {
        public ObjectId KeyframeId { get; set; }
        public AnimationType AnimationType { get; set; }
        public double Time { get; set; }
    }
}
