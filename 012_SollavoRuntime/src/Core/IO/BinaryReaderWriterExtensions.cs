using System;
using System.IO;
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values.Proxy.Packing;
using Sollavo.Runtime.Calculation.Values.Services;
using Sollavo.Runtime.Values.Proxy.Packing;

namespace Sollavo.Core.IO
{
    /// <summary>
    /// The 7-bit integer and nullable string forms of the binary formats, and packed values with
    /// references.
    /// </summary>
    public static class BinaryReaderWriterExtensions
    {
        public static int Write7BitEncodedUInt(this BinaryWriter writer, uint value)
        {
            int size = 1;
            while (value >= 0x80)
            {
                writer.Write((byte)(value | 0x80));
                value >>= 7;
                size++;
            }
            writer.Write((byte)value);
            return size;
        }

        public static uint Read7BitEncodedUInt(this BinaryReader reader)
        {
            uint result = 0;
            for (int shift = 0; shift < 35; shift += 7)
            {
                byte b = reader.ReadByte();
                result |= (uint)(b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                    return result;
            }
            throw new FormatException("Bad 7-bit encoded integer.");
        }

        public static bool ReadBool(this BinaryReader reader)
        {
            return reader.ReadBoolean();
        }

        /// <summary>
        /// A flag byte, then the string when there is one.
        /// </summary>
        public static void WriteStringOrNull(this BinaryWriter writer, string value)
        {
            writer.Write(value != null);
            if (value != null)
                writer.Write(value);
        }

        public static string ReadNullableString(this BinaryReader reader)
        {
            return reader.ReadBoolean() ? reader.ReadString() : null;
        }

        /// <summary>
        /// Reads one packed value; the kinds that the plain packed format lacks (references) are
        /// handed to readSpecial. The reader must be a packed-value reader over a seekable stream.
        /// </summary>
        public static CalcValue UnpackRuntimeValue(this BinaryReader reader, IArrayCreator arrayCreator,
            Func<BinaryReader, PackedValueType, CalcValue> readSpecial)
        {
            var type = (PackedValueType)reader.ReadByte();
            if (type == PackedValueType.Reference)
                return readSpecial(reader, type);
            reader.BaseStream.Seek(-1, SeekOrigin.Current);
            return ((IBinaryReader)reader).UnpackRuntimeValue<CalcValue>();
        }
    }
}
