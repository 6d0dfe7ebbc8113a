using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when we want to open a project bundle template from the home window, such as a double click on a thumbnail.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class OpenTemplateFromHomeWindowEvent : PubSubEvent<string> { }
}
