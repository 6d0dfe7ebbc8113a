/*
 * Adds a group's trim offset and its expanded state to the timeline media args.
 */
using InteropDependencies;
namespace WPFCommonFiles
{
    public class GroupChangedArgs : TimelineMediaEventArgs
    {
        public long TrimOffset { get; set; }
        public bool IsExpanded { get; set; }
    }
}
