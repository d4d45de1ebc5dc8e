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
        private readonly List<KeyValuePair<SubscriptionToken, Action<TPayload>>> _subscriptions =
            new List<KeyValuePair<SubscriptionToken, Action<TPayload>>>();

        public virtual SubscriptionToken Subscribe(Action<TPayload> action)
        {
            var token = new SubscriptionToken();
            lock (_subscriptions)
                _subscriptions.Add(new KeyValuePair<SubscriptionToken, Action<TPayload>>(token, action));
            return token;
        }

        public virtual void Publish(TPayload payload)
        {
            KeyValuePair<SubscriptionToken, Action<TPayload>>[] subscriptions;
            lock (_subscriptions)
                subscriptions = _subscriptions.ToArray();

            foreach (var subscription in subscriptions)
                subscription.Value(payload);
        }
    }
}
