// Stands in for Prism.Events.PubSubEvent of the Prism.Core package.
using System;

namespace Prism.Events
{
    /// <summary>
    /// An event without payload.
    /// </summary>
    public class PubSubEvent : EventBase
    {
        public void Subscribe(Action action)
        {
            InternalSubscribe(action);
        }

        public void Unsubscribe(Action subscriber)
        {
            InternalUnsubscribe(subscriber);
        }

        public void Publish()
        {
            InternalPublish(action => ((Action)action)());
        }
    }
}
