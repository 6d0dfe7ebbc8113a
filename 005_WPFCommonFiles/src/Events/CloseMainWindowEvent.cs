using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when it is time to close the main window.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CloseMainWindowEvent : PubSubEvent { }
}
