/*
 * Prism event announcing an effect change, with EffectUpdatedParameters as its payload.
 */
using Common.Core.DataModels.Parameters;
using Prism.Events;

namespace Common.Core.Events.DocumentEvents
{
    public class EffectUpdated : PubSubEvent<EffectUpdatedParameters>
    {
    }
}
