using System.Collections.Generic;

namespace Sollavo.Runtime.Presentation.Records
{
    /// <summary>
    /// A keyed set of items built from an array of records, as ArrayItemProvider exposes it.
    /// </summary>
    public interface IArrayItemAdaptor<TKey, TValue>
    {
        int Count { get; }

        IEnumerable<TValue> Items { get; }

        TValue GetItem(TKey key);
    }
}
