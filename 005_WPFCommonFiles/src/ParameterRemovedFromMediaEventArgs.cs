/*
 * Adds a media id to the parameter-removed args for a parameter on media.
 */
using InteropDependencies;
namespace WPFCommonFiles
{
    public class ParameterRemovedFromMediaEventArgs : ParameterRemovedFromTimelineEventArgs
    {
        public ObjectId MediaId { get; set; }
    }
}
