using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace FenteDor.Forms.StaticData
{
	/// <summary>
	/// StaticDataManagerException object.
	/// </summary>
	[Serializable]
	public class StaticDataManagerException : Exception
	{
		/// <summary>
		/// Initializes the <see cref="StaticDataManagerException"/> instance.
		/// </summary>
		public StaticDataManagerException() { }

		/// <summary>
		/// Initializes the <see cref="StaticDataManagerException"/> instance.
		/// </summary>
		/// <param name="message">Message.</param>
		public StaticDataManagerException(String message) : base(message) { }


		/// <summary>
		/// Initializes the <see cref="StaticDataManagerException"/> instance using a format string.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="args">Arguments.</param>
		public StaticDataManagerException(String message, params object[] args)
			: base(String.Format(CultureInfo.InvariantCulture, message, args))
		{
		}



		/// <summary>
		/// Initializes the <see cref="StaticDataManagerException"/> instance.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="inner">Inner exception.</param>
		public StaticDataManagerException(String message, Exception inner)
			: base(message, inner)
		{
		}


		/// <summary>
		/// Initializes the <see cref="StaticDataManagerException"/> instance.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="inner">Inner exception.</param>
		/// <param name="args">Arguments.</param>
		public StaticDataManagerException(String message, Exception inner, params object[] args)
			: base(String.Format(CultureInfo.InvariantCulture, message, args), inner)
		{
		}


		/// <summary>
		/// Initializes the <see cref="StaticDataManagerException"/> instance.
		/// </summary>
		/// <param name="info">Info.</param>
		/// <param name="context">Stream context.</param>
		protected StaticDataManagerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
