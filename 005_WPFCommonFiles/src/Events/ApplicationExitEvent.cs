using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when it is time to exit the application.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ApplicationExitEvent : PubSubEvent { }
}
