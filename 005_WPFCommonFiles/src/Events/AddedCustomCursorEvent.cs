using System.Diagnostics.CodeAnalysis;
using Prism.Events;
using WPFCommonFiles.EventArguments;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when a custom cursor is added.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class AddedCustomCursorEvent : PubSubEvent<CustomCursorAddedEventArgs>
    {
    }
}
