/*
 * Payload of the EffectUpdated event, carrying the effect whose value changed.
 */
using Common.Core.Interfaces.Filters;

namespace Common.Core.DataModels.Parameters
{
    public class EffectUpdatedParameters
    {
        public IEffectDTO Effect { get; set; }
    }
}
