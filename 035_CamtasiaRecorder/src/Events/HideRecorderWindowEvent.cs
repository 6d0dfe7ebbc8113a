using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    /// <summary>
    /// The event triggered when the recorder window should be hidden.
    /// </summary>
    /// <seealso cref="PubSubEvent" />
    [ExcludeFromCodeCoverage]
    public class HideRecorderWindowEvent : PubSubEvent
    {
    }
}
