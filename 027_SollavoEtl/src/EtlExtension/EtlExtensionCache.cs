/*
 * Gathers MEF catalog export providers, starting with one over the executing assembly, and builds
 * a CompositionContainer from them on demand. Reading Container composes on first access;
 * ComposeContainer can also be called directly and builds a new container each time. During
 * composition, every provider without a source provider is pointed at the new container, and then
 * attached observers are notified with it. Providers added through AddExportProvider after
 * composition only take part once ComposeContainer runs again.
 */
using Sollavo.Etl.EtlExtension.Attributes;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.EtlExtension
{
    public class EtlExtensionCache : EtlExtensionCacheObservers, IEtlExtensionCache
    {
        private CompositionContainer container = null;
        private bool containerIsComposed;

        public EtlExtensionCache()
        {
            containerIsComposed = false;

            this.ExportProviders = new List<CatalogExportProvider>();

            // Add default catalog
            var defaultEtlExtension = new EtlExtensionProvider();
            this.ExportProviders.Add(defaultEtlExtension.Provider);
        }

        public void ComposeContainer()
        {
            containerIsComposed = true;
            container = new CompositionContainer(this.ExportProviders.ToArray());
            foreach (var provider in this.ExportProviders)
            {
                // Providers that already have a source provider keep it, so on a second
                // composition they stay wired to the earlier container.
                if (provider.SourceProvider == null)
                {
                    provider.SourceProvider = container;
                }
            }

            // Notify observers
            this.Notify(container);
        }

        public IList<CatalogExportProvider> ExportProviders { get; private set; }

        public void AddExportProvider(CatalogExportProvider provider)
        {
            this.ExportProviders.Add(provider);
        }

        public CompositionContainer Container
        {
            get
            {
                if (!containerIsComposed)
                {
                    ComposeContainer();
                }

                return container;
            }
        }
    }
}
