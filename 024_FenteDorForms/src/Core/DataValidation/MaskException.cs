using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace FenteDor.Forms.Core.DataValidation
{
	/// <summary>
	/// Thrown when an invalid mask is parsed by the MaskParser or the input to a FormattedTextBox
	/// with the given Mask does not match the mask.
	/// </summary>
	[Serializable]
	public class MaskException : Exception
	{
		public MaskException()
		{
		}

		public MaskException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// The message is a format string filled with args under the current culture, so braces in
		/// message must be valid placeholders.
		/// </summary>
		public MaskException(string message, params object[] args)
			: base(string.Format(CultureInfo.CurrentCulture, message, args))
		{
		}

		public MaskException(string message, Exception inner)
			: base(message, inner)
		{
		}

		/// <summary>
		/// Same formatting as above, keeping the inner exception as the cause.
		/// </summary>
		public MaskException(string message, Exception inner, params object[] args)
			: base(string.Format(CultureInfo.CurrentCulture, message, args), inner)
		{
		}

		protected MaskException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
