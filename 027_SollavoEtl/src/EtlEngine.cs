/*
 * Central registry for ETL runs, holding named targets and catalog export providers and creating
 * sessions. Each session takes a reference to this engine and copies its export providers when it
 * is constructed, so providers added later reach only sessions created afterward. Services can
 * also be registered through the inherited service registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using Sollavo.Core;
using Sollavo.Core.Diagnostics;

namespace Sollavo.Etl
{
    /// <summary>
    ///  Represents an engine capable of initiating an ETL (Extraction Transformation and Load) session.
    /// </summary>
    public class EtlEngine : ServiceProvider, IEtlEngine, IEtlEngineExt
    {
        /// <summary>
        /// Target names are matched case-insensitively, so "Foo" and "FOO" refer to the same entry.
        /// </summary>
        private readonly IDictionary<string, IEtlTarget> _targets
            = new Dictionary<string, IEtlTarget>( StringComparer.OrdinalIgnoreCase );

        IList<CatalogExportProvider> exportProviders = new List<CatalogExportProvider>();
        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();

        #region IEtlEngine Members

        public IEnumerable<IEtlTarget> RegisteredTargets { [DebuggerStepThrough] get { return _targets.Values; } }

        public virtual IEtlSession CreateSession( ISourceConnector connector )
        {
            return new EtlSession( this, connector );
        }

        /// <inheritdoc/>
        public IEtlTarget GetTarget( string name )
        {
            var values = _targets.TryFind( name );
            if ( values.IsSuccess ) return values.Value;

            // An unknown name is logged as a warning and yields null instead of throwing.
            Log.Warn( "Attempt to retrive an unknown Target named {0} from the EtlEngine.", name );
            return null;
        }

        public IEtlTarget RegisterTarget( IEtlTarget target )
        {
            Log.Info( "Registered EtlEngineTarget:{0}", target.Name );

            // Registering a second target with an equal name replaces the first.
            _targets[target.Name] = target;
            return target;
        }

        public IList<CatalogExportProvider> ExportProviders
        {
            get
            {
                return exportProviders;
            }
        }

        public void AddExportProvider( CatalogExportProvider provider )
        {
            exportProviders.Add( provider );
        }

        #endregion
    }
}
