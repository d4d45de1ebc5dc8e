/*
 * Describes a keyed collection of items: it can count, list, sort, clear, look up, create on
 * demand, rename keys and delete items. GetOrCreateItem reports through its out flag whether the
 * returned item was newly created.
 */
using System.Collections.Generic;

namespace Sollavo.Core.Collections
{
    public interface IItemProvider<TKey, TItem>
    {
        int Count { get; }
        IEnumerable<TItem> Items { get; }
        IEnumerable<TItem> SortedItems { get; }
        IEnumerable<KeyValuePair<TKey, TItem>> SortedItemsWithKey { get; }

        void Clear();
        TItem GetItem(TKey key);
        TItem GetOrCreateItem(TKey key, out bool created);
        bool ChangeKey(TKey oldKey, TKey newKey);
        bool Delete(TKey key);
    }
}
