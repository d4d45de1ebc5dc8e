using System;

namespace Sollavo.Core
{
    /// <summary>
    /// Runs actions one at a time: an action handed in while another runs waits for it.
    /// </summary>
    public class SynchronizedActionExecutor
    {
        private readonly object _lock = new object();

        public void ExecuteSynchronizedAction(Action action)
        {
            lock (_lock)
            {
                action();
            }
        }
    }
}
