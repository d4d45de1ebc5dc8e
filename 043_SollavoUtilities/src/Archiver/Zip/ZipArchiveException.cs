using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;


namespace Sollavo.Utilities.Archiver.Zip
{
    // Summary:
    //     The exception to use where archive data doesn't match the Zip Archive spec.
    //     This doesn't inherit from System.IO.InvalidDataException, so that it can be
    //     told apart from the InvalidDataException that streams throw themselves.
    [Serializable]
    public class ZipArchiveException : Exception
    {
        public ZipArchiveException()
            : base()
        { }

        public ZipArchiveException( string message )
            : base( message )
        { }

        /// <summary>
        /// The message is a composite format string filled from args using the current culture, so
        /// literal braces must be doubled.
        /// </summary>
        public ZipArchiveException( string message, params object[] args )
            : base( string.Format( CultureInfo.CurrentCulture, message, args ) )
        { }

        public ZipArchiveException( string message, Exception inner )
            : base( message, inner )
        { }

        public ZipArchiveException( string message, Exception inner, params object[] args )
            : base( string.Format( CultureInfo.CurrentCulture, message, args ), inner )
        { }

        /// <summary>
        /// Runtime serialization calls this to rebuild the exception from its stored data.
        /// </summary>
        protected ZipArchiveException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        { }
    }
}
