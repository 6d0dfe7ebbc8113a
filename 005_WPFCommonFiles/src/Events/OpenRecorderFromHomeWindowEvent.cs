using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when we are wanting to launch the recorder from the quick start screens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class OpenRecorderFromHomeWindowEvent : PubSubEvent { }
}
