/*
 * Gives string-encoded values the runtime value kinds: errors, references, value arrays, cell data
 * arrays, array refs, reflected references and lambdas. The Create methods forward to the
 * inherited Creator. Every type query and Accept starts from GetValueType, which reads only the
 * first character through RuntimeStringValueCreator.PrefixToType. Runtime visitors can receive
 * parsed error values. Plain core visitors throw on the runtime-only kinds, and all other kinds
 * fall through to the base proxy's dispatch.
 */
namespace Sollavo.Runtime.Values.Proxy.Implementation.String
{
    using System;

    using Sollavo.Core.Values.Proxy.Implementation.String;
    using Sollavo.Runtime.Values.Proxy.Implementation;
    using Sollavo.Core.Values.Proxy;

    public class RuntimeStringValueProxy : OpenStringValueProxy<RuntimeStringValueProxy, RuntimeStringValueCreator>
                                         , IRuntimeValueProxy<string>
    {
        /// <summary>
        /// Each converter slot of the base proxy gets the runtime generic version for strings, so
        /// conversions and value grabbing through this proxy use the runtime converters.
        /// </summary>
        public RuntimeStringValueProxy()
        {
            ActualValueGrabber = new ActualRuntimeValueVisitor<string>();
            DoubleConverter = new RuntimeValueConverterDouble<string>();
            BoolConverter = new RuntimeValueConverterBool<string>();
            StringConverter = new RuntimeValueConverterString<string>();
            GuidConverter = new RuntimeValueConverterGuid<string>();
            DecimalConverter = new RuntimeValueConverterDecimal<string>();
            Int32Converter = new RuntimeValueConverterInt32<string>();
            DateTimeConverter = new RuntimeValueConverterDateTime<string>();
            EnhancedValueConverter = new RuntimeValueConverterEnhancedValue<string>();
            AppDefinedValueConverter = new RuntimeValueConverterAppDefinedValue<string>();
            ValueListConverter = new RuntimeValueConverterValueList<string>();
        }

        public string CreateValue(CalcValueError value)
        {
            return Creator.CreateValue(value);
        }

        public string CreateValue(Reference.IReference reference)
        {
            return Creator.CreateValue(reference);
        }

        public string CreateValue(RuntimeLambda<string> lambda)
        {
            return Creator.CreateValue(lambda);
        }

        public string CreateReflectReference(string innerReference)
        {
            return Creator.CreateReflectReference(innerReference);
        }

        /// <summary>
        /// Only references, value arrays and cell data arrays count as resolvable. The core kinds,
        /// errors, array refs and reflected references return false. Any type number not listed
        /// reaches the default case and throws ArgumentOutOfRangeException.
        /// </summary>
        public bool IsResolvable(string value)
        {
            switch (GetValueType(value))
            {
                case (int)VariantTypeNum.Unset:
                case (int)VariantTypeNum.Int32:
                case (int)VariantTypeNum.Boolean:
                case (int)VariantTypeNum.Double:
                case (int)VariantTypeNum.String:
                case (int)VariantTypeNum.Guid:
                case (int)VariantTypeNum.DateTime:
                case (int)VariantTypeNum.Decimal:
                case (int)VariantTypeNum.ByteArray:
                case (int)VariantTypeNum.ValueList:
                case (int)VariantTypeNum.Empty:
                case (int)RuntimeVariantTypeNum.Error:
                case (int)RuntimeVariantTypeNum.ArrayRef:
                case (int)RuntimeVariantTypeNum.ReflectedReference:
                    return false;
                case (int)RuntimeVariantTypeNum.Reference:
                case (int)RuntimeVariantTypeNum.ValueArray:
                case (int)RuntimeVariantTypeNum.CellDataArray:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Each Is query below compares the result of GetValueType, so each one throws on a string
        /// whose first character is not mapped.
        /// </summary>
        public bool IsReference(string value)
        {
            return GetValueType(value) == RuntimeVariantType.Reference;
        }

        public bool IsError(string value)
        {
            return GetValueType(value) == RuntimeVariantType.Error;
        }

        public bool IsValueArray(string value)
        {
            return GetValueType(value) == RuntimeVariantType.ValueArray;
        }

        public bool IsCellDataArray(string value)
        {
            return GetValueType(value) == RuntimeVariantType.CellDataArray;
        }

        public bool IsArrayRef(string value)
        {
            return GetValueType(value) == RuntimeVariantType.ArrayRef;
        }

        public bool IsReflectedReference(string value)
        {
            return GetValueType(value) == RuntimeVariantType.ReflectedReference;
        }

        public bool IsLambda(string value)
        {
            return GetValueType(value) == RuntimeVariantType.Lambda;
        }

        /// <summary>
        /// Errors are the one runtime-only kind handed to the visitor. The text after the first
        /// character is parsed with Enum.Parse, which throws on text that names no CalcValueError.
        /// The reference and array kinds throw NotSupportedException, and every other kind goes to
        /// the base Accept.
        /// </summary>
        public TResult Accept<TContext, TResult>(TContext context, string input, IRuntimeValueVisitor<TContext, string, TResult> visitor)
        {
            var type = GetValueType(input);
            switch (type)
            {
                case (int)RuntimeVariantTypeNum.Error:
                    return visitor.Visit(context, (CalcValueError)Enum.Parse(typeof(CalcValueError), input.Substring(1)));
                case (int)RuntimeVariantTypeNum.Reference:
                case (int)RuntimeVariantTypeNum.ArrayRef:
                case (int)RuntimeVariantTypeNum.ValueArray:
                case (int)RuntimeVariantTypeNum.CellDataArray:
                case (int)RuntimeVariantTypeNum.ReflectedReference:
                    throw new NotSupportedException();
                default:
                    return base.Accept(context, input, visitor);
            }
        }

        /// <summary>
        /// A visitor that also implements the runtime interface is sent to the runtime overload, so
        /// one call serves both kinds of visitor. A plain visitor gets InvalidOperationException on
        /// the six runtime-only kinds listed below, and other kinds go to the base dispatch.
        /// </summary>
        public override TResult Accept<TContext, TResult>(TContext context, string input, IValueVisitor<TContext, string, TResult> visitor)
        {
            if (visitor is IRuntimeValueVisitor<TContext, string, TResult>)
            {
                return Accept(context, input, visitor as IRuntimeValueVisitor<TContext, string, TResult>);
            }
            var type = GetValueType(input);
            switch (type)
            {
                case (int)RuntimeVariantTypeNum.Error:
                case (int)RuntimeVariantTypeNum.Reference:
                case (int)RuntimeVariantTypeNum.ArrayRef:
                case (int)RuntimeVariantTypeNum.ValueArray:
                case (int)RuntimeVariantTypeNum.CellDataArray:
                case (int)RuntimeVariantTypeNum.ReflectedReference:
                    throw new InvalidOperationException();
                default:
                    return base.Accept(context, input, visitor);
            }
        }

        /// <summary>
        /// Null and empty strings give Unknown. Otherwise only the first character decides, so "V"
        /// and "Vabc" both classify as ValueArray, and an unmapped first character throws
        /// ArgumentException.
        /// </summary>
        public override VariantType GetValueType(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return RuntimeStringValueCreator.PrefixToType(value[0]);
            }
            return Core.Values.Proxy.VariantType.Unknown;
        }

        /// <summary>
        /// The string creator makes no references, so a string is never an enumerable reference.
        /// </summary>
        public bool IsEnumerableReference(string value)
        {
            return false;
        }
    }
}
