using Sollavo.Core.Collections;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// Reads a container's metadata from its store.
    /// </summary>
    public interface IDescriptorReader
    {
        /// <summary>
        /// Empty when nothing was written.
        /// </summary>
        IItemProvider<MetadataKey, IMetadataValue> Read(IContainerStore store);
    }
}
