using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when we want to focus on the marker name textbox, for convenience to the user.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class FocusOnMarkerNameEvent : PubSubEvent { }
}
