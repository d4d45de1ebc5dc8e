/*
 * Forwards every call to a wrapped provider and publishes successful changes through Rx subjects.
 * It publishes an item newly created by GetOrCreateItem, the key of a deleted item, and the
 * old/new pair after a key change. Reads and Clear publish nothing. Each notification is raised
 * inside the call after the inner operation, so subscribers already see the inner provider
 * updated.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;

namespace Sollavo.Core.Collections
{
    public class ItemProviderObservable<TKey, TItem> : IItemProvider<TKey, TItem>, IItemProviderChanges<TKey, TItem>
        where TKey : IComparable<TKey>, IEquatable<TKey>
    {
        private readonly IItemProvider<TKey, TItem> _inner;
        /// <summary>
        /// A Subject keeps no history, so subscribers receive only events raised after they
        /// subscribe.
        /// </summary>
        private readonly Subject<TItem> _itemsAddedSubject = new Subject<TItem>();
        private readonly Subject<TKey> _itemsDeletedSubject = new Subject<TKey>();
        private readonly Subject<Tuple<TKey, TKey>> _keyChangeSubject = new Subject<Tuple<TKey, TKey>>();

        public ItemProviderObservable(IItemProvider<TKey, TItem> inner)
        {
            _inner = inner;
        }

        public int Count
        {
            get { return _inner.Count; }
        }

        public IEnumerable<TItem> Items
        {
            get { return _inner.Items; }
        }

        public IEnumerable<TItem> SortedItems
        {
            get { return _inner.SortedItems; }
        }

        public IEnumerable<KeyValuePair<TKey, TItem>> SortedItemsWithKey
        {
            get { return _inner.SortedItemsWithKey; }
        }

        public void Clear()
        {
            // No deletion events are raised for cleared items, so subscribers that mirror the
            // contents must clear themselves, as CachingItemProvider.Clear does.
            _inner.Clear();
        }

        public TItem GetItem(TKey key)
        {
            return _inner.GetItem(key);
        }

        public TItem GetOrCreateItem(TKey key, out bool created)
        {
            var item = _inner.GetOrCreateItem(key, out created);
            // Only newly created items are published; fetching an existing item is silent.
            if (created) { _itemsAddedSubject.OnNext(item); }
            return item;
        }

        public bool ChangeKey(TKey oldKey, TKey newKey)
        {
            // A key change is published only when the inner provider returns true. If it throws,
            // the exception propagates and nothing is published.
            if (_inner.ChangeKey(oldKey, newKey))
            {
                _keyChangeSubject.OnNext(Tuple.Create(oldKey, newKey));
                return true;
            }
            return false;
        }

        public bool Delete(TKey key)
        {
            // A false result, such as a key that was not found, publishes nothing.
            if (_inner.Delete(key))
            {
                _itemsDeletedSubject.OnNext(key);
                return true;
            }
            return false;
        }

        public IObservable<TItem> ItemsAdded
        {
            get { return _itemsAddedSubject; }
        }
        public IObservable<TKey> ItemsDeleted
        {
            get { return _itemsDeletedSubject; }
        }
        public IObservable<Tuple<TKey, TKey>> KeyChanges
        {
            get { return _keyChangeSubject; }
        }
    }
}
