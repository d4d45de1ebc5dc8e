/*
 * Presents an item provider with one key and value type as a provider of other types. Keys are
 * converted in both directions, but values only from inner to outer. Outer keys are mapped to
 * inner keys before each forwarded call, and inner values and keys are mapped outward on the way
 * back. The enumerations convert lazily while they are enumerated. No value ever passes into the
 * inner provider, so creating items is left to the inner provider itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Collections
{
    public class TypeAdaptingProvider<TOuterKey, TInnerKey, TOuterValue, TInnerValue> : IItemProvider<TOuterKey, TOuterValue>
    {
        private readonly IItemProvider<TInnerKey, TInnerValue> _inner;
        private readonly Func<TInnerKey, TOuterKey> _innerToOuterKeyAdaptor;
        private readonly Func<TOuterKey, TInnerKey> _outerToInnerKeyAdaptor;
        /// <summary>
        /// There is no outer-to-inner value converter, because the outer side never hands values
        /// in.
        /// </summary>
        private readonly Func<TInnerValue, TOuterValue> _innerToOuterValueAdaptor;

        public TypeAdaptingProvider(
            IItemProvider<TInnerKey, TInnerValue> inner,
            Func<TInnerKey, TOuterKey> innerToOuterKeyAdaptor,
            Func<TOuterKey, TInnerKey> outerToInnerKeyAdaptor, 
            Func<TInnerValue, TOuterValue> innerToOuterValueAdaptor)
        {
            _inner = inner;
            _innerToOuterKeyAdaptor = innerToOuterKeyAdaptor;
            _outerToInnerKeyAdaptor = outerToInnerKeyAdaptor;
            _innerToOuterValueAdaptor = innerToOuterValueAdaptor;
        }

        public int Count
        {
            get { return _inner.Count; }
        }

        public IEnumerable<TOuterValue> Items
        {
            // Select is lazy, so the adaptor runs again on every enumeration and may build new
            // outer objects each time.
            get { return _inner.Items.Select(ii => _innerToOuterValueAdaptor(ii)); }
        }

        public IEnumerable<TOuterValue> SortedItems
        {
            get { return _inner.SortedItems.Select(ii => _innerToOuterValueAdaptor(ii)); }
        }

        public IEnumerable<KeyValuePair<TOuterKey, TOuterValue>> SortedItemsWithKey
        {
            // The order stays the inner provider's. Converted keys are not re-sorted, so the outer
            // keys appear sorted only when the key mapping preserves order.
            get { return _inner.SortedItemsWithKey.Select(kvp => KeyValuePair.Create(_innerToOuterKeyAdaptor(kvp.Key), _innerToOuterValueAdaptor(kvp.Value))); }
        }

        public void Clear()
        {
            _inner.Clear();
        }

        public TOuterValue GetItem(TOuterKey key)
        {
            // The adaptor also receives whatever the inner provider returns for a missing key,
            // such as default, so it has to accept that input.
            return _innerToOuterValueAdaptor(_inner.GetItem(_outerToInnerKeyAdaptor(key)));
        }

        public TOuterValue GetOrCreateItem(TOuterKey key, out bool created)
        {
            return _innerToOuterValueAdaptor(_inner.GetOrCreateItem(_outerToInnerKeyAdaptor(key), out created));
        }

        public bool ChangeKey(TOuterKey oldKey, TOuterKey newKey)
        {
            // Both keys are converted, and the inner result is returned unchanged.
            return _inner.ChangeKey(_outerToInnerKeyAdaptor(oldKey), _outerToInnerKeyAdaptor(newKey));
        }

        public bool Delete(TOuterKey key)
        {
            return _inner.Delete(_outerToInnerKeyAdaptor(key));
        }
    }
}
