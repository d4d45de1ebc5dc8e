/*
 * MEF metadata view reading two named metadata entries as string arrays.
 */
namespace Sollavo.Etl.EtlExtension.Metadata
{
    public interface IPostProcessorNamedMetadata
    {
        string[] VisitorFactoryName { get; }
        string[] NodeLookupXPath { get; }
    }
}
