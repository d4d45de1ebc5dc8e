using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace FenteDor.Forms.StaticData
{
    /// <summary>
    /// Exception class for errors pertaining to features.
    /// </summary>
    /// <remarks>
    /// Although under normal conditions this exception will not be thrown,
    /// it is a framework level exception.  Therefore, any end user interface
    /// that calls/uses/references this class should expect that this exception
    /// could be thrown if an unrecoverable error occurs.
    /// </remarks>
    [Serializable]
    public class FeatureException : Exception
    {
        /// <summary>
        /// Exception that occurs when an error occurs within the application.
        /// </summary>
        public FeatureException() : base()
        {            
        }
        /// <summary>
        /// Exception that occurs when an error occurs within the application.
        /// </summary>
        /// <param name="message">The message for the exception.</param>
        public FeatureException(string message) : base(message)
        {            
        }
      
        /// <summary>
        /// Constructors with a message template and params object array, which gets formatted as needed.
        /// </summary>
        /// <param name="message">Message template for the exception</param>
        /// <param name="args">Parameters to include when formatting the message</param>
        public FeatureException(string message, params object[] args)
            : base(string.Format(CultureInfo.CurrentCulture, message, args))
        {
        }


        /// <summary>
        /// Exception that occurs when an error occurs within the application.
        /// </summary>
        /// <param name="message">Message template for the exception.</param>
        /// <param name="inner">An inner exception.</param>
        public FeatureException(string message, Exception inner) : base(message, inner)
        {            
        }

        /// <summary>
        /// Constructors with a message template and params object array, which gets formatted as needed.
        /// </summary>
        /// <param name="message">Message template for the exception</param>
        /// <param name="inner">An inner exception</param>
        /// <param name="args">Parameters to include when formatting the message</param>
        public FeatureException(string message, Exception inner, params object[] args)
            : base(string.Format(CultureInfo.CurrentCulture, message, args), inner)
        {
            
        }

        /// <summary>
        /// Constructor that takes serialization data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context"></param>
        protected FeatureException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
