/*
 * Serializable exception type for diagnostics errors; its four constructors mirror Exception's,
 * and the protected one restores state during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDor.Diagnostics.Core
{
	[Serializable]
	public class DiagnosticException: Exception 
	{
		public DiagnosticException()
		{
		}

		public DiagnosticException( string message ): base( message ) 
		{
		}

		public DiagnosticException( string message, Exception innerException ): base( message, innerException ) 
		{
		}

		protected DiagnosticException( SerializationInfo info, StreamingContext context ): base( info, context ) 
		{ 
		}
	}
} //! FenteDor.Diagnostics.Core
