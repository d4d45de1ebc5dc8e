/*
 * Serializes primitive values into a growable byte array in little-endian order, mirroring
 * ByteArrayBinaryReader. Each Write calls Ensure for the bytes it needs, then stores them at
 * _offset and advances it. The Buffer property trims the array to the written length and returns
 * it, so written data is only ever read through Buffer.
 */
namespace Sollavo.Core.Values.Proxy.Implementation.ByteArray
{
    using Sollavo.Core.Values.Proxy.Packing;
    using System;

    /// <summary>
    /// Allows for byte sequence from the binary writer.
    /// </summary>
    public class ByteArrayBinaryWriter : IBinaryWriter
    {
        /// <summary>
        /// Smallest array allocated on the first Ensure call.
        /// </summary>
        private const int StartBufferSize = 10;
        private byte[] _buffer;
        private int _offset;

        /// <summary>
        /// The returned array is the writer's own, not a copy. After trimming, its length equals
        /// _offset, so any later Write makes Ensure allocate a new array, and arrays already handed
        /// out are not changed. With nothing written yet, a fresh empty array is returned and
        /// nothing is stored.
        /// </summary>
        public byte[] Buffer
        {
            get
            {
                if (this._buffer == null)
                {
                    return new byte[0];
                }

                // Example: 10-byte array with 4 bytes written becomes a new 4-byte array that
                // replaces _buffer.
                if (this._buffer.Length > this._offset)
                {
                    var newBuffer = new byte[this._offset];
                    Array.Copy(this._buffer, newBuffer, this._offset);
                    this._buffer = newBuffer;
                }

                return this._buffer;
            }
        }


        /// <summary>
        /// Grows the array so at least room more bytes fit after _offset.
        /// </summary>
        public void Ensure(int room)
        {
            // If we are null, allocate a fresh buffer at least the size we need
            if (this._buffer == null)
            {
                this._buffer = new byte[Math.Max(room, StartBufferSize)];
                return;
            }

            // If we don't have enough room, then allocate a new buffer.
            if (this._offset + room > this._buffer.Length)
            {
                // Limit buffer increase
                if (room < (this._buffer.Length / 2))
                {
                    room = this._buffer.Length / 2;
                }

                // Sized from _offset rather than the old length; all old bytes are copied,
                // including any past _offset.
                var newBuffer = new byte[this._offset + room];
                this._buffer.CopyTo(newBuffer, 0);
                this._buffer = newBuffer;
            }
        }

        /// <summary>
        /// Only makes space ahead of time; it does not move _offset or write anything.
        /// </summary>
        public void Reserve(int size)
        {
            this.Ensure(size);
        }

        public void Write(bool value)
        {
            this.Ensure(1);
            this._buffer[this._offset] = value ? (byte)1 : (byte)0;
            this._offset++;
        }


        public void Write(byte value)
        {
            this.Ensure(1);
            this._buffer[this._offset++] = value;
        }

        public void Write(byte[] value)
        {
            // Writes the raw bytes with no length prefix, so the reader must already know the
            // count.
            this.Ensure(value.Length);
            value.CopyTo(this._buffer, this._offset);
            this._offset += value.Length;
        }


        /// <summary>
        /// Lowest byte first; the same layout serves the signed overloads, where shifts of a
        /// negative value keep the two's-complement bytes, so -1 becomes FF FF FF FF.
        /// </summary>
        public void Write(uint value)
        {
            this.Ensure(4);
            this._buffer[this._offset++] = (byte)value;
            this._buffer[this._offset++] = (byte)(value >> 8);
            this._buffer[this._offset++] = (byte)(value >> 16);
            this._buffer[this._offset++] = (byte)(value >> 24);
        }


        public void Write(ulong value)
        {
            this.Ensure(8);
            this._buffer[this._offset++] = (byte)value;
            this._buffer[this._offset++] = (byte)(value >> 8);
            this._buffer[this._offset++] = (byte)(value >> 16);
            this._buffer[this._offset++] = (byte)(value >> 24);
            this._buffer[this._offset++] = (byte)(value >> 32);
            this._buffer[this._offset++] = (byte)(value >> 40);
            this._buffer[this._offset++] = (byte)(value >> 48);
            this._buffer[this._offset++] = (byte)(value >> 56);
        }


        public void Write(ushort value)
        {
            this.Ensure(2);
            this._buffer[this._offset++] = (byte)value;
            this._buffer[this._offset++] = (byte)(value >> 8);
        }


        public void Write(int value)
        {
            this.Ensure(4);
            this._buffer[this._offset++] = (byte)value;
            this._buffer[this._offset++] = (byte)(value >> 8);
            this._buffer[this._offset++] = (byte)(value >> 16);
            this._buffer[this._offset++] = (byte)(value >> 24);
        }


        public void Write(long value)
        {
            this.Ensure(8);
            this._buffer[this._offset++] = (byte)value;
            this._buffer[this._offset++] = (byte)(value >> 8);
            this._buffer[this._offset++] = (byte)(value >> 16);
            this._buffer[this._offset++] = (byte)(value >> 24);
            this._buffer[this._offset++] = (byte)(value >> 32);
            this._buffer[this._offset++] = (byte)(value >> 40);
            this._buffer[this._offset++] = (byte)(value >> 48);
            this._buffer[this._offset++] = (byte)(value >> 56);
        }


        public void Write(short value)
        {
            this.Ensure(2);
            this._buffer[this._offset++] = (byte)value;
            this._buffer[this._offset++] = (byte)(value >> 8);
        }


        public void Write(decimal value)
        {
            this.Ensure(16);
            // GetBits returns four ints; each is stored as four little-endian bytes, 16 in total,
            // matching what ReadDecimal rebuilds.
            int[] quadruple = decimal.GetBits(value);
            this._buffer[this._offset++] = (byte)quadruple[0];
            this._buffer[this._offset++] = (byte)(quadruple[0] >> 8);
            this._buffer[this._offset++] = (byte)(quadruple[0] >> 16);
            this._buffer[this._offset++] = (byte)(quadruple[0] >> 24);
            this._buffer[this._offset++] = (byte)quadruple[1];
            this._buffer[this._offset++] = (byte)(quadruple[1] >> 8);
            this._buffer[this._offset++] = (byte)(quadruple[1] >> 16);
            this._buffer[this._offset++] = (byte)(quadruple[1] >> 24);
            this._buffer[this._offset++] = (byte)(quadruple[2]);
            this._buffer[this._offset++] = (byte)(quadruple[2] >> 8);
            this._buffer[this._offset++] = (byte)(quadruple[2] >> 16);
            this._buffer[this._offset++] = (byte)(quadruple[2] >> 24);
            this._buffer[this._offset++] = (byte)(quadruple[3]);
            this._buffer[this._offset++] = (byte)(quadruple[3] >> 8);
            this._buffer[this._offset++] = (byte)(quadruple[3] >> 16);
            this._buffer[this._offset++] = (byte)(quadruple[3] >> 24);

        }

        /// <summary>
        /// Shows the last byte written, or &lt;NULL&gt; when _offset is zero.
        /// </summary>
        public override string ToString()
        {
            return "Length = {0}  Offset = {1}  LastByte = {2}".FormatWith(this._buffer.Length, this._offset, this._offset <= 0 ? "<NULL>" : this._buffer[this._offset - 1].ToString());
        }

    }
}
