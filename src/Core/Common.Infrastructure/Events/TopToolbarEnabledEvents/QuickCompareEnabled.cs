/*
 * Event carrying whether the Quick compare toolbar action is enabled.
 */
using Prism.Events;

namespace Common.Infrastructure.Events.TopToolbarEnabledEvents
{
    public class QuickCompareEnabled : PubSubEvent<bool>
    {
    }
}
