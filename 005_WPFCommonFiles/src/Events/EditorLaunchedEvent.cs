using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when the editor is finally launched.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EditorLaunchedEvent : PubSubEvent { }
}
