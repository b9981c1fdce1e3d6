/*
 * Filter contract: export the effects as a FilterDTO, and set effect values from a map keyed by
 * effect.
 */
using System.Collections.Generic;
using Common.Core.Interfaces.Filters;
using Common.Filters.Models;

namespace Common.Filters.Interfaces
{
    public interface IFilterModel
    {
        FilterDTO GetDTO();

        void SetEffectParameters(Dictionary<IEffectDTO, double> effectParameters, bool needUpdate);
    }
}
