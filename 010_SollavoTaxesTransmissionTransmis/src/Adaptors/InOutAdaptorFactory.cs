/*
 * Static helpers that build each of the six in and out adaptors for .NET callers by passing the
 * arguments straight to the constructors. Each call returns a new instance, and nothing is cached.
 */
using System.IO;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors
{
    public static class InOutAdaptorFactory
    {
        /// <summary>
        /// A null array throws ArgumentNullException from the ByteArrayIn constructor.
        /// </summary>
        public static ByteArrayIn CreateByteArrayIn(byte[] inputArray)
        {
            return new ByteArrayIn(inputArray);
        }

        public static ByteArrayOut CreateByteArrayOut()
        {
            return new ByteArrayOut();
        }

        public static StreamIn CreateStreamIn(Stream incomingStream)
        {
            return new StreamIn(incomingStream);
        }

        public static StreamOut CreateStreamOut()
        {
            return new StreamOut();
        }

        /// <summary>
        /// The filename is not checked here; it is first used when the file is opened on read.
        /// </summary>
        public static FileIn CreateFileIn(string filename)
        {
            return new FileIn(filename);
        }

        public static FileOut CreateFileOut(string filename)
        {
            return new FileOut(filename);
        }
    }
}
