using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when a custom cursor is deleted.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DeletedCustomCursorEvent : PubSubEvent<(string, string)>
    {
    }
}
