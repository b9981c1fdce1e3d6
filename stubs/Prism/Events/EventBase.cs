// Stand-in for the Prism library, which no registry here serves: only what this project calls.
using System.Threading;

namespace Prism.Events
{
    public abstract class EventBase
    {
        public SynchronizationContext SynchronizationContext { get; set; }
    }
}
