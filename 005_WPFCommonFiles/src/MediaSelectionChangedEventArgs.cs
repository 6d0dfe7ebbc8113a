using System;
using System.Collections.Generic;
using InteropDependencies;
namespace WPFCommonFiles
{
    /// <summary>
    /// Whether the media named by the base args is now selected, and every media selected after the change.
    /// </summary>
    public class MediaSelectionChangedEventArgs : TimelineMediaEventArgs
    {
        public bool IsSelected { get; set; }
        public IEnumerable<ObjectId> SelectedMediaIds { get; set; } = Array.Empty<ObjectId>();
    }
}
