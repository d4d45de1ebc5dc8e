using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Sollavo.Aldeno.ArchiveUtils.Zip
{
    /// <summary>
    /// Derived from Exception with the serialization constructor below, so instances can cross
    /// serialization boundaries.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly", Justification = "Dev. Team known using serialization.")]
    /// <summary>
    /// Zip archive exception. Type for public using.
    /// </summary>
    [Serializable]
    public class ZipArchiveException: System.Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ZipArchiveException"/> class.
        /// </summary>
        public ZipArchiveException()
            : base()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ZipArchiveException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ZipArchiveException(string message)
            : base(message)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ZipArchiveException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="args">The args.</param>
        public ZipArchiveException(string message, params object[] args)
            : base(String.Format(CultureInfo.CurrentCulture, message, args))
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ZipArchiveException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public ZipArchiveException(string message, Exception inner)
            : base(message, inner)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ZipArchiveException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        /// <param name="args">The args.</param>
        public ZipArchiveException(string message, Exception inner, params object[] args)
            : base(String.Format(CultureInfo.CurrentCulture, message, args), inner)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ZipArchiveException"/> class.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        /// <exception cref="T:System.ArgumentNullException">The <paramref name="info"/> parameter is null. </exception>
        /// <exception cref="T:System.Runtime.Serialization.SerializationException">The class name is null or <see cref="P:System.Exception.HResult"/> is zero (0). </exception>
        protected ZipArchiveException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}
