/*
 * Encodes values into the packed binary format that BinaryReaderExtensions decodes. Each PackValue
 * writes a tag byte followed by its payload, and every method returns the number of bytes it wrote
 * so that callers can total sizes. Small ints and short strings fold their data into the tag byte,
 * while lengths and counts use a base-128 varint. Most methods call Reserve before writing.
 */
using System;
using System.Text;

namespace Sollavo.Core.Values.Proxy.Packing
{
    public static class BinaryWriterExtensions
    {
        /// <summary>
        /// Returns 1, the size of a tag, so callers can add it to payload sizes.
        /// </summary>
        public static int WritePackedValueType(this IBinaryWriter writer, PackedValueType type)
        {
            writer.Write((byte)type);

            return 1;
        }
        public static int WriteData(this IBinaryWriter writer, byte[] data)
        {
            writer.Write(data);
            return data.Length;
        }
        public static int WritePackedValueTypeAndData(this IBinaryWriter writer, PackedValueType type, byte[] data)
        {
            writer.Write((byte)type);
            writer.Write(data);
            return data.Length + 1;
        }

        /// <summary>
        /// Writes a varint byte length followed by the UTF-8 bytes. For example, "hé" is 3 bytes
        /// plus one length byte, returning 4. A null string writes only the uint.MaxValue length,
        /// which takes five varint bytes.
        /// </summary>
        public static int WriteString(this IBinaryWriter writer, string text)
        {
            if (text == null)
                return writer.Write7BitEncodedInt(UInt32.MaxValue);

            var stringBytes = Encoding.UTF8.GetBytes(text);
            var byteLen = stringBytes.Length;
            var bytesOut = byteLen;
            bytesOut += writer.Write7BitEncodedInt((uint)byteLen);
            writer.Write(stringBytes);
            return bytesOut;
        }
        
        /// <summary>
        /// Writes seven bits per byte, low group first, setting the high bit on every byte but the
        /// last. The value 300 writes 0xAC then 0x02 and returns 2.
        /// </summary>
        public static int Write7BitEncodedInt(this IBinaryWriter writer, uint value)
        {
            var numBytes = 1;
            while (value >= 0x80)
            {
                writer.Write((byte)(value | 0x80));
                value >>= 7;
                ++numBytes;
            }
            writer.Write((byte)value);
            return numBytes;
        }

        public static int PackValue(this IBinaryWriter writer, double value)
        {
            // Negative zero also compares equal here, so it is stored as DoubleZero and read back
            // as 0.0.
            if (value == 0.0)
            {
                writer.Reserve(1);
                return writer.WritePackedValueType(PackedValueType.DoubleZero);
            }


            writer.Reserve(9);
            // Writes the tag plus eight bytes from BitConverter, which the reader rebuilds with
            // Int64BitsToDouble.
            return writer.WritePackedValueTypeAndData(PackedValueType.Double, BitConverter.GetBytes(value));
        }

        public static int PackValue(this IBinaryWriter writer, int value)
        {
            // Compact form?
            if ((value & 0x3f) == value)
            {
                writer.Reserve(1);
                // it fits in 6 bits
                return writer.WritePackedValueType((PackedValueType)((byte)value | 0x40));
            }

            var bytes = 0;

            if (value < 0)
            {
                writer.Reserve(2);
                bytes = writer.WritePackedValueType(PackedValueType.NegativeInt);
                // Only the magnitude is written. For example, -200 becomes the NegativeInt tag
                // followed by the varint bytes 0xC8 0x01, three bytes in all.
                bytes += writer.Write7BitEncodedInt((uint)-value);
                return bytes;
            }

            writer.Reserve(2);
            bytes = writer.WritePackedValueType(PackedValueType.PositiveInt);
            bytes += writer.Write7BitEncodedInt((uint)value);

            return bytes;
        }

        public static int PackValue(this IBinaryWriter writer, bool value)
        {
            writer.Reserve(1);
            writer.WritePackedValueType(value ? PackedValueType.BoolTrue : PackedValueType.BoolFalse);
            return 1;
        }

        public static int PackValue(this IBinaryWriter writer, string value)
        {
            var stringBytes = Encoding.UTF8.GetBytes(value);
            var byteLen = stringBytes.Length;
            // Under 64 bytes, the tag byte is the length itself with top bits 00. So "abc" writes
            // 0x03 then its three bytes, and returns 4.
            if (byteLen < 64)
            {
                writer.Reserve(byteLen + 1);
                writer.WritePackedValueType((PackedValueType)(Byte)byteLen);
                writer.WriteData(stringBytes);
                return byteLen + 1;
            }
            writer.Reserve(byteLen + 2);
            writer.WritePackedValueType(PackedValueType.String);
            // From here byteLen also counts the varint length bytes, and the final + 1 adds the
            // tag, so a 100-byte string returns 102.
            byteLen += writer.Write7BitEncodedInt((uint)byteLen);
            writer.WriteData(stringBytes);
            return byteLen + 1;
        }

        public static int PackValue(this IBinaryWriter writer, Guid value)
        {
            writer.Reserve(17);
            writer.WritePackedValueType(PackedValueType.Guid);
            writer.WriteData(value.ToByteArray());
            return 17;
        }

        public static int PackValue(this IBinaryWriter writer, DateTime value)
        {
            writer.Reserve(9);
            writer.WritePackedValueType(PackedValueType.DateTime);
            // ToBinary keeps the Kind, and the reader restores it with FromBinary.
            writer.Write(value.ToBinary());
            return 9;
        }

        public static int PackValue(this IBinaryWriter writer, decimal value)
        {
            writer.Reserve(17);
            writer.WritePackedValueType(PackedValueType.Decimal);
            // The fixed 17 counts the tag plus the 16 bytes a decimal takes.
            writer.Write(value);
            return 17;
        }

        public static int PackValue(this IBinaryWriter writer, byte[] value)
        {
            var bytes = value.Length;
            writer.Reserve(bytes + 2);
            writer.WritePackedValueType(PackedValueType.ByteArray);
            bytes += writer.Write7BitEncodedInt((UInt32)bytes);
            writer.Write(value);
            return bytes + 1;
        }

        /// <summary>
        /// Only Empty, Unset and Sentinal have tags; any other kind throws after Reserve has
        /// already been called.
        /// </summary>
        public static int PackSpecialValue(this IBinaryWriter writer, VariantTypeNum typeNum)
        {
            writer.Reserve(1);
            switch (typeNum)
            {
                case VariantTypeNum.Empty:
                    return writer.WritePackedValueType(PackedValueType.Empty);
                case VariantTypeNum.Unset:
                    return writer.WritePackedValueType(PackedValueType.Unset);

                    case VariantTypeNum.Sentinal:
                    return writer.WritePackedValueType(PackedValueType.Sentinal);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

}
