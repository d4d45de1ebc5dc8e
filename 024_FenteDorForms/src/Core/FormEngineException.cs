/*
 * Exception type for form engine errors. The overloads taking args format the message with the
 * invariant culture, with or without an inner exception. The protected constructor lets
 * serialization rebuild the exception.
 */
using System;

namespace FenteDor.Forms.Core
{
	[Serializable()]
	public class FormEngineException : Exception
	{
		#region Constructors

		public FormEngineException()
		{
		}

		public FormEngineException(string message) : base(message)
		{
		}

		public FormEngineException(string message, params object[] args) : base(string.Format(System.Globalization.CultureInfo.InvariantCulture, message, args))
		{
		}

		public FormEngineException(string message, Exception inner) : base(message, inner)
		{
		}

		public FormEngineException(string message, Exception inner, params object[] args) : base(string.Format(System.Globalization.CultureInfo.InvariantCulture, message, args), inner)
		{
		}

		protected FormEngineException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		#endregion //Constructors
	}
}
