/*
 * Names a removed keyframe by its id and animation type; the media it belonged to comes from the
 * base args.
 */
using WPFCommonFiles.DataTypes;
using InteropDependencies;
using AnimationType = InteropDependencies.Animations.AnimationType;

namespace WPFCommonFiles
{
    public class KeyframeRemovedEventArgs : TimelineMediaEventArgs
    {
        public ObjectId KeyframeId { get; set; }
        public AnimationType AnimationType { get; set; }
    }
}
