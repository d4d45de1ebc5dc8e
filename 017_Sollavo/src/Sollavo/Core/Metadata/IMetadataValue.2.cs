/*
 * Describes a metadata value that is identified by its MetadataTypeDescriptor.
 */
namespace Sollavo.Core.Metadata
{
    public interface IMetadataValue<T> : IIdentifiableValue<MetadataTypeDescriptor,T>
    {
        MetadataTypeDescriptor MetadataType { get; }
    }
}
