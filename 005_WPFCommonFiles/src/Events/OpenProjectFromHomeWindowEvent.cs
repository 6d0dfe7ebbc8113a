using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when we want to open an existing project from home window, such as a click on a thumbnail.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class OpenProjectFromHomeWindowEvent : PubSubEvent<string> { }
}
