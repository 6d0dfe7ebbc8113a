/*
 * Adds a media id to the parameter-added args for a parameter on media.
 */
using InteropDependencies;
namespace WPFCommonFiles
{
    public class ParameterAddedToMediaEventArgs : ParameterAddedToTimelineEventArgs
    {
        public ObjectId MediaId { get; set; }
    }
}
