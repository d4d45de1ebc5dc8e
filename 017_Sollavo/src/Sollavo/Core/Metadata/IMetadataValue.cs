/*
 * A metadata value keyed by a descriptor, which it also exposes as MetadataType.
 */
namespace Sollavo.Core.Metadata
{
  public interface IMetadataValue<T> : IIdentifiableValue<MetadataTypeDescriptor, T>
  {
    MetadataTypeDescriptor MetadataType { get; }
  }
}
