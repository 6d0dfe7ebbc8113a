/*
 * Reports a changed double keyframe on a media: its id, its animation type, its new value, and
 * both a parameter time and a parametric time. It derives from the timeline media args rather than
 * the keyframe-added args, so it declares its own KeyframeId, and IsTrimming carries a separate
 * trimming flag.
 */
using WPFCommonFiles.DataTypes;
using InteropDependencies;
using AnimationType = InteropDependencies.Animations.AnimationType;
namespace WPFCommonFiles
{
    public class DoubleKeyframeChangedEventArgs : TimelineMediaEventArgs
    {
        public ObjectId KeyframeId { get; set; }
        public AnimationType AnimationType { get; set; }
        public double Value { get; set; }
        public double ParameterTime { get; set; }
        public double ParametricTime { get; set; } // [0..1] used for Animations and Effects
        public bool IsTrimming { get; set; }
    }
}
