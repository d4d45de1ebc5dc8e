/*
 * MEF metadata view whose property reads the export metadata entry of the same name.
 */
namespace Sollavo.Etl.EtlExtension.Metadata
{
    public interface IAttachmentMappingProcessorNamedMetadata
    {
        string[] FactoryNameId { get; }
    }
}
