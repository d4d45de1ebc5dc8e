/*
 * Writes any value into the packed binary format by sending each kind to the matching
 * BinaryWriterExtensions method, and returns the number of bytes written. Lists, enhanced values
 * and app-defined values write their tag and header here. They then pass each inner value back
 * through ValueProxy<TValue>.Accept with this visitor, so nesting recurses and the byte counts add
 * up.
 */
using System.Collections.Generic;

namespace Sollavo.Core.Values.Proxy.Packing
{
    public class PackedWriterVisitor<TValue> : IValueVisitor<IBinaryWriter, TValue, int>
    {
        #region IValueVisitor<IBinaryWriter,TValue,int> Members

        int IValueVisitor<IBinaryWriter, TValue, int>.VisitSpecial(IBinaryWriter writer, VariantTypeNum typeNum)
        {
            return writer.PackSpecialValue(typeNum);
        }

        int IValueVisitor<IBinaryWriter, TValue, int>.Visit(IBinaryWriter writer, double value)
        {
            return writer.PackValue(value);
        }

        int IValueVisitor<IBinaryWriter, TValue, int>.Visit(IBinaryWriter writer, int value)
        {
            return writer.PackValue(value);
        }

        int IValueVisitor<IBinaryWriter, TValue, int>.Visit(IBinaryWriter writer, string value)
        {
            return writer.PackValue(value);
        }

        int IValueVisitor<IBinaryWriter, TValue, int>.Visit(IBinaryWriter writer, bool value)
        {
            return writer.PackValue(value);
        }

        int IValueVisitor<IBinaryWriter, TValue, int>.Visit(IBinaryWriter writer, System.Guid value)
        {
            return writer.PackValue(value);
        }

        int IValueVisitor<IBinaryWriter, TValue, int>.Visit(IBinaryWriter writer, System.DateTime value)
        {
            return writer.PackValue(value);
        }

        int IValueVisitor<IBinaryWriter, TValue, int>.Visit(IBinaryWriter writer, IEnumerable<TValue> valueList)
        {
            int count;
            // The count must be known before any element is written, because the reader takes it
            // from the varint that is written first.
            var valueEnum = valueList.ToCountedEnumerable(out count);
            writer.WritePackedValueType(PackedValueType.ValueList);
            // The + 1 counts the tag byte written above.
            var wroteBytes = writer.Write7BitEncodedInt((uint)count) + 1;

            foreach (var value in valueEnum)
            {
                // Each element is a complete packed value with its own tag.
                wroteBytes += ValueProxy<TValue>.Accept(writer, value, this);
            }

            return wroteBytes;
        }

        int IValueVisitor<IBinaryWriter, TValue, int>.Visit(IBinaryWriter writer,
            EnhancedValue<TValue> value)
        {
            writer.WritePackedValueType(PackedValueType.EnhancedValue);
            // Writes Value and then ExtraData, the order in which UnpackValue reads them back; the
            // + 1 counts the tag.
            return ValueProxy<TValue>.Accept(writer, value.Value, this) + ValueProxy<TValue>.Accept(writer, value.ExtraData, this) + 1;
        }

        int IValueVisitor<IBinaryWriter, TValue, int>.Visit(IBinaryWriter writer,
            AppDefinedValue<TValue> value)
        {
            writer.WritePackedValueType(PackedValueType.AppDefinedValue);
            // The app type number goes out as a varint ahead of the wrapped value, matching the
            // reader.
            return writer.Write7BitEncodedInt((uint)value.AppTypeNum) + ValueProxy<TValue>.Accept(writer, value.Value, this) + 1;
        }

        int IValueVisitor<IBinaryWriter, TValue, int>.Visit(IBinaryWriter writer, byte[] value)
        {
            return writer.PackValue(value);
        }

        int IValueVisitor<IBinaryWriter, TValue, int>.Visit(IBinaryWriter writer, decimal value)
        {
            return writer.PackValue(value);
        }

        #endregion
    }

}
