/*
 * Reads runtime values back from the compact packed byte format, and writes the runtime error kind
 * into it. UnpackRuntimeValue reads one tag byte. It either finds a named PackedValueType or
 * decodes the byte itself as a small error, short string or small integer. Container tags recurse
 * into the same method, so lists, enhanced values and app-defined values are read depth-first. The
 * writer visitor adds error values to the core packed writer and refuses the other runtime kinds.
 */
namespace Sollavo.Runtime.Values.Proxy.Packing
{
    using System;
    using System.Collections.Generic;

    using Sollavo.Core.Values.Proxy;
    using Sollavo.Core.Values.Proxy.Packing;
    using Sollavo.Runtime.Reference;

    public static class RuntimeBinaryReaderExtensions
    {
        public static TValue UnpackRuntimeValue<TValue>(this IBinaryReader reader)
            where TValue : class
        {
            // The whole byte is kept because, when no named tag matches, its bits carry the value
            // itself.
            var b = reader.ReadByte();
            var ePackingType = (PackedValueType)b;
            switch (ePackingType)
            {
                case PackedValueType.PositiveInt: // Non Zero positive integer.
                    // The magnitude follows as a 7-bit encoded integer. NegativeInt stores the
                    // positive magnitude, which is negated here.
                    return ValueProxy<TValue>.Create((int)reader.Read7BitEncodedInt());
                case PackedValueType.NegativeInt:
                    return ValueProxy<TValue>.Create(-(int)reader.Read7BitEncodedInt());
                case PackedValueType.Guid:
                    return ValueProxy<TValue>.Create(reader.UnpackGuid());
                case PackedValueType.String:
                    // Long strings store a byte count, not a character count. That many UTF-8
                    // bytes are then decoded from the buffer at the offset ViewBytes returns.
                    var count = (int)reader.Read7BitEncodedInt();
                    var buf = reader.ViewBytes(count, out int offset);
                    return ValueProxy<TValue>.Create(System.Text.Encoding.UTF8.GetString(buf, offset, count));
                case PackedValueType.ByteArray:
                    return ValueProxy<TValue>.Create(reader.ReadBytes((int)reader.Read7BitEncodedInt()));
                case PackedValueType.IntegerZero:
                    return ValueProxy<TValue>.IntegerZero;
                case PackedValueType.Empty:
                    return ValueProxy<TValue>.EmptyValue;
                case PackedValueType.Unset:
                    return ValueProxy<TValue>.UnsetValue;
                case PackedValueType.BoolFalse:
                    return ValueProxy<TValue>.False;
                case PackedValueType.BoolTrue:
                    return ValueProxy<TValue>.True;
                case PackedValueType.DoubleZero:
                    return ValueProxy<TValue>.DoubleZero;
                case PackedValueType.Sentinal:
                    return ValueProxy<TValue>.SentinalValue;
                case PackedValueType.Double:
                    // The double is rebuilt from its raw 64-bit pattern, so NaN and negative zero
                    // come back bit for bit.
                    return ValueProxy<TValue>.Create(BitConverter.Int64BitsToDouble(reader.ReadInt64()));
                case PackedValueType.Decimal:
                    return ValueProxy<TValue>.Create(reader.ReadDecimal());
                case PackedValueType.DateTime:
                    // FromBinary restores the ticks together with the DateTime kind.
                    return ValueProxy<TValue>.Create(DateTime.FromBinary(reader.ReadInt64()));
                case PackedValueType.ValueList:
                    return ValueProxy<TValue>.CreateFromList(ExtractRuntimeValueList<TValue>(reader));
                case PackedValueType.AppDefinedValue:
                    return ValueProxy<TValue>.Create(ExtractAppDefinedValue<TValue>(reader));
                case PackedValueType.EnhancedValue:
                    return ValueProxy<TValue>.Create(ExtractEnhancedValue<TValue>(reader));
                default:
                    break;
            }

            // These checks run only when no named tag matched. A high nibble of 0xE carries an
            // error code in the low nibble, so 0xE3 gives error 3. Top bits 00 give a string of up
            // to 63 UTF-8 bytes, and top bits 01 give an integer from 0 to 63, so 0x45 gives 5.
            // Any other byte throws.
            if ((b & 0xF0) == 0xE0)
            {
                return RuntimeValueProxy<TValue>.Proxy.CreateValue((CalcValueError)(b & 0xF));
            }
            if ((b & 0xc0) == 0x00)
            {
                var numchars = b & 0x3F;
                var bytes = reader.ViewBytes(numchars, out int offset);
                return ValueProxy<TValue>.Create(System.Text.Encoding.UTF8.GetString(bytes, offset, numchars));
            }
            if ((b & 0xC0) == 0x40)
            {
                return ValueProxy<TValue>.Create(b & 0x3F);
            }
            throw new ArgumentOutOfRangeException();
        }

