/*
 * Prism event type with no payload; subscribers receive a bare notification.
 */
using Prism.Events;
using System.Diagnostics.CodeAnalysis;

namespace CamtasiaRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class ShowRecorderWindowEvent : PubSubEvent
    {
    }
}
