/*
 * Wraps an IMetadata so that code written against item providers can use it. Lookups, creation and
 * deletion become HasValue, GetMetadataValue, SetValue and DeleteValue calls on the wrapped
 * metadata, and every enumeration reads it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Collections;
using Sollavo.Core.Values;

namespace Sollavo.Core.Metadata
{
    /// <summary>
    /// Shows a metadata collection as an item provider of its values by key.
    /// </summary>
    public class MetadataItemProviderAdapter : IItemProvider<MetadataKey, IMetadataValue>
    {
        private readonly IMetadata _metadata;

        public MetadataItemProviderAdapter(IMetadata metadata)
        {
            _metadata = metadata;
        }

        /// <summary>
        /// Counts by enumerating the whole metadata on each call.
        /// </summary>
        public int Count { get { return _metadata.Count(); } }

        public IEnumerable<IMetadataValue> Items { get { return _metadata; } }

        public IEnumerable<IMetadataValue> SortedItems { get { return _metadata.OrderBy(v => v.Id); } }

        public IEnumerable<KeyValuePair<MetadataKey, IMetadataValue>> SortedItemsWithKey
        {
            get { return SortedItems.Select(v => new KeyValuePair<MetadataKey, IMetadataValue>(v.Id, v)); }
        }

        public void Clear() { _metadata.Clear(); }

        public IMetadataValue GetItem(MetadataKey key)
        {
            // HasValue is checked first, so a missing key yields null instead of reaching
            // GetMetadataValue.
            return _metadata.HasValue(key) ? _metadata.GetMetadataValue(key) : null;
        }

        public IMetadataValue GetOrCreateItem(MetadataKey key, out bool created)
        {
            created = !_metadata.HasValue(key);
            // A missing key is created by setting it to the empty Variant, and the value that
            // SetValue returns is handed back.
            return created ? _metadata.SetValue(key, Variant.EmptyValue) : _metadata.GetMetadataValue(key);
        }

        public bool ChangeKey(MetadataKey oldKey, MetadataKey newKey)
        {
            // A rename is always refused with an exception, never with false.
            throw new NotSupportedException("Metadata keys may not be changed");
        }

        public bool Delete(MetadataKey key)
        {
            // The result is whether the key existed before; DeleteValue is called either way.
            bool had = _metadata.HasValue(key);
            _metadata.DeleteValue(key);
            return had;
        }
    }

    public static class MetadataItemProviderAdapterExtensions
    {
        public static IItemProvider<MetadataKey, IMetadataValue> AsItemProvider(this IMetadata metadata)
        {
            return new MetadataItemProviderAdapter(metadata);
        }
    }
}
