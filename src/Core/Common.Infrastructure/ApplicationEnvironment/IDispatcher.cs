/*
 * Queues an action to run later; the example implements it with the WPF dispatcher.
 */
using System;

namespace Common.Infrastructure.ApplicationEnvironment
{
    public interface IDispatcher
    {
        void BeginInvoke(Action action);
    }
}
