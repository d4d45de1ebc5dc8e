using System.Collections.Generic;
using Sollavo.Core.Collections;
using Sollavo.Core.Values;

namespace Sollavo.Core.Metadata
{
    /// <summary>
    /// Shows an item provider of metadata values by key as a metadata collection (the other way
    /// round from MetadataItemProviderAdapter).
    /// </summary>
    public class MetadataAdapter : MetadataBase<Variant>
    {
        private readonly IItemProvider<MetadataKey, IMetadataValue> _items;

        public MetadataAdapter(IItemProvider<MetadataKey, IMetadataValue> items)
        {
            _items = items;
        }

        public override IEnumerator<IMetadataValue> GetEnumerator()
        {
            return _items.Items.GetEnumerator();
        }

        protected override IMetadataValue GetMetadataValue(MetadataKey key, bool createIfNotFound)
        {
            return _items.GetItem(key, createIfNotFound);
        }

        protected override IMetadataValue CreateMetadataValue(MetadataKey key)
        {
            return _items.GetItem(key, true);
        }

        protected override void DoDeleteValue(MetadataKey key)
        {
            _items.Delete(key);
        }

        public override bool HasValue(MetadataKey key)
        {
            return _items.GetItem(key) != null;
        }

        public override void Clear()
        {
            _items.Clear();
        }
    }
}
