using Sollavo.Core.Collections;
using Sollavo.Core.Values;

namespace Sollavo.Core.Metadata
{
    /// <summary>
    /// An item whose metadata values are kept in an item provider, created on first use.
    /// </summary>
    public interface IMetadataItemProvider
    {
        IItemProvider<MetadataKey, IMetadataValue> MetadataValues { get; }
    }

    /// <summary>
    /// How a metadata item provider keys and creates its values.
    /// </summary>
    public class MetadataItemProviderTraits : IItemProviderTraits<MetadataKey, IMetadataValue>
    {
        public MetadataKey KeyOf(IMetadataValue item)
        {
            return item.Id;
        }

        public IMetadataValue Create(MetadataKey key)
        {
            return new MetadataValue<Variant>(key);
        }
    }
}
