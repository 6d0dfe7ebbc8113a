/*
 * Extends the keyframe-added args, which already give the keyframe id, time and parameter time,
 * with a double value, its animation type and a parametric time.
 */
using WPFCommonFiles.DataTypes;
using InteropDependencies;
using AnimationType = InteropDependencies.Animations.AnimationType;
namespace WPFCommonFiles
{
    public class DoubleKeyframeAddedEventArgs : KeyframeAddedEventArgs
    {
        public double Value { get; set; }
        public AnimationType AnimationType { get; set; }
        public double ParametricTime { get; set; }
    }
}
