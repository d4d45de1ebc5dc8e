using System;

namespace Sollavo.Etl.LorviLin
{
    /// <summary>
    /// Represents an exception during an ETL operation for LorviLin data.
    /// </summary>
    public class LorviLinEtlException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LorviLinEtlException" /> class.
        /// </summary>
        public LorviLinEtlException() {}

        /// <summary>
        /// Initializes a new instance of the <see cref="LorviLinEtlException" /> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public LorviLinEtlException(string message) : base(message) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="LorviLinEtlException"/> class with a specified
        /// error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public LorviLinEtlException(string message, Exception innerException)
            : base(message, innerException) {}
    }
}
