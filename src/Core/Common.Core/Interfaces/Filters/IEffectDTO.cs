/*
 * Read-only view of one filter effect: its parameter name and current value.
 */
namespace Common.Core.Interfaces.Filters
{
    public interface IEffectDTO
    {
        string ParamName { get; }

        double Value { get; }
    }
}
