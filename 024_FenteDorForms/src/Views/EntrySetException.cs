using System;
using System.Globalization;
namespace FenteDor.Forms.Views
{
    /// <summary>
    /// EntrySet Exception
    /// </summary>
    public class EntrySetException : Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public EntrySetException()
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        public EntrySetException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="args">Arguments</param>
        public EntrySetException(string message, params object[] args)
            : base(String.Format(CultureInfo.CurrentCulture, message, args))
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="inner">Inner Exception</param>
        public EntrySetException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="inner">Inner Exception</param>
        /// <param name="args">Arguments</param>
        public EntrySetException(string message, Exception inner, params object[] args)
            : base(String.Format(CultureInfo.CurrentCulture, message, args), inner)
        {
        }
    }
}
