/*
 * Adapts an item provider of metadata values to the MetadataBase contract. Every read, write,
 * delete and enumeration is forwarded to InnerItemProvider, so the values live in the provider and
 * not in this object. Passing an item's own provider, as AsMetadata does, makes changes land on
 * that item.
 */
using System.Collections.Generic;
using Sollavo.Core.Collections;
using Sollavo.Core.Values;

namespace Sollavo.Core.Metadata
{
    /// <summary>
    /// Metadata kept in an item provider of metadata values (as stored items and containers hold
    /// theirs): reads and writes go to the provider, which stays reachable as InnerItemProvider.
    /// </summary>
    public class ItemProviderMetadata : MetadataBase<Variant>
    {
        /// <summary>
        /// Without a provider, a lazy one is made whose traits key each value by its Id and create
        /// a MetadataValue&lt;Variant&gt;.
        /// </summary>
        public ItemProviderMetadata()
            : this(new LazyItemProvider<MetadataKey, IMetadataValue, MetadataItemProviderTraits>())
        {
        }

        public ItemProviderMetadata(IItemProvider<MetadataKey, IMetadataValue> inner)
        {
            InnerItemProvider = inner;
        }

        public IItemProvider<MetadataKey, IMetadataValue> InnerItemProvider { get; }

        public override IEnumerator<IMetadataValue> GetEnumerator()
        {
            return InnerItemProvider.Items.GetEnumerator();
        }

        public override bool HasValue(MetadataKey key)
        {
            // A key counts as set when the provider returns any item for it; nothing is created by
            // asking.
            return InnerItemProvider.GetItem(key) != null;
        }

        protected override IMetadataValue GetMetadataValue(MetadataKey key, bool createIfNotFound)
        {
            if (!createIfNotFound)
                return InnerItemProvider.GetItem(key);
            bool created;
            // Only the value is returned; whether it was just created is dropped.
            return InnerItemProvider.GetOrCreateItem(key, out created);
        }

        protected override IMetadataValue CreateMetadataValue(MetadataKey key)
        {
            return new MetadataValue<Variant>(key);
        }

        protected override void DoDeleteValue(MetadataKey key)
        {
            InnerItemProvider.Delete(key);
        }

        public override void Clear()
        {
            InnerItemProvider.Clear();
        }
    }
}
