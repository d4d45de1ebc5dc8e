/*
 * Wraps another item provider in an ItemProviderObservable and keeps a dictionary of items already
 * fetched, keyed the same way. Reads of single items try the dictionary first and fall back to the
 * wrapped provider, storing what it returns. Count and the enumerations pass straight through. Key
 * changes and deletions are forwarded to the observable, and its notifications then move or drop
 * the matching cached entry. Only changes made through this instance reach the cache.
 */
using System;
using System.Collections.Generic;
using Sollavo.Core;
using Sollavo.Core.Collections;

namespace Sollavo.Core.Collections
{
    public class CachingItemProvider<TKey, TItem> : IItemProvider<TKey, TItem>
        where TKey : IComparable<TKey>, IEquatable<TKey>
    {
        private readonly IDictionary<TKey, TItem> _cache = new Dictionary<TKey, TItem>();
        private readonly ItemProviderObservable<TKey, TItem> _innerProvider;

        public CachingItemProvider(IItemProvider<TKey, TItem> innerProvider)
        {
            _innerProvider = new ItemProviderObservable<TKey, TItem>(innerProvider);
            // The handlers are attached here, so ChangeKey and Delete below need no cache code of
            // their own; the cache is updated by the notifications that the observable raises
            // after each successful change.
            _innerProvider.KeyChanges.Subscribe(OnKeyChange);
            _innerProvider.ItemsDeleted.Subscribe(OnItemDeleted);
        }

        /// <summary>
        /// Item1 is the old key and Item2 the new one, as the observable emits them. If the old key
        /// was cached, its item moves to the new key. If not, any entry already under the new key
        /// is dropped so that the next lookup refetches it.
        /// </summary>
        private void OnKeyChange(Tuple<TKey, TKey> changedKey)
        {
            var cacheSearch = _cache.TryFind(changedKey.Item1);
            if (!cacheSearch.IsSuccess) { _cache.Remove(changedKey.Item2); return; }

            _cache.Remove(changedKey.Item1);
            _cache[changedKey.Item2] = cacheSearch.Value;
        }

        private void OnItemDeleted(TKey key)
        {
            var cacheSearch = _cache.TryFind(key);
            if (!cacheSearch.IsSuccess) { return; }

            _cache.Remove(key);
        }


        public int Count
        {
            get { return _innerProvider.Count; }
        }

        public IEnumerable<TItem> Items
        {
            get { return _innerProvider.Items; }
        }

        public IEnumerable<TItem> SortedItems
        {
            get { return _innerProvider.SortedItems; }
        }

        public IEnumerable<KeyValuePair<TKey, TItem>> SortedItemsWithKey
        {
            get { return _innerProvider.SortedItemsWithKey; }
        }

        public void Clear()
        {
            _cache.Clear();
            _innerProvider.Clear();
        }

        public TItem GetItem(TKey key)
        {
            var cacheSearch = _cache.TryFind(key);
            if (cacheSearch.IsSuccess)
            {
                return cacheSearch.Value;
            }
            else
            {
                // A miss is stored even when the wrapped provider returns default. A later GetItem
                // for that key then returns the cached default without asking again.
                var res = _innerProvider.GetItem(key);
                _cache[key] = res;
                return res;
            }
        }

        public TItem GetOrCreateItem(TKey key, out bool created)
        {
            created = false;
            var cacheSearch = _cache.TryFind(key);
            // A cached default value is not reused here. For example, if GetItem("a") cached null,
            // GetOrCreateItem("a") still goes to the wrapped provider, which may create the item,
            // and the result replaces the cached null.
            if (cacheSearch.IsSuccess && !EqualityComparer<TItem>.Default.Equals(cacheSearch.Value, default(TItem))) { return cacheSearch.Value; }

            // created stays false when the cache answers. Otherwise the wrapped observable sets
            // it, and publishes the item to ItemsAdded when it is true.
            var res = _innerProvider.GetOrCreateItem(key, out created);
            _cache[key] = res;
            return res;
        }

        public bool ChangeKey(TKey oldKey, TKey newKey)
        {
            return _innerProvider.ChangeKey(oldKey, newKey);
        }

        public bool Delete(TKey key)
        {
            return _innerProvider.Delete(key);
        }
    }
}
