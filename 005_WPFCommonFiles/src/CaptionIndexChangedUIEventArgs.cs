/*
 * Adds a caption keyframe's new index to the base caption event data.
 */
namespace WPFCommonFiles
{
    public class CaptionIndexChangedUIEventArgs : CaptionUIEventArgs
    {
        public int Index { get; set; }
    }
}