        private static EnhancedValue<TValue> ExtractEnhancedValue<TValue>(IBinaryReader reader)
            where TValue : class
        {
            // The main value is read before the extra data; reading them in the other order would
            // swap them.
            var firstItem = UnpackRuntimeValue<TValue>(reader);
            var secondItem = UnpackRuntimeValue<TValue>(reader);

            return new EnhancedValue<TValue>(firstItem, secondItem);
        }

        private static AppDefinedValue<TValue> ExtractAppDefinedValue<TValue>(IBinaryReader reader)
            where TValue : class
        {
            // The application type number comes before the wrapped value.
            var typeNum = (int)reader.Read7BitEncodedInt();
            var value = UnpackRuntimeValue<TValue>(reader);
            return new AppDefinedValue<TValue>(typeNum, value);
        }

        public static IEnumerable<TValue> ExtractRuntimeValueList<TValue>(IBinaryReader reader)
            where TValue : class
        {
            // Items are read eagerly into a list, so the reader has consumed the whole list by the
            // time this returns.
            var count = (int)reader.Read7BitEncodedInt();
            var ret = new List<TValue>();
            for (var i = 0; i < count; i++)
            {
                var item = UnpackRuntimeValue<TValue>(reader);
                ret.Add(item);
            }

            return ret;
        }

        public static IEnumerable<KeyValuePair<string, TValue>> ExtractRuntimeKeyValueList<TValue>(IBinaryReader reader, IRuntimeValueProxy<TValue> proxy)
            where TValue : class
        {
            var count = (int)reader.Read7BitEncodedInt();
            var ret = new List<KeyValuePair<string, TValue>>();
            for (var i = 0; i < count; i++)
            {
                // Each entry is a 7-bit byte count, then that many UTF-8 key bytes, then one
                // packed value.
                var numchars = (int)reader.Read7BitEncodedInt();
                var bytes = reader.ViewBytes(numchars, out int offset);
                var key = System.Text.Encoding.UTF8.GetString(bytes, offset, numchars);
                var item = UnpackRuntimeValue<TValue>(reader);
                ret.Add(new KeyValuePair<string, TValue>(key, item));
            }

            return ret;
        }
    }

    public class RuntimePackedWriterVisitor<TValue> : PackedWriterVisitor<TValue>
                                                    , IRuntimeValueVisitor<IBinaryWriter, TValue, int>
        where TValue : class
    {
        public int Visit(IBinaryWriter writer, CalcValueError value)
        {
            // One byte is reserved, and the error code is ORed with 0xE0 to give a byte that the
            // reader's high-nibble check turns back into an error; error 3 is written as 0xE3.
            writer.Reserve(1);
            return writer.WritePackedValueType((PackedValueType)(byte)((int)value | 0xE0));
        }

        /// <summary>
        /// References, lambdas and reflected references have no packed form that the reader takes
        /// back; a writer that can store references overrides these.
        /// </summary>
        public virtual int Visit(IBinaryWriter writer, IReference value)
        {
            throw new NotSupportedException("A reference cannot be packed by this writer.");
        }

        public virtual int Visit(IBinaryWriter writer, RuntimeLambda<TValue> value)
        {
            throw new NotSupportedException("A lambda cannot be packed.");
        }

        public virtual int VisitReflected(IBinaryWriter writer, TValue value)
        {
            throw new NotSupportedException("A reflected reference cannot be packed by this writer.");
        }
    }
}
