/*
 * MEF metadata view reading SessionTargetId and FactoryNameId entries as string arrays.
 */
namespace Sollavo.Etl.EtlExtension.Metadata
{
    public interface IPreProcessorNamedMetadata
    {
        string[] SessionTargetId { get; }
        string[] FactoryNameId { get; }
    }
}
