using System;
using System.Collections.Generic;
using Sollavo.Core.UniformId;

namespace Sollavo.Core.Collections
{
    /// <summary>
    /// An item that can take a new key when its provider re-keys it.
    /// </summary>
    public interface ISupportsKeyChange<in TKey>
    {
        void ChangeKey(TKey newKey);
    }

    /// <summary>
    /// The changes recorded against an item provider: one delta for each key that changes.
    /// </summary>
    public interface IItemProviderDelta<TKey, TDelta> : IItemProvider<TKey, TDelta>
    {
    }

    /// <summary>
    /// Holds the deltas by key, sorted; a delta is created on first use of its key.
    /// </summary>
    public class ItemProviderDelta<TKey, TDelta> : DictionaryItemProvider<TKey, TDelta>, IItemProviderDelta<TKey, TDelta>
        where TKey : IComparable<TKey>, IEquatable<TKey>
        where TDelta : IIdentifiable<TKey>
    {
        public ItemProviderDelta(Func<TKey, TDelta> createDelta, Action<TDelta, TKey> changeDeltaKey)
            : base(createDelta, changeDeltaKey)
        {
        }
    }

    /// <summary>
    /// Shows the deltas of an item provider delta as items, each delta adapted once on first use.
    /// </summary>
    public class ItemProviderDeltaAdapter<TKey, TItem, TDelta> : IItemProvider<TKey, TItem>
    {
        private readonly IItemProviderDelta<TKey, TDelta> _inner;
        private readonly Func<TDelta, TItem> _adapt;
        private readonly Dictionary<TKey, TItem> _adapted = new Dictionary<TKey, TItem>();

        public ItemProviderDeltaAdapter(IItemProviderDelta<TKey, TDelta> inner, Func<TDelta, TItem> adapt)
        {
            _inner = inner;
            _adapt = adapt;
        }

        private TItem Adapt(TKey key, TDelta delta)
        {
            TItem item;
            if (!_adapted.TryGetValue(key, out item))
            {
                item = _adapt(delta);
                _adapted.Add(key, item);
            }
            return item;
        }

        public int Count { get { return _inner.Count; } }

        public IEnumerable<TItem> Items
        {
            get { foreach (var pair in _inner.SortedItemsWithKey) yield return Adapt(pair.Key, pair.Value); }
        }

        public IEnumerable<TItem> SortedItems { get { return Items; } }

        public IEnumerable<KeyValuePair<TKey, TItem>> SortedItemsWithKey
        {
            get { foreach (var pair in _inner.SortedItemsWithKey) yield return new KeyValuePair<TKey, TItem>(pair.Key, Adapt(pair.Key, pair.Value)); }
        }

        public void Clear()
        {
            _inner.Clear();
            _adapted.Clear();
        }

        public TItem GetItem(TKey key)
        {
            var delta = _inner.GetItem(key);
            return delta == null ? default(TItem) : Adapt(key, delta);
        }

        public TItem GetOrCreateItem(TKey key, out bool created)
        {
            return Adapt(key, _inner.GetOrCreateItem(key, out created));
        }

        public bool ChangeKey(TKey oldKey, TKey newKey)
        {
            _adapted.Remove(oldKey);
            return _inner.ChangeKey(oldKey, newKey);
        }

        public bool Delete(TKey key)
        {
            _adapted.Remove(key);
            return _inner.Delete(key);
        }
    }

    /// <summary>
    /// A dictionary item provider over items that know their key (IIdentifiable) and take a new
    /// one (ISupportsKeyChange); sorted by key.
    /// </summary>
    public class DictionaryItemProvider2<TKey, TItem> : DictionaryItemProvider<TKey, TItem>
        where TKey : IComparable<TKey>, IEquatable<TKey>
    {
        public DictionaryItemProvider2(Func<TKey, TItem> createItem)
            : this(Comparer<TKey>.Default, createItem)
        {
        }

        public DictionaryItemProvider2(IComparer<TKey> comparer, Func<TKey, TItem> createItem)
            : base(comparer, createItem, (i, k) => ((ISupportsKeyChange<TKey>)i).ChangeKey(k))
        {
        }
    }

    public static class ItemProviderDeltaExtensions
    {
        /// <summary>
        /// Applies each recorded delta to the item of its key, creating the item if needed.
        /// </summary>
        public static void ApplyDelta<TKey, TItem, TDelta>(this IItemProvider<TKey, TItem> target,
            IItemProviderDelta<TKey, TDelta> delta, Action<TItem, TDelta> apply)
        {
            foreach (var pair in delta.SortedItemsWithKey)
            {
                bool created;
                apply(target.GetOrCreateItem(pair.Key, out created), pair.Value);
            }
        }

        /// <summary>
        /// The child of a navigable collection named by an id segment on the collection's key.
        /// </summary>
        public static IHasUniformId GetChild<TKey, TItem>(this IItemProvider<TKey, TItem> items, IUniformIdSegment segment)
        {
            return (IHasUniformId)items.GetItem(segment.GetValue<TKey>());
        }
    }
}
