using System.Collections.Generic;
using Sollavo.Core.Values;

namespace Sollavo.Core.Metadata
{
    /// <summary>
    /// Metadata values keyed by MetadataKey. GetValue gives null for a key that has no value;
    /// the indexer throws for one.
    /// </summary>
    public interface IMetadata : IEnumerable<IMetadataValue>
    {
        Variant this[MetadataKey key] { get; set; }

        bool HasValue(MetadataKey key);

        Variant GetValue(MetadataKey key);

        Variant GetValue(string key);

        void SetValue(MetadataKey key, Variant value);
    }

    public interface IMetadataValue
    {
        MetadataKey Key { get; }

        Variant Value { get; set; }
    }

    public interface IHasMetadata
    {
        IMetadata Metadata { get; }
    }

    /// <summary>
    /// An item whose metadata values are kept in an item provider, created on first use.
    /// </summary>
    public interface IMetadataItemProvider
    {
        Sollavo.Core.Collections.IItemProvider<MetadataKey, IMetadataValue> MetadataValues { get; }
    }
}
