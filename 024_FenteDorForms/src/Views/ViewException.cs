/*
 * Exception for view errors, such as a form view key that cannot be parsed.
 */
#region Using...

using System;
using System.Runtime.Serialization;
using System.Globalization;

#endregion

namespace FenteDor.Forms.Views
{
    [Serializable]
    public class ViewException : Exception
    {
        #region Constructors

        public ViewException() { }
        public ViewException(string message) : base(message) { }
        /// <summary>
        /// Formats the message with the invariant culture, so the message must be a valid composite
        /// format string for args.
        /// </summary>
        public ViewException(string message, params object[] args)
            : base(string.Format(CultureInfo.InvariantCulture, message, args)) { }
        public ViewException(string message, Exception inner) : base(message, inner) { }
        public ViewException(string message, Exception inner, params object[] args)
            : base(string.Format(CultureInfo.InvariantCulture, message, args), inner) { }
        /// <summary>
        /// Restores the exception's state during deserialization, as required for a [Serializable]
        /// exception.
        /// </summary>
        protected ViewException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        #endregion
    }
}
