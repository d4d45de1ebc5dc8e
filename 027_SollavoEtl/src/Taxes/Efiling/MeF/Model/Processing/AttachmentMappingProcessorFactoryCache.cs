using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Sollavo.Etl.EtlExtension;
using Sollavo.Etl.EtlExtension.Metadata;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Processing
{
    /// <summary>
    /// MEF fills Factories with lazily created processors together with their name metadata.
    /// </summary>
    public class AttachmentMappingProcessorFactoryCache : IEtlExtensionCacheBuilder
    {
        /// <summary>
        /// ImportMany allows you to import a list of AttachmentMappingProcessor. Will auto populate
        /// </summary>
        [ImportMany]
        public IEnumerable<Lazy<IAttachmentMappingProcessor, IAttachmentMappingProcessorNamedMetadata>> Factories { get; set; }
        /// <summary>
        /// Calls SatisfyImportsOnce(this) on the session's extension container, if there is one.
        /// </summary>
        /// <param name="session">Session whose extension cache supplies the container.</param>
        public void SatisfyImports(IEtlSession session)
        {
            if (session.ExtensionCache != null) session.ExtensionCache.Container.SatisfyImportsOnce(this);
        }
    }
}
