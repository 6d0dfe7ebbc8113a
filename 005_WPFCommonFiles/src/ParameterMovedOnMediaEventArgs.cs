/*
 * Adds a media id to the parameter-moved args for a parameter on media.
 */
using InteropDependencies;
namespace WPFCommonFiles
{
    public class ParameterMovedOnMediaEventArgs : ParameterMovedEventArgs
    {
        public ObjectId MediaId { get; set; }
    }
}
