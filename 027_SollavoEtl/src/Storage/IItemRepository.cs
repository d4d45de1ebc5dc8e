/*
 * Keyed store with add, lookup and delete that can also be cleared through IClearable.
 */
using Sollavo.Core;
using System.Collections.Generic;

namespace Sollavo.Etl.Storage
{
    public interface IItemRepository<TKey, TItem> : IClearable
    {
        int Count { get; }

        IEnumerable<TKey> Keys { get; }

        IEnumerable<TItem> Items { get; }

        void Add(TKey key, TItem item);

        TItem GetItem(TKey key);

        bool Delete(TKey key);
    }
}
