using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when an image is selected to use for the an open custom cursor editing session.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CursorImageReplaceSelectionChangedEvent : PubSubEvent<int>
    {
    }
}
