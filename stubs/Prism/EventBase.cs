// Stand-in for Prism.Events.EventBase and SubscriptionToken (Prism library): keeps the subscriptions of one event.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Events
{
    /// <summary>
    /// Keeps strong references to every subscriber, whereas Prism's Subscribe holds them weakly by
    /// default and drops collected ones on publish.
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<KeyValuePair<SubscriptionToken, Delegate>> _subscriptions = new List<KeyValuePair<SubscriptionToken, Delegate>>();

        protected SubscriptionToken InternalSubscribe(Delegate action)
        {
            var token = new SubscriptionToken();
            lock (_subscriptions)
                _subscriptions.Add(new KeyValuePair<SubscriptionToken, Delegate>(token, action));
            return token;
        }

        protected void InternalUnsubscribe(Delegate action)
        {
            lock (_subscriptions)
            {
                int i = _subscriptions.FindIndex(s => Equals(s.Value, action));
                if (i >= 0)
                    _subscriptions.RemoveAt(i);
            }
        }

        protected void InternalPublish(params object[] arguments)
        {
            Delegate[] actions;
            lock (_subscriptions)
                actions = _subscriptions.Select(s => s.Value).ToArray();
            foreach (Delegate action in actions)
                action.DynamicInvoke(arguments);
        }
    }
}
