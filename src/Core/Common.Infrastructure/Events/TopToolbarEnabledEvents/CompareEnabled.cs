/*
 * Event carrying whether the Compare toolbar action is enabled.
 */
using Prism.Events;

namespace Common.Infrastructure.Events.TopToolbarEnabledEvents
{
    public class CompareEnabled : PubSubEvent<bool>
    {
    }
}
