// Stand-in for the Prism library, which no registry here serves: only what this project calls.
namespace Prism.Events
{
    public enum ThreadOption
    {
        UIThread
    }
}
