using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Storage
{
    /// <summary>
    /// A read-only repository: subclasses give the keys and items; adding and deleting are not
    /// supported.
    /// </summary>
    public abstract class ItemRepositoryBase<TKey, TItem> : IItemRepository<TKey, TItem>
    {
        public abstract IEnumerable<TKey> Keys { get; }

        public abstract TItem GetItem(TKey key);

        public int Count { get { return Keys.Count(); } }

        public IEnumerable<TItem> Items { get { return Keys.Select(GetItem); } }

        public virtual void Add(TKey key, TItem item)
        {
            throw new NotSupportedException();
        }

        public virtual bool Delete(TKey key)
        {
            throw new NotSupportedException();
        }

        public virtual void Clear()
        {
        }
    }

    /// <summary>
    /// Items held in memory by key; an unknown key gives the default (null).
    /// </summary>
    public class DictionaryItemRepository<TKey, TItem> : IItemRepository<TKey, TItem>
    {
        private readonly IDictionary<TKey, TItem> _items = new Dictionary<TKey, TItem>();

        public int Count { get { return _items.Count; } }

        public IEnumerable<TKey> Keys { get { return _items.Keys; } }

        public IEnumerable<TItem> Items { get { return _items.Values; } }

        /// <summary>
        /// A second item under the same key replaces the first.
        /// </summary>
        public void Add(TKey key, TItem item)
        {
            _items[key] = item;
        }

        public TItem GetItem(TKey key)
        {
            TItem item;
            return _items.TryGetValue(key, out item) ? item : default(TItem);
        }

        public bool Delete(TKey key)
        {
            return _items.Remove(key);
        }

        public void Clear()
        {
            _items.Clear();
        }
    }
}
