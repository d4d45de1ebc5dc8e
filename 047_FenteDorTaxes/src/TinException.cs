/*
 * Exception raised for Tin problems, mirroring the standard Exception constructors plus a
 * protected one for restoring a serialized instance.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDor.Taxes
{
    [Serializable()]
    public class TinException : Exception, ISerializable
    {
        public TinException() { }

        public TinException(string message)
            : base(message) { }

        /// <summary>
        /// Formats with the current culture, so ("Bad {0}", 5) yields the message "Bad 5".
        /// </summary>
        public TinException(string message, params object[] args)
            : base(string.Format(System.Globalization.CultureInfo.CurrentCulture, message, args)) { }

        public TinException(string message, System.Exception inner)
            : base(message, inner) { }

        public TinException(string message, System.Exception inner,
            params object[] args) :
            base(string.Format(System.Globalization.CultureInfo.CurrentCulture,
            message, args), inner) { }

        protected TinException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
