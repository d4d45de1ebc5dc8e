using Sollavo.Core.Collections;
using Sollavo.Core.Values;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// A node of a storage tree: typed child containers, typed contents (byte blobs) and one set
    /// of metadata. Its definition says which child types it may hold.
    /// </summary>
    public interface IContainer : IIdentifiable<ContainerKey>
    {
        /// <summary>
        /// Null for the root.
        /// </summary>
        IContainer Parent { get; }

        IContainerContext ContainerContext { get; }

        /// <summary>
        /// The child containers of every type, addressed by their full key.
        /// </summary>
        IItemProvider<ContainerKey, IContainer> Children { get; }

        /// <summary>
        /// The child containers of one type, addressed by item id (a key's type is ignored).
        /// </summary>
        IItemProvider<ContainerKey, IContainer> ChildrenOfType(Variant itemType);

        /// <summary>
        /// The contents of every content type.
        /// </summary>
        IItemProvider<ContainerKey, IContainerContent> Items { get; }

        /// <summary>
        /// The stored metadata; empty when none was saved.
        /// </summary>
        IItemProvider<MetadataKey, IMetadataValue> LoadMetadata();

        void SaveMetadata(IItemProvider<MetadataKey, IMetadataValue> metadata);

        /// <summary>
        /// Releases what the container holds open.
        /// </summary>
        void Close();
    }
}
