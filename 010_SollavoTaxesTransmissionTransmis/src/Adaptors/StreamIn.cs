/*
 * Input adaptor that reads the full contents of a held stream into a byte array. It always starts
 * from position zero and rewinds afterwards, so the same stream can be read again. Because it uses
 * Length and sets Position, the stream must be seekable.
 */
using System.IO;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("C544ACED-400C-4eed-A3DB-2F8EC72DC6B6")]
    public class StreamIn : IInAdaptor
    {
        /// <summary>
        /// The internal setter lets code in this assembly replace the stream after construction.
        /// </summary>
        internal Stream IncomingStream { get; set; }

        /// <summary>
        /// Create new StreamIn adaptor.
        /// </summary>
        /// <param name="incomingStream"> Stream to be read by ReadFromAdaptor.  </param>
        /// 
        public StreamIn(Stream incomingStream)
        {
            IncomingStream = incomingStream;
        }

        /// <summary>
        /// Read from supplied destination.
        /// </summary>
        /// <returns>
        /// Byte array.
        /// </returns>
        public byte[] ReadFromAdaptor()
        {
            var arrLenInt = (int)IncomingStream.Length;

            var inputArray = new byte[arrLenInt];
            IncomingStream.Position = 0;
            var totalRead = 0;
            // Read may return fewer bytes than requested, so the loop keeps asking for the rest.
            // For example, a 10-byte stream read as 4 and then 6 bytes ends with totalRead at 10.
            while (totalRead < arrLenInt)
            {
                var bytesRead = IncomingStream.Read(inputArray, totalRead, arrLenInt - totalRead);
                // Getting zero bytes before reaching Length means the stream ended early. That is
                // thrown instead of returning a partly filled array.
                if (bytesRead == 0)
                {
                    throw new EndOfStreamException();
                }
                totalRead += bytesRead;
            }
            // Rewinding leaves the stream ready for the next reader.
            IncomingStream.Position = 0;
            return inputArray;
        }
    }
}
