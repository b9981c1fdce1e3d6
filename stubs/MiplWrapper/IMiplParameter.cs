// Stand-in for the editor's native image library (MiplWrapper), which is not rebuilt here:
// only the parameter type that the horizon tool reads.
namespace MiplWrapper
{
    public interface IMiplParameter
    {
        string GetName();

        float GetValue();
    }
}
