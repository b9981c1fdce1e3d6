/*
 * Transfer object listing a filter's effects.
 */
using System.Collections.Generic;
using Common.Core.Interfaces.Filters;

namespace Common.Filters.Models
{
    public class FilterDTO
    {
        public List<IEffectDTO> Effects { get; set; }
    }
}
