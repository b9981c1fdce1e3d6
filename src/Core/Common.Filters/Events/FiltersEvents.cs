/*
 * Container for filter events; SkyReplacementFilterChanged carries the filter and its suggested
 * parameters.
 */
using Common.Filters.Models;
using Prism.Events;

namespace Common.Filters.Events
{
    public class FiltersEvents
    {
        public class SkyReplacementFilterChanged : PubSubEvent<FilterChangedParameters>
        {
        }
    }
}
