// Stands in for Prism.Events.PubSubEvent<TPayload> of the Prism.Core package.
using System;

namespace Prism.Events
{
    /// <summary>
    /// An event that hands one payload to each subscriber.
    /// </summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        public void Subscribe(Action<TPayload> action)
        {
            InternalSubscribe(action);
        }

        public void Unsubscribe(Action<TPayload> subscriber)
        {
            InternalUnsubscribe(subscriber);
        }

        public void Publish(TPayload payload)
        {
            InternalPublish(action => ((Action<TPayload>)action)(payload));
        }
    }
}
