using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace FenteDor.Taxes.Printing
{
    /// <summary>
    /// General print exception type.
    /// </summary>
    [Serializable()]
    public class PrintException : Exception, ISerializable
    {
        /// <summary>
        /// default ctr.
        /// </summary>
        public PrintException() { }

        /// <summary>
        /// string ctr.
        /// </summary> 
        /// <param name="message"></param>
        public PrintException(string message)
            : base(message) { }


        /// <summary>
        /// string and params obj[] variation ctr.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public PrintException(string message, params object[] args)
            : base(string.Format(CultureInfo.CurrentCulture, message, args)) {}

        /// <summary>
        /// string and inner exception ctr.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        public PrintException(string message, System.Exception inner)
            : base(message, inner) { }

        /// <summary>
        /// string, inner exception and params obj[] varation ctr.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        /// <param name="args"></param>
        public PrintException(string message, System.Exception inner, params object[] args) :
            base(string.Format(CultureInfo.CurrentCulture, message, args), inner) { }

        /// <summary>
        /// serialization ctr.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected PrintException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
