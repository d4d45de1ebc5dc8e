/*
 * Wraps a catalog export provider over the types in the executing assembly, held in an aggregate
 * catalog. As an observer, it points that provider's source at whatever container it is handed.
 */
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using Sollavo.Etl.EtlExtension.Attributes;

namespace Sollavo.Etl.EtlExtension
{
    internal sealed class EtlExtensionProvider : EtlExtensionObserver
    {
        private CatalogExportProvider exportProvider;

        public EtlExtensionProvider()
        {
            var assemblyCatalog = new AssemblyCatalog(Assembly.GetExecutingAssembly());
            var aggregateCatalog = new AggregateCatalog(assemblyCatalog);
            exportProvider = new CatalogExportProvider(aggregateCatalog);
        }

        public CatalogExportProvider Provider
        {
            get => exportProvider;
            private set => exportProvider = value;
        }

        /// <summary>
        /// This overwrites the source provider, so the provider then resolves its own exports'
        /// imports against the given container.
        /// </summary>
        public override void Update(CompositionContainer container)
        {
            exportProvider.SourceProvider = container;
        }
    }
}
