using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
    /// <summary>
    /// COM-visible output adaptor that copies the whole input stream into a new byte array.
    /// </summary>
    [Guid("9812630A-E57E-4b7d-B178-C4EE719E6CF8")]
    [ComVisibleAttribute(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ByteArrayOut : IOutAdaptor
    {
        private byte[] _byteArray;
        public byte[] ByteArray { get { return _byteArray; } }

        public ByteArrayOut()
        {
        }

        #region IOutAdaptor Members

        /// <summary>
        /// Reads from the current position but sizes the buffer by Length, and the count returned
        /// by Read is not checked.
        /// </summary>
        public void WriteToAdaptor(Stream input)
        {
            _byteArray = new byte[input.Length];
            input.Read(_byteArray, 0, (int)input.Length);
        }

        #endregion
    }
}
