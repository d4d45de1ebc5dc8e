using Sollavo.Core.Collections;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// Writes a container's metadata into its store.
    /// </summary>
    public interface IDescriptorWriter
    {
        void Write(IContainerStore store, IItemProvider<MetadataKey, IMetadataValue> metadata);
    }
}
