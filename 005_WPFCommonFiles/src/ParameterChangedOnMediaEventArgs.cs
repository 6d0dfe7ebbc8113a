/*
 * Adds a media id to the parameter-changed args for a parameter on media.
 */
using InteropDependencies;
namespace WPFCommonFiles
{
    public class ParameterChangedOnMediaEventArgs : ParameterChangedOnTimelineEventArgs
    {
        public ObjectId MediaId { get; set; }
    }
}
