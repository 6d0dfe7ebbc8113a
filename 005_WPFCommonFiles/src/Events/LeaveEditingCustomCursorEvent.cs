using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when we are leaving the open custom cursor editing session.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class LeaveEditingCustomCursorEvent : PubSubEvent { }
}
