using System.Collections.Generic;

namespace Sollavo.Etl.Storage
{
    /// <summary>
    /// Keeps each item of an inner repository after it is first read, so the inner one loads it
    /// once.
    /// </summary>
    public class CachingItemRepository<TKey, TItem> : IItemRepository<TKey, TItem>
    {
        private readonly IItemRepository<TKey, TItem> _inner;
        private readonly bool _cacheMisses;
        private readonly IDictionary<TKey, TItem> _cache = new Dictionary<TKey, TItem>();

        /// <param name="cacheMisses">Whether a key the inner repository has no item for (null) is
        /// remembered as such instead of asked again.</param>
        public CachingItemRepository(IItemRepository<TKey, TItem> inner, bool cacheMisses)
        {
            _inner = inner;
            _cacheMisses = cacheMisses;
        }

        public int Count => _inner.Count;

        public IEnumerable<TKey> Keys => _inner.Keys;

        public IEnumerable<TItem> Items => _inner.Items;

        public void Add(TKey key, TItem item)
        {
            _inner.Add(key, item);
            _cache[key] = item;
        }

        public TItem GetItem(TKey key)
        {
            TItem item;
            if (_cache.TryGetValue(key, out item)) return item;
            item = _inner.GetItem(key);
            if (item != null || _cacheMisses) _cache[key] = item;
            return item;
        }

        public bool Delete(TKey key)
        {
            _cache.Remove(key);
            return _inner.Delete(key);
        }

        public void Clear()
        {
            _cache.Clear();
            _inner.Clear();
        }
    }

    public static class CachingItemRepository
    {
        public static IItemRepository<TKey, TItem> Create<TKey, TItem>(IItemRepository<TKey, TItem> inner, bool cacheMisses)
        {
            return new CachingItemRepository<TKey, TItem>(inner, cacheMisses);
        }
    }
}
