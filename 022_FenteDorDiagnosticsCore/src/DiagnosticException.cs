/*
 * Exception type for diagnostics failures; DiagnosticRule.Perform throws it when its Actions
 * object is unset.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDor.Diagnostics.Core
{
  /// <summary>
  /// Basic execption class for diagnostics.
  /// </summary>
  [Serializable]
  public class DiagnosticException : Exception
  {
    public DiagnosticException() { }
    public DiagnosticException( string message ) : base( message ) { }
    public DiagnosticException( string message, Exception innerException ) : base( message, innerException ) { }
    /// <summary>
    /// Deserialization constructor; it restores only base Exception state, since this class adds no
    /// fields.
    /// </summary>
    protected DiagnosticException( SerializationInfo info, StreamingContext context ) : base( info, context ) { }
  }
}
