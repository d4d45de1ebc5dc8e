/*
 * Exception raised by token replacement. The overloads that take params arguments pass the message
 * through string.Format in the current culture, while the others use the message as given.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace FenteDor.Core
{
	/// <summary>
	/// Incorporates the use of a format string within the exception message.
	/// </summary>
	[Serializable]
	public class TokenReplacementException : Exception
	{
		public TokenReplacementException()
		{ }

		public TokenReplacementException(string message)
			 : base(message)
		{ }

		public TokenReplacementException(string message, params object[] args)
			 : base(string.Format(CultureInfo.CurrentCulture, message, args))
		{ }

		public TokenReplacementException(string message, Exception inner)
			 : base(message, inner)
		{ }

		public TokenReplacementException(string message, Exception inner, params object[] args)
			 : base(string.Format(CultureInfo.CurrentCulture, message, args), inner)
		{ }

		/// <summary>
		/// Serialization constructor, part of the standard [Serializable] exception pattern, that
		/// rebuilds the exception from stored data.
		/// </summary>
		protected TokenReplacementException(SerializationInfo info, StreamingContext context)
			 : base(info, context)
		{ }
	}
}
