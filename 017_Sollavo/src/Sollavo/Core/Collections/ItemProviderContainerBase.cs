/*
 * Implements the item provider contract over any IDictionary, using callbacks passed in by the
 * derived class. The callbacks create an item for a key, write a new key into an item, react to a
 * deletion, and extract a key for sorting. Lookups only read the dictionary, while GetOrCreateItem
 * and ChangeKey call the create callback and add its result. Which paths work depends on the
 * callbacks given: ChangeKey requires ChangeItemKey, and Delete behaves differently once
 * OnDeleteItem is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Collections
{
    public abstract class ItemProviderContainerBase<TKey, TItem, TContainer> : IItemProvider<TKey, TItem>
        where TKey : IComparable<TKey>, IEquatable<TKey>
        where TContainer : IDictionary<TKey, TItem>
    {
        protected readonly Func<TKey, TItem> CreateItem;
        protected readonly Action<TItem> OnDeleteItem;
        protected readonly Action<TItem, TKey> ChangeItemKey;
        protected readonly TContainer Container;
        /// <summary>
        /// Used only by SortedItems.
        /// </summary>
        private readonly Func<TItem, TKey> _keyExtractor;


        protected ItemProviderContainerBase(TContainer container, Func<TItem, TKey> keyExtractor, Func<TKey, TItem> createItem, Action<TItem, TKey> changeItemKey = null, Action<TItem> onDeleteItem = null)
        {
            this.Container = container;
            this._keyExtractor = keyExtractor;
            this.CreateItem = createItem;
            this.ChangeItemKey = changeItemKey;
            this.OnDeleteItem = onDeleteItem;
        }

        public int Count
        {
            get { return Container.Count; }
        }

        public virtual void Clear()
        {
            Container.Clear();
        }

        public IEnumerable<TItem> Items
        {
            get { return Container.Values; }
        }

        public virtual TItem GetItem(TKey key)
        {
            TItem item;
            if (!Container.TryGetValue(key, out item))
            {
                // A missing key gives default rather than an exception.
                return default(TItem);
            }

            return item;
        }

        public virtual TItem GetOrCreateItem(TKey key, out bool created)
        {
            TItem item;
            if (Container.TryGetValue(key, out item))
            {
                created = false;
                return item;
            }

            created = true;
            // The new item is stored under the requested key, whatever key the item itself may
            // report.
            item = CreateItem(key);
            Container.Add(key, item);
            return item;
        }

        public virtual bool ChangeKey(TKey oldKey, TKey newKey)
        {
            if (ChangeItemKey == null)
                throw new NotSupportedException("Item keys may not be changed in this collection");

            TItem item;
            if (Container.TryGetValue(oldKey, out item))
            {
                // Removing oldKey before the check lets oldKey == newKey pass: that key is then
                // free, so the item is given the same key and re-added.
                Container.Remove(oldKey);
                // The item goes back under its old key when newKey is taken, so it is not lost.
                if (Container.ContainsKey(newKey))
                {
                    Container.Add(oldKey, item);
                    throw new ArgumentException("An item with the same key has already been added.");
                }
                ChangeItemKey(item, newKey);
                // newKey is known to be free here, so Add does not throw for a duplicate key.
                Container.Add(newKey, item);
                return true;
            }

            // When oldKey is absent, a fresh item is created for oldKey, renamed, and stored under
            // newKey, and the call still returns true. Add throws here if newKey is already taken.
            item = CreateItem(oldKey);
            ChangeItemKey(item, newKey);
            Container.Add(newKey, item);
            return true;
        }

        public virtual bool Delete(TKey key)
        {
            // With OnDeleteItem set, an absent key still gets an item created for it and passed to
            // the callback, and the call returns false. Without OnDeleteItem, the result is simply
            // whether Remove found the key.
            if (OnDeleteItem != null)
            {
                TItem item;
                if (Container.TryGetValue(key, out item))
                {
                    Container.Remove(key);
                    OnDeleteItem(item);
                    return true;
                }

                item = CreateItem(key);
                OnDeleteItem(item);
                return false;
            }

            return Container.Remove(key);
        }

        public virtual IEnumerable<TItem> SortedItems
        {
            // Ordering comes from the extracted key's CompareTo, independent of how the container
            // orders itself.
            get { return Items.OrderBy(i => _keyExtractor(i)); }
        }

        public IEnumerable<KeyValuePair<TKey, TItem>> SortedItemsWithKey
        {
            // Returns the container itself, not a copy. Its order is the dictionary's enumeration
            // order: key order for a SortedDictionary, and no defined order for a plain
            // Dictionary.
            get { return Container; }
        }
    }
}
