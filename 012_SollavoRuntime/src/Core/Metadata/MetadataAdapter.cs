using Sollavo.Core.Collections;

namespace Sollavo.Core.Metadata
{
    /// <summary>
    /// The metadata of an item's metadata values, under the name the model adaptors use.
    /// </summary>
    public class MetadataAdapter : ItemProviderMetadata
    {
        public MetadataAdapter(IItemProvider<MetadataKey, IMetadataValue> inner)
            : base(inner)
        {
        }
    }
}
