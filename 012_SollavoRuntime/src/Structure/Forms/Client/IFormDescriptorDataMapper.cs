namespace Sollavo.Runtime.Structure.Forms.Client
{
    using Core.Metadata;

    /// <summary>
    /// Implementation shared by <see cref="StoredFormsetRepository"/> and <see cref="StoredFormMasterRepository"/>;
    /// maps between metadata and form descriptors.
    /// </summary>
    public interface IFormDescriptorDataMapper<in TDescriptor>
        where TDescriptor : FormDescriptorBase<TDescriptor>
    {
        /// <summary>
        /// Copies metadata values into the descriptor.
        /// </summary>
        void Map(IMetadata fromMetadata, TDescriptor toHeader);
        /// <summary>
        /// Copies descriptor values back into metadata; the reverse of the other overload.
        /// </summary>
        void Map(TDescriptor fromHeader, IMetadata toMetadata);
    }
}
