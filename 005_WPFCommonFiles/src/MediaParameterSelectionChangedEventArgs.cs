/*
 * Adds a media id to the parameter selection args for a parameter on media.
 */
using InteropDependencies;

namespace WPFCommonFiles
{
    public class MediaParameterSelectionChangedEventArgs : ParameterSelectionChangedEventArgs
    {
        public ObjectId MediaId { get; set; }
    }
}
