using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Collections
{
    /// <summary>
    /// Shows an inner item provider under other keys and items: a subclass wraps each inner item
    /// and key on the way out and unwraps an outer key on the way in. A missing inner item stays
    /// missing (the default), it is not wrapped.
    /// </summary>
    public abstract class ItemProviderAdapter<TInnerKey, TOuterKey, TInnerItem, TOuterItem> : IItemProvider<TOuterKey, TOuterItem>
    {
        private readonly IItemProvider<TInnerKey, TInnerItem> _inner;

        protected ItemProviderAdapter(IItemProvider<TInnerKey, TInnerItem> inner)
        {
            _inner = inner;
        }

        protected abstract TOuterItem WrapItem(TInnerItem innerItem);

        protected abstract TOuterKey WrapKey(TInnerKey innerKey);

        protected abstract TInnerKey UnWrapKey(TOuterKey outerKey);

        public int Count
        {
            get { return _inner.Count; }
        }

        public IEnumerable<TOuterItem> Items
        {
            get { return _inner.Items.Select(Wrap); }
        }

        public IEnumerable<TOuterItem> SortedItems
        {
            get { return _inner.SortedItems.Select(Wrap); }
        }

        public IEnumerable<KeyValuePair<TOuterKey, TOuterItem>> SortedItemsWithKey
        {
            get { return _inner.SortedItemsWithKey.Select(kv => new KeyValuePair<TOuterKey, TOuterItem>(WrapKey(kv.Key), Wrap(kv.Value))); }
        }

        public void Clear()
        {
            _inner.Clear();
        }

        public TOuterItem GetItem(TOuterKey key)
        {
            return Wrap(_inner.GetItem(UnWrapKey(key)));
        }

        public TOuterItem GetOrCreateItem(TOuterKey key, out bool created)
        {
            return Wrap(_inner.GetOrCreateItem(UnWrapKey(key), out created));
        }

        public bool ChangeKey(TOuterKey oldKey, TOuterKey newKey)
        {
            return _inner.ChangeKey(UnWrapKey(oldKey), UnWrapKey(newKey));
        }

        public bool Delete(TOuterKey key)
        {
            return _inner.Delete(UnWrapKey(key));
        }

        private TOuterItem Wrap(TInnerItem innerItem)
        {
            return innerItem == null ? default(TOuterItem) : WrapItem(innerItem);
        }
    }
}
