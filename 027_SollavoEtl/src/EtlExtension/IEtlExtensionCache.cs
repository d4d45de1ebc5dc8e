/*
 * Contract that exposes the export providers and the composed container, which EtlExtensionCache
 * implements with lazy composition.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;

namespace Sollavo.Etl.EtlExtension
{
    public interface IEtlExtensionCache
    {
        IList<CatalogExportProvider> ExportProviders { get; }

        CompositionContainer Container { get; }
    }
}
