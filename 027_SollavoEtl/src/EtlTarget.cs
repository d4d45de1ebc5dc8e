/*
 * Named output destination that serializes a set of data elements. It keeps formats by name,
 * binding names, default options and a processor factory. On serialization it runs the data
 * through a processor from that factory, then the chosen format's writer stores the result. A new
 * target starts with the default processor factory and accepts any data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.Processing;

namespace Sollavo.Etl
{
    /// <summary>
    /// Base implementation of an <see cref="IEtlTarget"/>.
    /// </summary>
    public class EtlTarget : IEtlTarget
    {
        /// <summary>
        /// Format names are matched case-insensitively; registering an equal name replaces the
        /// earlier format.
        /// </summary>
        private readonly IDictionary<string, ISerializationFormat> _formats
            = new Dictionary<string, ISerializationFormat>( StringComparer.OrdinalIgnoreCase );
        readonly IList<string> _bindingNames = new List<string>();
        private readonly Options _options = new Options();

        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();

        public EtlTarget( string name )
        {
            Name = name;
            ProcessorFactory = new DefaultDataElementProcessorFactory();
        }

        #region IEtlTarget Members

        public string Name { get; private set; }

        public IList<string> BindingNames { [DebuggerStepThrough] get { return _bindingNames; } }

        public IDataElementProcessorFactory ProcessorFactory { get; set; }

        /// <inheritdoc/>
        public virtual IEnumerable<ISerializationFormat> Formats { [DebuggerStepThrough] get { return this._formats.Values; } }

        /// <inheritdoc/>
        public virtual ISerializationFormat GetFormat( string name )
        {
            var value = _formats.TryFind( name );
            return !value.IsSuccess ? null : value.Value;
        }

        public virtual void RegisterFormat( ISerializationFormat format )
        {
            Log.Info( "Registered SerializationFormat {0} with Target {1}", format.Name, this.Name );
            _formats[format.Name] = format;
        }

        /// <summary>
        /// Default options. 
        /// </summary>
        /// <remarks>
        /// These values should be treated as constant for each session, since decisions on how
        /// to use them may be made prior to execution.
        /// </remarks>
        public Options Options { get { return _options; } }


        /// <inheritdoc />
        public virtual bool CanSerializeData( IDataElementSet data )
        {
            // Always true here, so every target of this base type is offered by GetPossibleTargets
            // unless a subclass overrides this method.
            return true;
        }

        /// <inheritdoc />
        public virtual ISerializationResult SerializeData( IEtlSession session, ISerializationFormat format, IDataElementSet data, Options options )
        {
            // Steps run in order: create the processor, process the data through a context
            // carrying the options argument, write the processed data into fresh storage, then
            // build the result from that storage.
            var processor = ProcessorFactory.Create( session, this, format );
            var processorContext = new DataElementProcessorContext( Name, session, data, options );
            var processedData = processor.Process( processorContext, data );
            var storage = new Taxes.Efiling.MeF.MefTargetSerializationStorage();
            format.Writer.Write( session, this, storage, processedData );

            // The result carries the target's default Options, not the options argument, and a
            // report built over the session's report item list.
            return new SerializationResult( this.Name, this.Options, storage.EfileData, new EtlReport( session.ReportItems ), session.Errors, true, null, storage.DecoratedEfileData );
        }

        #endregion
    }
}
