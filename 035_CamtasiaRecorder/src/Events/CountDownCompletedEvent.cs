/*
 * Declares a payload-free Prism pub/sub event, published and subscribed through an event
 * aggregator.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class CountDownCompletedEvent : PubSubEvent
    {

    }

}
