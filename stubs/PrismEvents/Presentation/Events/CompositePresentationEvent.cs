// Stand-in for Prism v2's CompositePresentationEvent<TPayload> (Microsoft.Practices.Composite.Presentation.Events),
// which is not served: Publish and Subscribe only, as 012's JumpToEvent and JumpToCommand use them.
using System;
using System.Collections.Generic;
using Microsoft.Practices.Composite.Events;

namespace Microsoft.Practices.Composite.Presentation.Events
{
    /// <summary>
    /// An event carrying a TPayload: Publish calls every subscriber's action with the payload, in
    /// the order they subscribed, on the publishing thread. Subscribers are held strongly.
    /// </summary>
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<Action<TPayload>> _subscriptions = new List<Action<TPayload>>();

        public virtual SubscriptionToken Subscribe(Action<TPayload> action)
        {
            lock (_subscriptions)
                _subscriptions.Add(action);
            return new SubscriptionToken();
        }

        public virtual void Publish(TPayload payload)
        {
            Action<TPayload>[] subscriptions;
            lock (_subscriptions)
                subscriptions = _subscriptions.ToArray();

            foreach (var subscription in subscriptions)
                subscription(payload);
        }
    }
}
