using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when we want to start a new project from home window, such as a click on a new project thumbnail.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class StartNewProjectFromHomeWindowEvent : PubSubEvent { }
}
