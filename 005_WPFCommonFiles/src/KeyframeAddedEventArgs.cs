/*
 * Base args for an added keyframe: its id, plus its time and parameter time as doubles.
 */
using InteropDependencies;
namespace WPFCommonFiles
{
    public class KeyframeAddedEventArgs : TimelineMediaEventArgs
    {
        public ObjectId KeyframeId { get; set; }
        public double Time { get; set; }
        public double ParameterTime { get; set; }
    }
}
