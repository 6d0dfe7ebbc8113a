/*
 * A Prism pub/sub event type, published and subscribed through the event aggregator.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
	[ExcludeFromCodeCoverage]
	public class CountDownWindowClosedEvent : PubSubEvent // holds no data
	{
    }
}
