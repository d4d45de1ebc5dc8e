/*
 * Fluent helpers that configure a target and return that same target, so calls can be chained.
 */
using System.Collections.Generic;
using Sollavo.Etl.Processing;

namespace Sollavo.Etl
{
    public static class IEtlTargetExtensions
    {
        public static IEtlTarget SetBindingNames( this IEtlTarget target, IEnumerable<string> bindingNames )
        {
            // The names are appended after any that are already present.
            target.BindingNames.AddRange( bindingNames );
            return target;
        }

        public static IEtlTarget SetProcessorFactory( this IEtlTarget target, IDataElementProcessorFactory processorFactory, bool wrapExisting = true )
        {
            // By default the new factory is combined with the current one; passing false replaces
            // the current one outright.
            target.ProcessorFactory = wrapExisting ? new CompositeDataElementProcessorFactory( target.ProcessorFactory, processorFactory ) : processorFactory;
            return target;
        }

        public static IEtlTarget ComposeProcessorFactories( this IEtlTarget target, params IDataElementProcessorFactory[] factories )
        {
            // Replaces the current factory with the composition of the given ones; the existing
            // factory is dropped unless it is passed in.
            target.ProcessorFactory = CompositeDataElementProcessorFactory.Compose( factories );
            return target;
        }

        public static IEtlTarget AddFormat( this IEtlTarget target, ISerializationFormat format )
        {
            target.RegisterFormat( format );
            return target;
        }

        public static IEtlTarget AddOptions( this IEtlTarget target, Options options )
        {
            options.Items.ForEach(op => target.Options.Add(op)); 
            return target;
        }
    }
}
