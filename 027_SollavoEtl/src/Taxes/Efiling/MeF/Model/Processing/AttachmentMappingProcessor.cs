/*
 * Wraps whichever attachment mapping processor the factory picks for the session's target, and
 * forwards Name and Process to it.
 */
using Sollavo.Etl.Model.Visitors;
using Sollavo.Etl.Processing;
using Sollavo.Etl.Storage;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Processing
{
    public class AttachmentMappingProcessor : 
        IDataElementProcessor,
        IDataElementProcessor<IDataElementProcessorContext>
    {
        private readonly IAttachmentMappingProcessorFactory processorFactory;
        private readonly IAttachmentMappingProcessor processor;
        public AttachmentMappingProcessor(IEtlSession session, IEtlTarget target)
        {  
            this.processorFactory = new AttachmentMappingProcessorFactory(session, target);
            this.processor = this.processorFactory.GetFactory(session, target);

            // Bindings go into the chosen processor's pool here, at construction, before any
            // Process call relies on them.
            processor.AddBindingsToPool();
        }

        public string Name => this.processor.Name;

        public IDataElementSet Process(
            IDataElementProcessorContext context,
            IDataElementSet data)
        {
            return this.processor.Process(context, data);
        }
    }
}
