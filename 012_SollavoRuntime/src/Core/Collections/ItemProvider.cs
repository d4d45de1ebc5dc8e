using System;
using System.Collections.Generic;

namespace Sollavo.Core.Collections
{
    /// <summary>
    /// Makes item providers and adapts them.
    /// </summary>
    public static class ItemProvider
    {
        /// <summary>
        /// A provider of identifiable items, sorted by key, that starts with the given items (if
        /// any) and creates a missing one with createItem.
        /// </summary>
        public static IItemProvider<TKey, TItem> Create<TKey, TItem>(Func<TKey, TItem> createItem,
            Action<TItem, TKey> changeItemKey, Action<TItem> onDeleteItem, IDictionary<TKey, TItem> items)
            where TKey : IComparable<TKey>, IEquatable<TKey>
        {
            var container = items == null ? new SortedDictionary<TKey, TItem>() : new SortedDictionary<TKey, TItem>(items);
            return new DictionaryItemProvider<TKey, TItem>(container, i => ((IIdentifiable<TKey>)i).Id, createItem, changeItemKey, onDeleteItem);
        }

        /// <summary>
        /// The same provider with each item shown through adapt; keys stay.
        /// </summary>
        public static IItemProvider<TKey, TOuter> Adapt<TKey, TInner, TOuter>(this IItemProvider<TKey, TInner> inner, Func<TInner, TOuter> adapt)
        {
            return new TypeAdaptingProvider<TKey, TKey, TOuter, TInner>(inner, k => k, k => k, adapt);
        }
    }
}
