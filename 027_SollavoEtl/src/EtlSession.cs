/*
 * State of one ETL run: the source connector, the errors and report items gathered while
 * processing, and an extension cache seeded from the engine's export providers at construction.
 * The engine is held only through a weak reference, so the session does not keep it alive.
 */
namespace Sollavo.Etl
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using Sollavo.Etl.EtlExtension;

    /// <summary>
    /// Concrete representation of a simple <see cref="IEtlSession" />.
    /// </summary>
    public class EtlSession : IEtlSession, IEtlSessionExt
    {
        private readonly IList<IEtlError> _errors = new List<IEtlError>();
        private readonly ISourceConnector _connector;
        /// <summary>
        /// Weak reference: Engine returns null once the engine has been garbage collected.
        /// </summary>
        private readonly WeakReference _engineRef;
        private readonly IList<ReportItem> _reportItems;
        private EtlExtension.EtlExtensionCache extensionCache;

        /// <summary>
        /// Initializes a new instance of the <see cref="EtlSession"/> class.
        /// </summary>
        /// <param name="engine">The engine.</param>
        /// <param name="connector">The source connector.</param>
        public EtlSession(
            IEtlEngine engine,
            ISourceConnector connector )
        {
            // A null engine is rejected up front because its export providers are read just below.
            if ( engine == null ) throw new ArgumentNullException( "engine" );

            this._engineRef = new WeakReference( engine );
            this._connector = connector;

            _reportItems = new List<ReportItem>();
            extensionCache = new EtlExtensionCache();

            // Providers are copied once here; providers added to the engine afterward never reach
            // this session's cache.
            if (engine.ExportProviders != null)
            {
                foreach (var Export in engine.ExportProviders)
                {
                    extensionCache.AddExportProvider(Export);
                }
            }
        }

        #region Implementation of IEtlSession

        /// <inheritdoc />
        public IList<IEtlError> Errors { [DebuggerStepThrough] get { return _errors; } }

        /// <inheritdoc />
        public IEtlEngine Engine { get { return (IEtlEngine)this._engineRef.Target; } }

        /// <summary>
        /// The returned list is the live backing list, so adding through it or through Add has the
        /// same effect.
        /// </summary>
        public IList<ReportItem> ReportItems { [DebuggerStepThrough] get { return _reportItems; } }

        [DebuggerStepThrough]
        [SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods" )]
        public void Add( ReportItem item )
        {
            _reportItems.Add( item );
        }

        public ISourceConnector Connector { [DebuggerStepThrough] get { return _connector; } }

        public IEtlExtensionCache ExtensionCache { get { return extensionCache; } }

        #endregion
    }
}
