// Stands in for Prism.Events.EventBase of the Prism.Core package.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    /// <summary>
    /// Keeps the subscribers of one event. Subscribers are held weakly, so a subscription ends
    /// when its target is collected; each publish drops the dead ones.
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<WeakDelegateReference> _subscriptions = new List<WeakDelegateReference>();

        protected void InternalSubscribe(Delegate action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            lock (_subscriptions)
            {
                _subscriptions.Add(new WeakDelegateReference(action));
            }
        }

        protected void InternalUnsubscribe(Delegate action)
        {
            lock (_subscriptions)
            {
                var index = _subscriptions.FindIndex(s => s.Matches(action));
                if (index >= 0)
                {
                    _subscriptions.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Calls every live subscriber on the publisher's thread, in subscription order.
        /// </summary>
        protected void InternalPublish(Action<Delegate> invoke)
        {
            var live = new List<Delegate>();
            lock (_subscriptions)
            {
                for (var i = _subscriptions.Count - 1; i >= 0; i--)
                {
                    var action = _subscriptions[i].GetDelegate();
                    if (action == null)
                    {
                        _subscriptions.RemoveAt(i);
                    }
                    else
                    {
                        live.Insert(0, action);
                    }
                }
            }

            foreach (var action in live)
            {
                invoke(action);
            }
        }
    }
}
