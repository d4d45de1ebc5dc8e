/*
 * A factory builds a processor for a session, target and format, and a processor turns one data
 * set into another under a context. The non-generic form fixes the context to the base interface.
 */
namespace Sollavo.Etl.Processing
{
    public interface IDataElementProcessorFactory
    {
        IDataElementProcessor Create(IEtlSession session, IEtlTarget target, ISerializationFormat format);
    }

    public interface IDataElementProcessor<in TContext> where TContext : IDataElementProcessorContext
    {
        /// <summary>
        /// Gets the name of the factory.
        /// </summary>
        string Name { get; }

        IDataElementSet Process(TContext context, IDataElementSet data);
    }

    public interface IDataElementProcessor : IDataElementProcessor<IDataElementProcessorContext>
    {
    }
}
