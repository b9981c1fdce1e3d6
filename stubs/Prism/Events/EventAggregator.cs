// Stand-in for the Prism library, which no registry here serves: only what this project calls.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Prism.Events
{
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

        public TEvent GetEvent<TEvent>() where TEvent : EventBase, new()
        {
            // Prism locks its event table here; this stub takes no lock.
            if (!_events.TryGetValue(typeof(TEvent), out var existing))
            {
                existing = new TEvent { SynchronizationContext = _synchronizationContext };
                _events.Add(typeof(TEvent), existing);
            }

            return (TEvent)existing;
        }
    }
}
