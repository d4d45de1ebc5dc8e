/*
 * Wraps a COM IStream as a .NET Stream, so managed code can read, write and seek a stream that a
 * COM client owns. Each member calls one IStream method. Read and Seek allocate a small unmanaged
 * buffer to receive the byte count or the new position, and free it in finally even when the call
 * throws. Length comes from Stat, and Position is built on Seek.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace FenteDor.Interop.Core
{
    /// <summary>
    /// A Stream over a COM IStream that a COM client hands in. Disposing the adapter leaves the
    /// IStream to its owner.
    /// </summary>
    public class StreamAdapter : Stream
    {
        /// <summary>
        /// Tells Stat to leave out the element name, so no name string is allocated that would need
        /// freeing.
        /// </summary>
        private const int STATFLAG_NONAME = 1;
        private IStream _stream;

        public StreamAdapter(IStream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            _stream = stream;
        }

        public override bool CanRead
        {
            // The capability flags report true without asking the IStream.
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override long Length
        {
            get
            {
                System.Runtime.InteropServices.ComTypes.STATSTG stat;
                _stream.Stat(out stat, STATFLAG_NONAME);
                return stat.cbSize;
            }
        }

        public override long Position
        {
            get { return Seek(0, SeekOrigin.Current); }
            set { Seek(value, SeekOrigin.Begin); }
        }

        public override void Flush()
        {
            // 0 is the default commit flag.
            _stream.Commit(0);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            // When offset is 0, the read goes straight into the caller's buffer. Otherwise it goes
            // into a temporary array of count bytes and is copied afterwards. For example, offset
            // 10 with count 4 fills buffer[10] to buffer[13].
            byte[] data = offset == 0 ? buffer : new byte[count];
            IntPtr read = Marshal.AllocHGlobal(sizeof(int));
            try
            {
                _stream.Read(data, count, read);
                // n can be less than count, and it is 0 at the end of the stream.
                int n = Marshal.ReadInt32(read);
                if (data != buffer)
                {
                    Array.Copy(data, 0, buffer, offset, n);
                }
                return n;
            }
            finally
            {
                Marshal.FreeHGlobal(read);
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            byte[] data = buffer;
            if (offset != 0)
            {
                data = new byte[count];
                Array.Copy(buffer, offset, data, 0, count);
            }
            // IntPtr.Zero asks IStream not to report how many bytes were written.
            _stream.Write(data, count, IntPtr.Zero);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            IntPtr position = Marshal.AllocHGlobal(sizeof(long));
            try
            {
                // SeekOrigin's Begin, Current and End have STREAM_SEEK_SET, _CUR and _END's values.
                _stream.Seek(offset, (int)origin, position);
                // The value returned is the new position measured from the start, which is what
                // Position reads.
                return Marshal.ReadInt64(position);
            }
            finally
            {
                Marshal.FreeHGlobal(position);
            }
        }

        public override void SetLength(long value)
        {
            _stream.SetSize(value);
        }
    }
}
