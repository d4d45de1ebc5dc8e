/*
 * Creates the byte-array, stream and file input and output adaptors. InOutAdaptorFactory offers
 * them as static methods for .NET callers. InOutAdaptorInteropFactory offers the same methods as
 * instance members on a COM-visible class, because COM clients create an object and call its
 * instance methods, which a static class cannot offer.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
    public static class InOutAdaptorFactory
    {
        public static ByteArrayIn CreateByteArrayIn(byte[] inputArray)
        {
            return new ByteArrayIn(inputArray);
        }

        public static ByteArrayOut CreateByteArrayOut()
        {
            return new ByteArrayOut();
        }


        /// <summary>
        /// The stream is stored, not read; StreamIn reads it from position 0 when ReadFromAdaptor
        /// is called.
        /// </summary>
        public static StreamIn CreateStreamIn(Stream incomingStream)
        {
            return new StreamIn(incomingStream);

        }

        public static StreamOut CreateStreamOut()
        {
            return new StreamOut();
        }

        /// <summary>
        /// The file is not opened until ReadFromAdaptor is called.
        /// </summary>
        public static FileIn CreateFileIn(string filename)
        {
            return new FileIn(filename);
        }
        /// <summary>
        /// The file is not created until WriteToAdaptor is called.
        /// </summary>
        public static FileOut CreateFileOut(string filename)
        {
            return new FileOut(filename);
        }

    }

    /// <summary>
    /// Instance twin of InOutAdaptorFactory, with one method for each static factory method and the
    /// same results.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("FC3C6229-D569-40c0-B265-93BB378C3E3F")]
    public class InOutAdaptorInteropFactory
    {
        public ByteArrayIn CreateByteArrayIn(byte[] inputArray)
        {
            return new ByteArrayIn(inputArray);
        }

        public ByteArrayOut CreateByteArrayOut()
        {
            return new ByteArrayOut();
        }


        /// <summary>
        /// The stream is stored, not read; reading waits for ReadFromAdaptor.
        /// </summary>
        public StreamIn CreateStreamIn(Stream incomingStream)
        {
            return new StreamIn(incomingStream);

        }

        public StreamOut CreateStreamOut()
        {
            return new StreamOut();
        }

        public FileIn CreateFileIn(string filename)
        {
            return new FileIn(filename);
        }
        public FileOut CreateFileOut(string filename)
        {
            return new FileOut(filename);
        }
    }
}
