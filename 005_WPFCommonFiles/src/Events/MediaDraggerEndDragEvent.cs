using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when we end a drag operation on the MediaDragger control.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class MediaDraggerEndDragEvent : PubSubEvent { }
}
