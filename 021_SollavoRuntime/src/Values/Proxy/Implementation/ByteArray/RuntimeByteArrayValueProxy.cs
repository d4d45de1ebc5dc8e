/*
 * Runtime proxy for values packed into byte arrays, built on the open byte-array proxy. It
 * installs the runtime grabber, the converters and a creator bound back to this proxy. It also
 * adds the error encoding: a first byte whose high nibble is 0xE marks an error, and this is
 * tested before base decoding in GetValueType and in both Accept overloads. Runtime value creation
 * is forwarded to the creator, and the Is predicates compare GetValueType against runtime variant
 * types.
 */
using System;
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values.Proxy.Implementation;
using Sollavo.Core.Values.Proxy.Implementation.ByteArray;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Values.Proxy.Implementation.ByteArray
{
    public partial class RuntimeByteArrayValueProxy : OpenByteArrayValueProxy<RuntimeByteArrayValueProxy, RuntimeByteArrayValueCreator>,
        IRuntimeValueProxy<byte[]>, IRuntimeValueCreator<byte[]>
    {
        public RuntimeByteArrayValueProxy()
        {
            // The runtime grabber and one runtime converter per target type take the place of core
            // ones. The creator gets this proxy so it can refer back to it.
            ActualValueGrabber = new ActualRuntimeValueVisitor<byte[]>();
            Creator = new RuntimeByteArrayValueCreator {Proxy = this};
            DoubleConverter = new RuntimeValueConverterDouble<byte[]>();
            BoolConverter = new RuntimeValueConverterBool<byte[]>();
            StringConverter = new RuntimeValueConverterString<byte[]>();
            GuidConverter = new RuntimeValueConverterGuid<byte[]>();
            DecimalConverter = new RuntimeValueConverterDecimal<byte[]>();
            Int32Converter = new RuntimeValueConverterInt32<byte[]>();
            DateTimeConverter = new RuntimeValueConverterDateTime<byte[]>();
            EnhancedValueConverter = new RuntimeValueConverterEnhancedValue<byte[]>();
            AppDefinedValueConverter = new RuntimeValueConverterAppDefinedValue<byte[]>();
            ValueListConverter = new RuntimeValueConverterValueList<byte[]>();
        }

        public byte[] CreateValue(CalcValueError value)
        {
            // Creation calls forward to the creator, which throws NotSupportedException for
            // references, lambdas and reflected references.
            return Creator.CreateValue(value);
        }

        public byte[] CreateValue(IReference reference)
        {
            return Creator.CreateValue(reference);
        }

        public byte[] CreateValue(RuntimeLambda<byte[]> lambda)
        {
            return Creator.CreateValue(lambda);
        }

        public byte[] CreateReflectReference(byte[] innerReference)
        {
            return Creator.CreateReflectReference(innerReference);
        }

        public bool IsResolvable(byte[] value)
        {
            // Only a reference counts as resolvable. Scalars, errors, empty and sentinel values
            // are final, and any type code not listed throws ArgumentOutOfRangeException.
            switch (GetValueType(value))
            {
                case (int)VariantTypeNum.Double:
                case (int)VariantTypeNum.Boolean:
                case (int)VariantTypeNum.String:
                case (int)VariantTypeNum.Guid:
                case (int)VariantTypeNum.Decimal:
                case (int)VariantTypeNum.Int32:
                case (int)VariantTypeNum.DateTime:
                case (int)RuntimeVariantTypeNum.Error:
                case (int)VariantTypeNum.Empty:
                case (int)VariantTypeNum.Sentinal:
                    return false;

                case (int)RuntimeVariantTypeNum.Reference:
                    return true;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public bool IsReference(byte[] value)
        {
            return GetValueType(value) == RuntimeVariantType.Reference;
        }

        public bool IsError(byte[] value)
        {
            return GetValueType(value) == RuntimeVariantType.Error;
        }

        public bool IsValueArray(byte[] value)
        {
            return GetValueType(value) == RuntimeVariantType.ValueArray;
        }

        public bool IsCellDataArray(byte[] value)
        {
            return GetValueType(value) == RuntimeVariantType.ValueArray;
        }

        public bool IsArrayRef(byte[] value)
        {
            return GetValueType(value) == RuntimeVariantType.ArrayRef;
        }

        public bool IsReflectedReference(byte[] value)
        {
            return GetValueType(value) == RuntimeVariantType.ReflectedReference;
        }

        public bool IsLambda(byte[] value)
        {
            return GetValueType(value) == RuntimeVariantType.Lambda;
        }

        /// <summary>
        /// value[0] is read without a length check, so the array must hold at least one byte.
        /// </summary>
        public TResult Accept<TContext, TResult>(TContext context, byte[] value, IRuntimeValueVisitor<TContext, byte[], TResult> visitor)
        {
            // Check for CalcValueError before anything else
            if (((value[0]) & 0xF0) == 0xE0)
            {
                // The low nibble is the error number, matching the creator's encoding: 0xE7 visits
                // error 7.
                return visitor.Visit(context, (CalcValueError)(value[0] & 0x0F));
            }

            return base.Accept(context, value, visitor);
        }

        public override TResult Accept<TContext, TResult>(TContext context, byte[] value, IValueVisitor<TContext, byte[], TResult> visitor)
        {
            // A runtime visitor is routed to the overload above, so an error reaches its
            // CalcValueError visit.
            if (visitor is IRuntimeValueVisitor<TContext, byte[], TResult>)
                return Accept(context, value, visitor as IRuntimeValueVisitor<TContext, byte[], TResult>);
            // Check for CalcValueError before anything else
            if (((value[0]) & 0xF0) == 0xE0)
            {
                // A core-only visitor has no overload that accepts an error, so an error-encoded
                // value throws InvalidOperationException.
                throw new InvalidOperationException();
            }

            return base.Accept(context, value, visitor);
        }

        public override VariantType GetValueType(byte[] value)
        {
            // Check for error first, since it doesn't have a proper type
            if ((value[0] & 0xF0) == 0xE0)
                return RuntimeVariantType.Error;

            return base.GetValueType(value);
        }

        /// <summary>
        /// A byte array never holds a reference, so it is never an enumerable one.
        /// </summary>
        public bool IsEnumerableReference(byte[] value)
        {
            return false;
        }
    }
}
