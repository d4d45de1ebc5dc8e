/*
 * Input adaptor that reads an entire seekable stream into a byte array. The stream is read from
 * its start, and its position is set back to 0 afterwards.
 */
using System;


using System.IO;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("C544ACED-400C-4eed-A3DB-2F8EC72DC6B6")]
    public class StreamIn : IInAdaptor
    {

        internal Stream IncomingStream { get; set; }

        public StreamIn(Stream incomingStream)
        {
            IncomingStream = incomingStream;
        }

        /// <summary>
        /// The read starts at position 0 and the buffer is sized by Length.
        /// </summary>
        public byte[] ReadFromAdaptor()
        {
            // The length is cast to int, and the stream must support Length and Position.
            int size = (int)IncomingStream.Length;
            byte[] buffer = new byte[size];
            IncomingStream.Position = 0;
            int total = 0;
            int read;
            // Loops because a single Read can return fewer bytes than asked for; it stops when the
            // buffer is full or Read returns 0.
            while (total < size && (read = IncomingStream.Read(buffer, total, size - total)) > 0)
            {
                total += read;
            }
            // Rewinds so the same stream can be read again, by this adaptor or by its owner.
            IncomingStream.Position = 0;
            return buffer;
        }
    }
}
