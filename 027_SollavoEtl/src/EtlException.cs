/*
 * Exception type for ETL failures. Each constructor forwards to the base class: one with a message
 * and format arguments, one adding an inner exception, and one with the serialization data used
 * when the exception is deserialized.
 */
namespace Sollavo.Etl
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using Sollavo.Core;

    [SuppressMessage( "Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors" )]
    public class EtlException : LazyFormattedException
    {
        public EtlException( SerializationInfo info,
                             StreamingContext context )
            : base( info, context )
        {
        }

        public EtlException( string message, params object[] args )
            : base( message, args )
        {
        }

        public EtlException( string message, Exception innerException, params object[] args )
            : base( message, innerException, args )
        {
        }
    }
}
