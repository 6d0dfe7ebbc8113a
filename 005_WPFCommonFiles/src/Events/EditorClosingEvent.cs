using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when the editor is closing outside of the user pressing the close button on the titlebar.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EditorClosingEvent : PubSubEvent { }
}
