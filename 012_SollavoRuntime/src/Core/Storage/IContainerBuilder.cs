namespace Sollavo.Core.Storage
{
    /// <summary>
    /// One way of keeping containers (folders, zip archives): the factories the definitions of a
    /// tree are made from, their metadata files, and the changes of a built tree.
    /// </summary>
    public interface IContainerBuilder
    {
        IContainerFactory ContainerFactory { get; }

        /// <summary>
        /// Contents kept as files in their container's own store.
        /// </summary>
        IContentFactory SameContainerContentFactory { get; }

        IDescriptorReader GetContainerMetadataReader(string fileName);

        IDescriptorWriter GetContainerMetadataWriter(string fileName);

        /// <summary>
        /// The children added to and deleted from the container; disposing it stops the reports.
        /// </summary>
        IContainerObservableChanges<ContainerKey> GetContainerObservableSubjectHost(IContainer container);
    }
}
