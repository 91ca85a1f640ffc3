using System;
using System.Collections.Generic;

namespace Fenrevel.Core.App
{
    /// <summary>
    /// Hands out one shared instance of each event type.
    /// </summary>
    public interface IEventAggregator
    {
        TEvent GetEvent<TEvent>() where TEvent : new();
    }

    public sealed class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, object> _events = new Dictionary<Type, object>();

        public TEvent GetEvent<TEvent>() where TEvent : new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEvent), out var existing))
                {
                    existing = new TEvent();
                    _events.Add(typeof(TEvent), existing);
                }

                return (TEvent)existing;
            }
        }
    }

    /// <summary>
    /// An event without a payload. Subscribing returns a handle that unsubscribes when disposed.
    /// </summary>
    public class PubSubEvent
    {
        private readonly Subscribers<Action> _subscribers = new Subscribers<Action>();

        public void Publish() => _subscribers.Snapshot().ForEach(action => action());

        public IDisposable Subscribe(Action action) => _subscribers.Add(action);
    }

    /// <summary>
    /// An event with a payload. Subscribing returns a handle that unsubscribes when disposed.
    /// </summary>
    public class PubSubEvent<TPayload>
    {
        private readonly Subscribers<Action<TPayload>> _subscribers = new Subscribers<Action<TPayload>>();

        public void Publish(TPayload payload) => _subscribers.Snapshot().ForEach(action => action(payload));

        public IDisposable Subscribe(Action<TPayload> action) => _subscribers.Add(action);
    }

    /// <summary>
    /// The subscribers of an event. Publishing works on a copy, so a subscriber may unsubscribe
    /// while the event is raised; disposing a subscription twice is harmless.
    /// </summary>
    internal sealed class Subscribers<TAction>
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public IDisposable Add(TAction action)
        {
            var subscription = new Subscription(this, action);
            lock (_subscriptions)
            {
                _subscriptions.Add(subscription);
            }
            return subscription;
        }

        public List<TAction> Snapshot()
        {
            lock (_subscriptions)
            {
                return _subscriptions.ConvertAll(s => s.Action);
            }
        }

        private void Remove(Subscription subscription)
        {
            lock (_subscriptions)
            {
                _subscriptions.Remove(subscription);
            }
        }

        private sealed class Subscription : IDisposable
        {
            private readonly Subscribers<TAction> _owner;

            public Subscription(Subscribers<TAction> owner, TAction action)
            {
                _owner = owner;
                Action = action;
            }

            public TAction Action { get; }

            public void Dispose() => _owner.Remove(this);
        }
    }
}
