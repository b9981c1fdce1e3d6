/*
 * Payload published when a filter changes: the filter model plus suggested IMiplParameter
 * name-value pairs.
 */
using System.Collections.Generic;
using Common.Filters.Interfaces;
using MiplWrapper;

namespace Common.Filters.Models
{
    public class FilterChangedParameters
    {
        public IFilterModel Filter { get; set; }

        public List<IMiplParameter> SuggestedParameters { get; set; }
    }
}
