/*
 * A Prism pub/sub event with no payload; subscribers receive only the notification.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class CloseRecorderEvent : PubSubEvent
    {
    }
}
