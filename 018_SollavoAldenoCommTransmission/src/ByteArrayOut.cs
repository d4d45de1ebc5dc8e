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
        /// Reads from the start of the stream into a buffer sized by Length, until the buffer is full
        /// or the stream ends.
        /// </summary>
        public void WriteToAdaptor(Stream input)
        {
            _byteArray = new byte[input.Length];
            input.Position = 0;
            int offset = 0, read;
            while (offset < _byteArray.Length && (read = input.Read(_byteArray, offset, _byteArray.Length - offset)) > 0)
                offset += read;
            Array.Resize(ref _byteArray, offset);
        }

        #endregion
    }
}
