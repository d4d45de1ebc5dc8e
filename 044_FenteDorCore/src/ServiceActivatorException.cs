/*
 * Exception raised when service activation fails. Its constructors can format the message with the
 * current culture and can wrap an inner exception.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace FenteDor.Core
{
	[Serializable]
	public class ServiceActivatorException : Exception
	{
		public ServiceActivatorException()
		{
		}

		public ServiceActivatorException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// The message is a composite format string whose placeholders are filled from args; for
		/// example "Cannot resolve {0}" with "Foo" gives "Cannot resolve Foo".
		/// </summary>
		public ServiceActivatorException(string message, params object[] args)
			: base(String.Format(CultureInfo.CurrentCulture, message, args))
		{
		}

		public ServiceActivatorException(string message, Exception inner)
			: base(message, inner)
		{
		}

		public ServiceActivatorException(string message, Exception inner, params object[] args)
			: base(String.Format(CultureInfo.CurrentCulture, message, args), inner)
		{
		}

		protected ServiceActivatorException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
