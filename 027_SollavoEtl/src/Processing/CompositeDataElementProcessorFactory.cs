/*
 * Builds one processor per call by asking every wrapped factory for its own processor with the
 * same session, target and format, then wrapping them all in a CompositeDataElementProcessor. The
 * Select is deferred, so the inner factories run only when the composite enumerates the sequence,
 * and they run again on each enumeration.
 */
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Processing
{
    public class CompositeDataElementProcessorFactory : IDataElementProcessorFactory
    {
        private readonly IEnumerable<IDataElementProcessorFactory> _factories;

        public CompositeDataElementProcessorFactory(params IDataElementProcessorFactory[] factories)
        {
            _factories = factories;
        }

        public IDataElementProcessor Create(IEtlSession session, IEtlTarget target, ISerializationFormat format)
        {
            var dataElementProcessors =
                _factories.Select(f => f.Create(session, target, format));

            return new CompositeDataElementProcessor(dataElementProcessors);
        }

        /// <summary>
        /// Shorthand for the params constructor, so several factories can be combined in one
        /// expression.
        /// </summary>
        public static IDataElementProcessorFactory Compose(params IDataElementProcessorFactory[] factories)
        {
            return new CompositeDataElementProcessorFactory(factories);
        }
    }
}
