using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    /// <summary>
    /// The event triggered when region selector should be hidden.
    /// </summary>
    /// <seealso cref="PubSubEvent" />
    [ExcludeFromCodeCoverage]
    public class HideRegionSelectorEvent : PubSubEvent
    {
    }
}
