/*
 * Gets one attachment mapping processor for a session and target, or lists every known one.
 */
using System.Collections.Generic;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Processing
{
    public interface IAttachmentMappingProcessorFactory
    {
        IAttachmentMappingProcessor GetFactory(IEtlSession session, IEtlTarget target);

        IEnumerable<IAttachmentMappingProcessor> GetFactories();
    }
}
