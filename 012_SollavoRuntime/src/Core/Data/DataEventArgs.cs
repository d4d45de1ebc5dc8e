using System;

namespace Sollavo.Core.Data
{
    /// <summary>
    /// Event data of one item: Sollavo.dll's EventArgs&lt;T&gt; under the name the event
    /// arguments derive from.
    /// </summary>
    public class DataEventArgs<T> : EventArgs<T>
    {
        public DataEventArgs(T data)
            : base(data)
        {
        }
    }
}
