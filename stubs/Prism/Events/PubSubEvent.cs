// Stand-in for the Prism library, which no registry here serves: only what this project calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Events
{
    public class PubSubEvent<T> : EventBase
    {
        private readonly Dictionary<SubscriptionToken, Action<T>> _subscriptions = new Dictionary<SubscriptionToken, Action<T>>();

        /// <summary>
        /// Ignores threadOption and holds actions strongly, unlike Prism, which dispatches by the
        /// option and references them weakly.
        /// </summary>
        public SubscriptionToken Subscribe(Action<T> action, ThreadOption threadOption)
        {
            var token = new SubscriptionToken();
            _subscriptions.Add(token, action);
            return token;
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            if (token != null)
            {
                _subscriptions.Remove(token);
            }
        }

        public void Publish(T payload)
        {
            foreach (var action in _subscriptions.Values.ToList())
            {
                if (SynchronizationContext == null)
                {
                    action(payload);
                }
                else
                {
                    SynchronizationContext.Post(state => action(payload), null);
                }
            }
        }
    }
}
