/*
 * Data element processor that also declares AddBindingsToPool and SetupMetadata for a segment.
 */
using Sollavo.Core.Metadata;
using Sollavo.Etl.Processing;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Processing
{
    public interface IAttachmentMappingProcessor : IDataElementProcessor
    {
        void AddBindingsToPool();
        void SetupMetadata(IHasMetadata segment);
    }
}
