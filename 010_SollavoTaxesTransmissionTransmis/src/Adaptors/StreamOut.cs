/*
 * Output adaptor that copies nothing. WriteToAdaptor keeps a reference to the given stream and
 * exposes it through Stream.
 */
using System.IO;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("993B0345-1B7F-48e4-AD04-0820046C2BBC")]
    public class StreamOut : IOutAdaptor
    {
        private Stream _stream;
        public Stream Stream {get { return _stream; }}

        public StreamOut()
        {
        }

        /// <summary>
        /// Write to supplied destination.
        /// </summary>
        /// <returns>
        /// No return.
        /// </returns>
        public void WriteToAdaptor(Stream input)
        {
            // Each call replaces the stream held before. Stream stays null until the first call.
            _stream = input;
        }
    }
}
