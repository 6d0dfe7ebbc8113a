using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when we want to bring the main window to the front.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class BringMainWindowToFrontEvent : PubSubEvent { }
}
