/*
 * Reads little-endian primitive values from a caller-supplied byte array, starting at a given
 * offset and moving forward one cursor per read. Every read advances _offset by the number of
 * bytes it consumes, so calls must be made in the same order and with the same types the bytes
 * were written in. Reading past the end of the array raises the runtime's index exception, and the
 * cursor may already have moved.
 */
namespace Sollavo.Core.Values.Proxy.Implementation.ByteArray
{
    using Sollavo.Core.Values.Proxy.Packing;
    using System;

    /// <summary>
    /// Allows for byte sequence to be converted into a binary reader.
    /// </summary>
    public class ByteArrayBinaryReader : IBinaryReader
    {
        byte[] _bytes;
        /// <summary>
        /// Index of the next unread byte; shared by all read methods and changed only by them and
        /// by Reset.
        /// </summary>
        int _offset;

        public ByteArrayBinaryReader(byte[] bytes, int offset)
        {
            this.Reset(bytes, offset);
        }
        
        /// <summary>
        /// Lets one reader instance be pointed at a different array or position; the array is kept
        /// by reference, not copied.
        /// </summary>
        public void Reset(byte[] bytes, int offset)
        {
            this._bytes = bytes;
            this._offset = offset;
        }

        public bool ReadBool()
        {
            // Any non-zero byte reads as true, not just 1.
            return this._bytes[this._offset++] != 0;
        }

        public byte ReadByte()
        {
            return this._bytes[this._offset++];
        }

        public byte[] ReadBytes(int count)
        {
            var newBuffer = new byte[count];
            System.Array.Copy(this._bytes, this._offset, newBuffer, 0, count);
            this._offset += count;
            return newBuffer;
        }

        /// <summary>
        /// Returns the whole underlying array with no copy and hands back the start position
        /// through offset; the caller must limit itself to count bytes from there. The cursor skips
        /// those bytes without checking that they exist.
        /// </summary>
        public byte[] ViewBytes(int count, out int offset)
        {
            offset = this._offset;            
            this._offset += count;
            return this._bytes;
        }

        public uint ReadUInt32()
        {
            // Lowest byte first: bytes 01 02 00 00 give 0x0201 = 513. The OR is done in int, so a
            // top byte of 0x80 or more gives a negative int that the uint cast reinterprets
            // unchanged.
            return (uint)((this._bytes[this._offset++] | (this._bytes[this._offset++] << 8)
                        | (this._bytes[this._offset++] << 16) | (this._bytes[this._offset++] << 24)));
        }

        public ulong ReadUInt64()
        {
            return ((ulong)this._bytes[this._offset++] | ((ulong)this._bytes[this._offset++] << 8)
                | ((ulong)this._bytes[this._offset++] << 16) | ((ulong)this._bytes[this._offset++] << 24)
                | ((ulong)this._bytes[this._offset++] << 32) | ((ulong)this._bytes[this._offset++] << 40)
                | ((ulong)this._bytes[this._offset++] << 48) | ((ulong)this._bytes[this._offset++] << 56));
        }

        public ushort ReadUInt16()
        {
            return (ushort)((this._bytes[this._offset++] | (this._bytes[this._offset++] << 8)));
        }

        public int ReadInt32()
        {
            // Same byte order as ReadUInt32; a top byte of 0x80 or more yields a negative result,
            // e.g. FF FF FF FF reads as -1.
            return (int)((this._bytes[this._offset++] | (this._bytes[this._offset++] << 8)
                        | (this._bytes[this._offset++] << 16) | (this._bytes[this._offset++] << 24)));
        }

        public long ReadInt64()
        {
            return (long)(((ulong)this._bytes[this._offset++] | ((ulong)this._bytes[this._offset++] << 8)
                | ((ulong)this._bytes[this._offset++] << 16) | ((ulong)this._bytes[this._offset++] << 24)
                | ((ulong)this._bytes[this._offset++] << 32) | ((ulong)this._bytes[this._offset++] << 40)
                | ((ulong)this._bytes[this._offset++] << 48) | ((ulong)this._bytes[this._offset++] << 56)));
        }

        public short ReadInt16()
        {
            return (short)((this._bytes[this._offset++] | (this._bytes[this._offset++] << 8)));
        }

        public decimal ReadDecimal()
        {
            // Reads the four 32-bit parts in the order decimal.GetBits produces them, which is the
            // order ByteArrayBinaryWriter.Write(decimal) stores them.
            int[] values = { this.ReadInt32(), this.ReadInt32(), this.ReadInt32(), this.ReadInt32() };
            return new decimal(values);
        }

        public override string ToString()
        {
            // Reads the byte at the cursor, so it throws once the cursor sits at or past the end
            // of the array.
            return "Length = {0}  Offset = {1}  NextByte = {2}".FormatWith(this._bytes.Length, this._offset, (int)this._bytes[this._offset]);
        }

    }
}
