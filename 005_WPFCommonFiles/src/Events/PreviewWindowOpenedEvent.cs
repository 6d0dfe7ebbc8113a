using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when the preview window is opened for the first time.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PreviewWindowOpenedEvent : PubSubEvent { }
}
