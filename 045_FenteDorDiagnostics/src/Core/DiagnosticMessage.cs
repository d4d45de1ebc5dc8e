using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace FenteDor.Diagnostics.Core
{
    ///
    /// Provides a basic functionality and the
    /// minimal information that DiagnosticMessage must have.
    /// 
    [Serializable]
    [DebuggerDisplay("DiagnosticMessage( Type: {Type}, Message: {Message} )")]
    public class DiagnosticMessage : IDiagnosticMessage
    {
        #region Properties
        /// INTERFACE: public MessageType Type { get; }
        public MessageType Type { get; set; }

        /// INTERFACE: public string Message { get; }
        public string Message { get; set; }

        /// INTERFACE: public IDiagnosticLink Link { get; }
        public IDiagnosticLink Link { get; set; }
        #endregion
    }

    #region DiagnosticException

    /// Represents an exception raised during the Diagnostics Module execution.
    [Serializable]
    public class DiagnosticException : Exception
    {
        /// <summary>
        /// The parameterless, message-only and message-with-inner constructors mirror Exception so
        /// callers can raise this like any standard exception.
        /// </summary>
        public DiagnosticException()
        { }

        public DiagnosticException(String message) : base(message)
        { }

        public DiagnosticException(String message, Exception innerException) : base(message, innerException)
        { }

        /// <summary>
        /// Needed because the class is marked Serializable, so the exception can be rebuilt from
        /// serialized data. Removing it breaks deserialization of this type.
        /// </summary>
        protected DiagnosticException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    #endregion
}
