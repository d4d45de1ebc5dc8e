/*
 * Instance counterpart of InOutAdaptorFactory, exposed to COM because COM clients cannot call
 * static methods. It builds the same six adaptors in the same way, one new instance per call.
 */
using System.IO;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors
{
    [Guid("FC3C6229-D569-40c0-B265-93BB378C3E3F")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class InOutAdaptorInteropFactory
    {
        public ByteArrayIn CreateByteArrayIn(byte[] inputArray)
        {
            return new ByteArrayIn(inputArray);
        }

        /// <summary>
        /// Out adaptors take no arguments; their result is filled in later by WriteToAdaptor.
        /// </summary>
        public ByteArrayOut CreateByteArrayOut()
        {
            return new ByteArrayOut();
        }

        /// <summary>
        /// The stream is only stored here. StreamIn reads it when ReadFromAdaptor is called.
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
