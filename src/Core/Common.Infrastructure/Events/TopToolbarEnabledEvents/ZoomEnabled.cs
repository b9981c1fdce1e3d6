/*
 * Event carrying whether the Zoom toolbar action is enabled.
 */
using Prism.Events;

namespace Common.Infrastructure.Events.TopToolbarEnabledEvents
{
    public class ZoomEnabled : PubSubEvent<bool>
    {
    }
}
