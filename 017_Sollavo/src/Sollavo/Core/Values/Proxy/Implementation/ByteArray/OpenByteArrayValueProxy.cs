/*
 * Supplies the three members ValueProxyBase leaves abstract, for values held as packed byte
 * arrays, so that creation, conversion and the Is* checks inherited from the base work on byte[].
 * GetValueType classifies a value from its first byte alone. IsEqualTo compares raw bytes. Accept
 * hands the array to a ByteArrayBinaryReader, which decodes it and calls the visitor.
 */
namespace Sollavo.Core.Values.Proxy.Implementation.ByteArray
{
    using System;
    using System.Linq;
    using Sollavo.Core.Values.Proxy.Packing;

    /// <summary>
    /// Open, specializable byte array proxy that derives from ValueProxyBase and thus automatically
    /// supports all the general abstractions of a value proxy and the creation abstractions of IValueCreator
    /// without one (they all get forwared to Creator AKA TByteArrayAppropriateValueCreator)
    /// </summary>
    /// <typeparam name="TSelf">Denotes the 'self' type (because the proxy is an IValueProxy)</typeparam>
    /// <typeparam name="TValueCreator">Denotes the creator type</typeparam>
    public class OpenByteArrayValueProxy<TSelf, TValueCreator> : ValueProxyBase<TSelf, byte[], TValueCreator>
        where TSelf :class, IValueProxy<byte[]>
        where TValueCreator : IValueCreator<byte[]>
    {
        public override VariantType GetValueType(byte[] value)
        {
            // A null array reports Unknown, so every inherited Is* check returns false for it
            // instead of throwing.
            if(value==null)
            {
                return VariantType.Unknown;
            }

            // A non-null array must hold at least one byte; indexing an empty array throws
            // IndexOutOfRangeException.
            var type = value[0];
            // The first byte's range picks the type: 0–63 is reported as String, 64–127 as Int32,
            // and only 128 and above is looked up as a PackedValueType code.
            if(type < 64)
            {
                return VariantType.String;
            }
            if(type < 128)
            {
                return VariantType.Int32;
            }
            var packedType = (PackedValueType)type;
            switch (packedType)
            {
                // Several packed codes collapse to one variant type: both integer codes give
                // Int32, both double codes give Double and both bool codes give Boolean.
                case PackedValueType.PositiveInt:
                case PackedValueType.NegativeInt:
                    return VariantType.Int32;

                case PackedValueType.DoubleZero:
                case PackedValueType.Double:
                    return VariantType.Double;

                case PackedValueType.Guid:
                    return VariantType.Guid;

                case PackedValueType.Sentinal:
                    return VariantType.Sentinal;

                case PackedValueType.Unset:
                    return VariantType.Unset;

                case PackedValueType.String:
                    return VariantType.String;

                case PackedValueType.Empty:
                    return VariantType.Empty;

                case PackedValueType.Decimal:
                    return VariantType.Decimal;

                case PackedValueType.ByteArray:
                    return VariantType.ByteArray;

                case PackedValueType.ValueList:
                    return VariantType.ValueList;

                case PackedValueType.EnhancedValue:
                    return VariantType.EnhancedValue;

                case PackedValueType.BoolFalse:
                case PackedValueType.BoolTrue:
                    return VariantType.Boolean;

                case PackedValueType.DateTime:
                    return VariantType.DateTime;

                // A byte of 128 or more that matches none of the listed codes throws instead of
                // returning Unknown.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public override bool IsEqualTo(byte[] value1, byte[] value2)
        {
            // Two nulls are equal, and a null against a non-null array is unequal; otherwise
            // SequenceEqual checks length and every byte, so two distinct arrays {1, 2} and {1, 2}
            // are equal.
            if(value1 == null || value2 == null)
            {
                return value1 == value2;
            }
            return value1.SequenceEqual(value2);
        }

        public override TResult Accept<TContext, TResult>(TContext context, byte[] value, IValueVisitor<TContext, byte[], TResult> visitor)
        {
            // Decoding begins at offset 0, the same byte GetValueType inspects.
            ByteArrayBinaryReader reader = new ByteArrayBinaryReader(value, 0);
            return reader.UnpackValue(context, visitor);
        }
    }
}
