/*
 * Process-wide singleton holding the one event aggregator that publishers and subscribers must
 * share.
 */
using Prism.Events;

namespace Common.Infrastructure.Control
{
    public class EventContainer
    {
        public static EventContainer EventInstance { get; } = new EventContainer();

        public IEventAggregator EventAggregator { get; } = new EventAggregator();
    }
}
