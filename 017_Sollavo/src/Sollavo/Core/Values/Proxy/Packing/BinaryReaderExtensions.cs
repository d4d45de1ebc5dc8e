/*
 * Decodes the packed binary value format. UnpackValue reads one tag byte, decodes the payload that
 * tag selects and hands the result to a visitor, so a single decoder serves every consumer.
 * ExtractValue pairs UnpackValue with a DuplicatingVisitor to build values, and the list readers
 * call it once per element. This is how lists, enhanced values and app-defined values nest.
 * Lengths and counts are base-128 varints, low group first, as BinaryWriterExtensions writes them.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Sollavo.Core.Values.Proxy.Packing
{
    public static class BinaryReaderExtensions
    {
        /// <summary>
        /// Consumes a varint without decoding it, by reading bytes until one has its high bit
        /// clear.
        /// </summary>
        public static void Skip7BitEncodedInt(this IBinaryReader reader)
        {
            int i;
            do
            {
                i = reader.ReadByte();
            } while ((i & 0x80) != 0);
        }
        /// <summary>
        /// Each byte adds its low seven bits above the bits already read, low group first. The
        /// bytes 0xAC 0x02 give 0x2C + (2 &lt;&lt; 7) = 300.
        /// </summary>
        public static uint Read7BitEncodedInt(this IBinaryReader reader)
        {
            byte curByte;
            int result = 0;
            int shift = 0;

            do
            {
                curByte = reader.ReadByte();
                result |= (curByte & 0x7f) << shift;
                shift += 7;
            } while ((curByte & 0x80) != 0);

            return (uint)result;
        }

        /// <summary>
        /// Reads a string whose byte length is already known, as for short strings that carry their
        /// length in the tag byte. The offset from ViewBytes is honored, so an implementation may
        /// return a shared buffer rather than a fresh array.
        /// </summary>
        public static string ReadString(this IBinaryReader reader, int strByteLen)
        {
            int dataStart;
            byte[] stringData = reader.ViewBytes(strByteLen, out dataStart);
            return Encoding.UTF8.GetString(stringData, dataStart, strByteLen);
        }
        public static string ReadString(this IBinaryReader reader)
        {
            uint uStrLen = reader.Read7BitEncodedInt();
            // A length of uint.MaxValue is the marker that WriteString writes for a null string.
            if (uStrLen == uint.MaxValue)
                return null;

            int strLen = (int)uStrLen;
            int dataStart;
            byte[] stringData = reader.ViewBytes(strLen, out dataStart);
            return Encoding.UTF8.GetString(stringData, dataStart, strLen);
        }

        public static Guid UnpackGuid(this IBinaryReader reader)
        {
            // Fields are read in Guid constructor order: one Int32, two Int16s, then eight bytes.
            // With a little-endian reader this matches the Guid.ToByteArray layout that PackValue
            // writes.
            var guid = new Guid(reader.ReadInt32(), reader.ReadInt16(), reader.ReadInt16(), reader.ReadByte(),
                reader.ReadByte(), reader.ReadByte(), reader.ReadByte(), reader.ReadByte(), reader.ReadByte(),
                reader.ReadByte(), reader.ReadByte());
            return guid;
        }

        public static TResult UnpackValue<TContext, TValue, TResult>(this IBinaryReader reader, TContext context, IValueVisitor<TContext, TValue, TResult> visitor)
        {
            var valueType = reader.ReadByte();
            int strLen;

            switch ((PackedValueType)valueType)
            {
                case PackedValueType.Empty:
                    return visitor.VisitSpecial(context, VariantTypeNum.Empty);

                case PackedValueType.Unset:
                    return visitor.VisitSpecial(context, VariantTypeNum.Unset);

                case PackedValueType.Sentinal:
                    return visitor.VisitSpecial(context, VariantTypeNum.Sentinal);

                case PackedValueType.DoubleZero:
                    return visitor.Visit(context, 0.0);

                case PackedValueType.Double:
                    return visitor.Visit(context, BitConverter.Int64BitsToDouble(reader.ReadInt64()));

                case PackedValueType.Decimal:
                    return visitor.Visit(context, reader.ReadDecimal());

                case PackedValueType.PositiveInt:
                    return visitor.Visit(context, (int)reader.Read7BitEncodedInt());

                case PackedValueType.NegativeInt:
                    // The writer stores only the magnitude, so a varint of 200 here yields -200.
                    return visitor.Visit(context, -((int)reader.Read7BitEncodedInt()));

                case PackedValueType.BoolFalse:
                    return visitor.Visit(context, false);

                case PackedValueType.BoolTrue:
                    return visitor.Visit(context, true);

                case PackedValueType.Guid:
                    return visitor.Visit(context, reader.UnpackGuid());

                case PackedValueType.String:
                    return visitor.Visit(context, reader.ReadString());

                case PackedValueType.DateTime:
                    return visitor.Visit(context, DateTime.FromBinary(reader.ReadInt64()));

                case PackedValueType.ByteArray:
                    return visitor.Visit(context, reader.ReadBytes((int)reader.Read7BitEncodedInt()));
                
                case PackedValueType.ValueList:
                    return visitor.Visit(context, ExtractValueList<TValue>(reader));

                case PackedValueType.EnhancedValue:
                    // Value then extra data, as PackedWriterVisitor writes them.
                    var value = ExtractValue<TValue>(reader);
                    return visitor.Visit(context, new EnhancedValue<TValue>(value, ExtractValue<TValue>(reader)));

                case PackedValueType.AppDefinedValue:
                    var appTypeNum = (int)reader.Read7BitEncodedInt();
                    return visitor.Visit(context, new AppDefinedValue<TValue>(appTypeNum, ExtractValue<TValue>(reader)));

                default:
                    // Tags not named above carry their data in the tag byte itself, and named tags
                    // are matched first. Top bits 00 mean a string of up to 63 bytes, with the
                    // length in the low six bits. For example, 0x03 is followed by three bytes of
                    // text.
                    if ((valueType & 0xC0) == 0)
                    {
                        // Short String
                        strLen = valueType & 0x3f;
                        return visitor.Visit(context, reader.ReadString(strLen));
                    }
                    // Top bits 01 mean an int from 0 to 63 held in the low six bits, so 0x45
                    // yields 5.
                    if ((valueType & 0xC0) == 0x40)
                        return visitor.Visit(context, (valueType & 0x3f)); // Small int
                    // Any other byte, one with top bits 10 or 11 that matches no named tag, is not
                    // a valid encoding.
                    throw new ArgumentOutOfRangeException();
            }

        }

        /// <summary>
        /// Reads a varint count of pairs, each pair a length-prefixed key string followed by a
        /// packed value. The reader advances only as the sequence is enumerated.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, TValue>> ExtractKeyValueList<TValue>(IBinaryReader reader,
            IValueProxy<TValue> proxy)
        {
            var count = (int)reader.Read7BitEncodedInt();
            for (var i = 0; i < count; ++i)
            {
                var key = reader.ReadString();
                var value = ExtractValue<TValue>(reader);
                yield return new KeyValuePair<string, TValue>(key, value);
            }
        }

        /// <summary>
        /// UnusedType.UnusedValue only fills the context argument. The DuplicatingVisitor supplies
        /// the TValue result for each kind that UnpackValue decodes.
        /// </summary>
        public static TValue ExtractValue<TValue>(IBinaryReader reader)
        {
            var duplicator = new DuplicatingVisitor<TValue, TValue>();
            return reader.UnpackValue<UnusedType, TValue, TValue>(UnusedType.UnusedValue, duplicator);
        }

        /// <summary>
        /// This is an iterator, so each element is read only when it is enumerated. The caller must
        /// enumerate it once and completely before anything else reads from the reader; otherwise
        /// elements are read from the wrong position.
        /// </summary>
        public static IEnumerable<TValue> ExtractValueList<TValue>(IBinaryReader reader)
        {
            var count = (int)reader.Read7BitEncodedInt();
            for (var i = 0; i < count; ++i)
            {
                yield return ExtractValue<TValue>(reader);
            }
        }
    }
}
