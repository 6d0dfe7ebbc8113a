using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when we are wanting to show the editor, such as when a recording transfer has finished.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ShowEditorEvent : PubSubEvent<bool> { }
}
