using InteropDependencies;
namespace WPFCommonFiles
{
    /// <summary>
    /// Whether the media named by the base args is now selected.
    /// </summary>
    public class MediaSelectionChangedEventArgs : TimelineMediaEventArgs
    {
        public bool IsSelected { get; set; }
    }
}
