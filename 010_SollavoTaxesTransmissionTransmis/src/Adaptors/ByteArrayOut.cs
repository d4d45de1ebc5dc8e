/*
 * Output adaptor that copies a stream's contents into a new byte array and exposes it through
 * ByteArray, which stays null until WriteToAdaptor runs.
 */
using System.IO;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("9812630A-E57E-4b7d-B178-C4EE719E6CF8")]
    public class ByteArrayOut : IOutAdaptor
    {
        private byte[] _byteArray;
        public byte[] ByteArray    {get {return _byteArray;}}

        /// <summary>
        /// Write to supplied destination.
        /// </summary>
        /// <returns>
        /// No return.
        /// </returns>
        public void WriteToAdaptor(Stream input)
        {
            // The array is sized from Length, so the input stream must support Length, and each
            // call replaces the earlier array.
            _byteArray = new byte[input.Length];
            input.Read(_byteArray, 0, (int) input.Length);
        }
    }
}
