/*
 * Chooses the attachment mapping processor for an ETL target. The constructor seeds a registry
 * with a built-in state processor under MEF.STATE. It then asks the session's extension container
 * to import the exported processors and registers each one under every FactoryNameId it carries.
 * GetFactory searches the imported list for a name equal to the target's name, ignoring case, and
 * otherwise returns the built-in state processor.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Sollavo.Etl.EtlExtension;
using Sollavo.Etl.EtlExtension.Metadata;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Processing
{
    public class AttachmentMappingProcessorFactory : IAttachmentMappingProcessorFactory
    {
        const string DefaultStateFactoryName = "MEF.STATE";
        private AttachmentMappingProcessorFactoryCache mappingProcessors;
        
        private readonly Dictionary<string, AttachmentMappingProcessorBase> attachmentMappingProcessorFactory =
            new Dictionary<string, AttachmentMappingProcessorBase>();

        public AttachmentMappingProcessorFactory(IEtlSession session, IEtlTarget target)
        {
            attachmentMappingProcessorFactory[DefaultStateFactoryName] = new StateAttachmentMappingProcessor();

            this.mappingProcessors = new AttachmentMappingProcessorFactoryCache();
            this.mappingProcessors.SatisfyImports(session);

            // Without an extension cache Factories is never set, so the registry holds only the
            // MEF.STATE entry.
            if (this.mappingProcessors.Factories == null || !this.mappingProcessors.Factories.Any())
                return;

            foreach (var factory in this.mappingProcessors.Factories)
            {
                foreach (var name in factory.Metadata.FactoryNameId)
                {
                    attachmentMappingProcessorFactory.GetOrAdd(
                        name,
                        factory.Value as AttachmentMappingProcessorBase);
                }
            }
        }

        public IAttachmentMappingProcessor GetFactory(IEtlSession session, IEtlTarget target)
        {
            // Factories is checked for null, as in the constructor.
            if (this.mappingProcessors.Factories != null)
            {
                foreach (var factory in this.mappingProcessors.Factories)
                {
                    foreach (var name in factory.Metadata.FactoryNameId)
                    {
                        // Target "mef.us.ax" matches the export tagged "MEF.US.AX" through
                        // EqualsIgnoreCase; the first match in import order is returned.
                        if (name.EqualsIgnoreCase(target.Name))
                        {
                            return factory.Value;
                        }
                    }
                }
            }

            // Reached when no imported export names the target, including when nothing was
            // imported.
            return attachmentMappingProcessorFactory[DefaultStateFactoryName];
        }

        public IEnumerable<IAttachmentMappingProcessor> GetFactories()
        {
            return this.attachmentMappingProcessorFactory.Values;
        }
    }
}
