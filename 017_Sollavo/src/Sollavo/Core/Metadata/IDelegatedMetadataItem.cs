/*
 * Describes a metadata item keyed by a descriptor whose value is stored on a separate host object.
 */
namespace Sollavo.Core.Metadata
{
    public interface IDelegatedMetadataItem<in THost,TValue>
    {
        MetadataTypeDescriptor Id { get; }
        TValue GetValue(THost host);
        void SetValue(THost host, TValue value);
    }
}
