using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace FenteDor.Forms.CarryForward
{
    /// <summary>
    /// An exception that is thrown in the event that an error occurs while
    /// performing a carry forward.
    /// </summary>
    /// <remarks>
    /// Although under normal conditions this exception will not be thrown,
    /// it is a framework level exception.  Therefore, any end user interface
    /// that calls/uses/references this class should expect that this exception
    /// could be thrown if an unrecoverable error occurs.
    /// </remarks>
    [Serializable]
    public class CarryForwardException : Exception
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public CarryForwardException()
        {
        }

        /// <summary>
        /// Constructor with an exception message.
        /// </summary>
        /// <param name="message">The message for the exception.</param>
        public CarryForwardException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructor with a message template and params object 
        /// array, which gets formatted as needed.
        /// </summary>
        /// <param name="message">Message template for the exception.</param>
        /// <param name="args">Parameters to include when formatting the message.</param>
        public CarryForwardException(string message, params object[] args)
            : base(string.Format(CultureInfo.InvariantCulture, message, args))
        {
        }

        /// <summary>
        /// Constructor with an exception message and inner exception.
        /// </summary>
        /// <param name="message">The message for the exception.</param>
        /// <param name="inner">An inner exception.</param>
        public CarryForwardException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Constructor with a message, inner exception and params object 
        /// array, which gets formatted as needed.
        /// </summary>
        /// <param name="message">Message template for the exception.</param>
        /// <param name="inner">An inner exception.</param>
        /// <param name="args">Parameters to include when formatting the message.</param>
        public CarryForwardException(string message, Exception inner, params object[] args)
            : base(string.Format(CultureInfo.InvariantCulture, message, args), inner)
        {
        }

        /// <summary>
        /// Constructor that takes serialization data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context"></param>
        protected CarryForwardException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
