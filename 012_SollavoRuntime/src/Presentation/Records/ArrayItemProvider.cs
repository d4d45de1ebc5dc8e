/*
 * Adapts an IArrayItemAdaptor to the IItemProvider contract. The adaptor is its only state, so
 * counts, items and lookups reflect whatever the adaptor returns at call time. Sorting is
 * recomputed on each enumeration rather than stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Collections;

namespace Sollavo.Runtime.Presentation.Records
{
    /// <summary>
    /// Read-only item provider that forwards counts, items and lookups to an array adaptor. Key
    /// changes, deletes and clearing are rejected.
    /// </summary>
    public class ArrayItemProvider<TKey, TValue> : IItemProvider<TKey, TValue>
        where TKey : IComparable<TKey>, IEquatable<TKey>
        where TValue : IIdentifiable<TKey>
    {
        /// <summary>
        /// All reads go through this adaptor. Nothing is copied or cached here.
        /// </summary>
        private readonly IArrayItemAdaptor<TKey, TValue> _adaptor;

        public ArrayItemProvider(IArrayItemAdaptor<TKey, TValue> adaptor)
        {
            _adaptor = adaptor;
        }

        public int Count
        {
            get { return _adaptor.Count; }
        }

        public IEnumerable<TValue> Items
        {
            get { return _adaptor.Items; }
        }

        public IEnumerable<TValue> SortedItems
        {
            // Orders by each item's Id using its IComparable implementation. OrderBy is deferred,
            // so the sort runs again every time the sequence is enumerated.
            get { return Items.OrderBy(i => i.Id); }
        }

        public IEnumerable<KeyValuePair<TKey, TValue>> SortedItemsWithKey
        {
            get { return SortedItems.Select(i => new KeyValuePair<TKey, TValue>(i.Id, i)); }
        }

        public TValue GetItem(TKey key)
        {
            return _adaptor.GetItem(key);
        }

        public TValue GetOrCreateItem(TKey key, out bool created)
        {
            // Nothing is ever created, so created is always false and the call reduces to GetItem.
            // A missing key yields whatever the adaptor returns for it.
            created = false;
            return GetItem(key);
        }

        public bool ChangeKey(TKey oldKey, TKey newKey)
        {
            throw new InvalidOperationException();
        }

        public bool Delete(TKey key)
        {
            throw new InvalidOperationException();
        }

        public void Clear()
        {
            throw new InvalidOperationException();
        }
    }
}
