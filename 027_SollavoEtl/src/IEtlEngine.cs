/*
 * Engine contract that creates sessions over a source connector, keeps targets by name and lists
 * extension export providers. IServiceProvider here resolves to the Sollavo.Etl interface, because
 * System is not imported.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;

namespace Sollavo.Etl
{
    public interface IEtlEngine : IServiceProvider, IEtlEngineExt
    {
        IEtlSession CreateSession(ISourceConnector connector);

        IEnumerable<IEtlTarget> RegisteredTargets { get; }

        IEtlTarget GetTarget(string name);

        IEtlTarget RegisterTarget(IEtlTarget target);
    }

    public interface IEtlEngineExt
    {
        IList<CatalogExportProvider> ExportProviders { get; }

        void AddExportProvider(CatalogExportProvider provider);
    }
}
