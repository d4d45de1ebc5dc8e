/*
 * Implements the runtime value proxy for CalcValue. It works out what kind of object a CalcValue
 * holds, passes that object to the matching visitor method, builds runtime-only values through
 * Creator, and converts values with the converter objects set up in the constructor. Each
 * conversion gets this proxy as its context, so a converter can call back into Accept, which picks
 * a Visit overload from the inner object's runtime type. GetValueType and Accept test the inner
 * object in their own separate orders. All of the Is... predicates go through GetValueType except
 * IsEnumerableReference. The static constructor registers a debug-string function on CalcValue
 * when this class is first used.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

using Sollavo;
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values.Proxy.Implementation;
using Sollavo.Core.Values.Proxy.Implementation.CalcValue;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Models.Common;

namespace Sollavo.Runtime.Values.Proxy.Implementation.CalcValue
{
    using CalcValue = Sollavo.Core.Values.Proxy.CalcValue;

    public class RuntimeCalcValueProxy
        : OpenCalcValueProxy<RuntimeCalcValueProxy, RuntimeVariantCalcValueCreator>
        , IRuntimeValueProxy<CalcValue>
    {
        /// <summary>
        /// Error converter added on top of the inherited converter slots; ConvertToCalcValueError
        /// passes it this proxy as context.
        /// </summary>
        protected IValueConverterHelper<IRuntimeValueProxy<CalcValue>, CalcValue, CalcValueError>
            CalcValueErrorConverter { get; set; }
        /// <summary>
        /// Reference converter, used by ConvertToReference in the same way as the error converter.
        /// </summary>
        protected IValueConverterHelper<IRuntimeValueProxy<CalcValue>, CalcValue, IReference>
            ReferenceConverter { get; set; }


        /// <summary>
        /// Runs once, when the class is first used. From then on, CalcValue's debug text comes from
        /// DebugStringFunc, which goes through the shared RuntimeValueProxy&lt;CalcValue&gt;.Proxy
        /// rather than through a particular instance.
        /// </summary>
        static RuntimeCalcValueProxy()
        {
            Sollavo.Core.Values.Proxy.CalcValue.SetDebugStringFunc(DebugStringFunc);
        }

        /// <summary>
        /// The error and reference converters are the runtime additions. The other assignments fill
        /// converter slots inherited from the base proxy. Each converter is later called with this
        /// proxy as context so it can dispatch through Accept.
        /// </summary>
        public RuntimeCalcValueProxy()
        {
            ActualValueGrabber = new ActualRuntimeValueVisitor<CalcValue>();

            DoubleConverter = new RuntimeValueConverterDouble<CalcValue>();
            BoolConverter = new RuntimeValueConverterBool<CalcValue>();
            StringConverter = new RuntimeValueConverterString<CalcValue>();
            GuidConverter = new RuntimeValueConverterGuid<Core.Values.Proxy.CalcValue>();
            DecimalConverter = new RuntimeValueConverterDecimal<Core.Values.Proxy.CalcValue>();
            Int32Converter = new RuntimeValueConverterInt32<Core.Values.Proxy.CalcValue>();
            DateTimeConverter = new RuntimeValueConverterDateTime<Core.Values.Proxy.CalcValue>();

            EnhancedValueConverter = new RuntimeValueConverterEnhancedValue<Core.Values.Proxy.CalcValue>();
            AppDefinedValueConverter = new RuntimeValueConverterAppDefinedValue<Core.Values.Proxy.CalcValue>();
            ValueListConverter = new RuntimeValueConverterValueList<Core.Values.Proxy.CalcValue>();
            CalcValueErrorConverter = new RuntimeValueConverterCalcValueError<Core.Values.Proxy.CalcValue>();
            ReferenceConverter = new RuntimeValueConverterReference<Core.Values.Proxy.CalcValue>();
        }

        /// <summary>
        /// The converter receives this proxy as context, so it can dispatch the input back through
        /// Accept, as the Bool and AppDefined converters do.
        /// </summary>
        public CalcValueError ConvertToCalcValueError(CalcValue input, ref bool gotError)
        {
            return CalcValueErrorConverter.ConvertValue(this, input, ref gotError);
        }

        public IReference ConvertToReference(CalcValue input, ref bool gotError)
        {
            return ReferenceConverter.ConvertValue(this, input, ref gotError);
        }

        /// <summary>
        /// Dispatches on the runtime type of the inner object. Primitive kinds are chosen by
        /// TypeCode first, and the rest by type tests in a fixed order. A null inner value throws
        /// InvalidOperationException, and an object that matches no test throws
        /// InvalidCastException. DebuggerStepThrough makes the debugger step over this method.
        /// </summary>
        [DebuggerStepThrough]
        public TResult Accept<TContext, TResult>(TContext context, CalcValue cvalue,
            IRuntimeValueVisitor<TContext, CalcValue, TResult> visitor)
        {
            object value = cvalue._innerValue;
            if (value == null) throw new InvalidOperationException();

            Type valueType = value.GetType();
            // Type.GetTypeCode reports an enum by its underlying type, so a boxed CalcValueError
            // also arrives in the Int32 case.
            switch (Type.GetTypeCode(valueType))
            {
                case TypeCode.Boolean:
                    return visitor.Visit(context, (bool)value);
                case TypeCode.Int32:
                    // Separating the error enum from a plain int here stops an error from being
                    // visited as its member's numeric value.
                    if (value is CalcValueError)
                    {
                        return visitor.Visit(context, (CalcValueError)value);
                    }
                    return visitor.Visit(context, (int)value);
                case TypeCode.Double:
                    return visitor.Visit(context, (Double)value);
                case TypeCode.String:
                    return visitor.Visit(context, (string)value);
                case TypeCode.DateTime:
                    return visitor.Visit(context, (DateTime)value);
                case TypeCode.Decimal:
                    return visitor.Visit(context, (decimal)value);
            }

            // A VariantType stored as the value marks a special value with no payload, such as
            // Empty or Unset. The visitor receives only its type number.
            if (value is VariantType vt) return visitor.VisitSpecial(context, (VariantTypeNum)(int)vt.TypeNum);

            var valueArr = value as CalcValue[];
            if (valueArr != null) return visitor.Visit(context, valueArr);

            var reference = value as IReference;
            if (reference != null) return visitor.Visit(context, reference);

            // AppDefinedValue and EnhancedValue are tested through their nullable forms. Here,
            // .Value unwraps the nullable and yields the struct itself, not the struct's payload.
            var appDef = value as AppDefinedValue<CalcValue>?;
            if (appDef != null) return visitor.Visit(context, appDef.Value);

            var enhVal = value as EnhancedValue<CalcValue>?;
            if (enhVal != null) return visitor.Visit(context, enhVal.Value);

            var lambda = value as RuntimeLambda<CalcValue>;
            if (lambda != null) return visitor.Visit(context, lambda);

            // A reflected reference gives the visitor its wrapped CalcValue through
            // VisitReflected. The visitor then decides whether to recurse into it.
            var rReference = value as ReflectedReference<CalcValue>;
            if (rReference != null) return visitor.VisitReflected(context, rReference.InnerReference);

            // A boxed Guid converts to Guid? with as, so this test catches Guid values, which have
            // no TypeCode of their own.
            var guid = value as Guid?;
            if (guid != null) return visitor.Visit(context, (Guid)guid);

            var blob = value as byte[];
            if (blob != null) return visitor.Visit(context, blob);

            throw new InvalidCastException("GetValueType not implemented for this type");
        }

 
        /// <summary>
        /// Serves visitors typed only against the core interface. If the visitor also implements
        /// the runtime interface, the Accept above is used. Otherwise, error, reference, lambda,
        /// array-reference, reflected-reference and cell-data-array values throw
        /// InvalidOperationException, and every other kind goes to the base implementation.
        /// </summary>
        public override TResult Accept<TContext, TResult>(
            TContext context,
            CalcValue input,
            IValueVisitor<TContext, CalcValue, TResult> visitor)
        {
            var ruVis = visitor as IRuntimeValueVisitor<TContext, CalcValue, TResult>;
            if (ruVis == null)
            {
                // A null input gives VariantType.Unknown here, which goes to the default branch.
                var vt = GetValueType(input);
                switch ((int)vt)
                {
                    case (int)RuntimeVariantTypeNum.Error:
                    case (int)RuntimeVariantTypeNum.Reference:
                    case (int)RuntimeVariantTypeNum.Lambda:
                    case (int)RuntimeVariantTypeNum.ArrayRef:
                    case (int)RuntimeVariantTypeNum.ReflectedReference:
                    case (int)RuntimeVariantTypeNum.CellDataArray:
                        throw new InvalidOperationException();
                    default:
                        return base.Accept(context, input, visitor);
                }
            }

            return Accept<TContext, TResult>(context, input, ruVis);
        }


        /// <summary>
        /// Uses the same classification as InternalGetValueType, exposed through the proxy
        /// interface. The Is... predicates below compare against its result.
        /// </summary>
        public override VariantType GetValueType(CalcValue cval)
        {
            return InternalGetValueType(cval);
        }

        /// <summary>
        /// These CreateValue overloads and CreateReflectReference build the runtime-only kinds
        /// through the inherited Creator.
        /// </summary>
        public CalcValue CreateValue(CalcValueError value)
        {
            return Creator.CreateValue(value);
        }

        public CalcValue CreateValue(IReference reference)
        {
            return Creator.CreateValue(reference);
        }

        public CalcValue CreateValue(RuntimeLambda<CalcValue> lambda)
        {
            return Creator.CreateValue(lambda);
        }

        public CalcValue CreateReflectReference(CalcValue innerReference)
        {
            return Creator.CreateReflectReference(innerReference);
        }


        /// <summary>
        /// Reports whether the value still names something that must be looked up. Reference,
        /// array-reference and reflected-reference kinds give true. Plain scalars, Unset, Empty,
        /// errors, lambdas and cell data arrays give false. Any kind not listed throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public bool IsResolvable(CalcValue value)
        {
            var vt = GetValueType(value);
            switch ((int)vt)
            {
                case (int)VariantTypeNum.Unset:
                case (int)VariantTypeNum.Empty:
                case (int)VariantTypeNum.Boolean:
                case (int)VariantTypeNum.String:
                case (int)VariantTypeNum.Int32:
                case (int)VariantTypeNum.Double:
                case (int)VariantTypeNum.Decimal:
                case (int)VariantTypeNum.DateTime:
                case (int)RuntimeVariantTypeNum.Error:
                case (int)RuntimeVariantTypeNum.Lambda:
                case (int)RuntimeVariantTypeNum.CellDataArray:
                    return false;
                case (int)RuntimeVariantTypeNum.Reference:
                case (int)RuntimeVariantTypeNum.ArrayRef:
                case (int)RuntimeVariantTypeNum.ReflectedReference:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public bool IsReference(CalcValue value)
        {
            return (GetValueType(value) == RuntimeVariantType.Reference);
        }

        public bool IsReflectedReference(CalcValue value)
        {
            return (GetValueType(value) == RuntimeVariantType.ReflectedReference);
        }

        /// <summary>
        /// Follows indirect references recursively down to a concrete kind, and only a matrix range
        /// counts as enumerable. For example, an indirect reference to a range gives true, and one
        /// to a single matrix cell gives false. The Indirect case casts to IHasIndirectReference,
        /// and an unlisted reference type throws ArgumentOutOfRangeException.
        /// </summary>
        private static bool IsReferenceEnumerable(IReference reference)
        {
            switch (reference.ReferenceType)
            {
                case ReferenceType.Simple:
                    return false;
                case ReferenceType.Indirect:
                    IHasIndirectReference indirect = (IHasIndirectReference)reference;
                    return IsReferenceEnumerable(indirect.IndirectReference);
                case ReferenceType.MatrixCell:
                    return false;
                case ReferenceType.MatrixRange:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Reads the inner value directly instead of calling GetValueType. Any inner object that
        /// implements IReference is therefore considered, and a value that is not a reference
        /// simply gives false.
        /// </summary>
        public bool IsEnumerableReference(CalcValue value)
        {
            IReference reference = value.InnerValue as IReference;
            return (reference != null && IsReferenceEnumerable(reference));
        }

        public bool IsError(CalcValue value)
        {
            return (GetValueType(value) == RuntimeVariantType.Error);
        }

        public bool IsLambda(CalcValue value)
        {
            return (GetValueType(value) == RuntimeVariantType.Lambda);
        }


        public bool IsValueArray(CalcValue value)
        {
            return (GetValueType(value) == RuntimeVariantType.ValueArray);
        }

        public bool IsCellDataArray(CalcValue value)
        {
            return (GetValueType(value) == RuntimeVariantType.CellDataArray);
        }

        public bool IsArrayRef(CalcValue value)
        {
            return (GetValueType(value) == RuntimeVariantType.ArrayRef);
        }


        /// <summary>
        /// Maps the inner object to a VariantType. A null CalcValue gives Unknown, while a
        /// CalcValue whose inner value is null throws. The error enum is tested before the TypeCode
        /// switch, because its TypeCode would otherwise place it in the Int32 case. A VariantType
        /// marker other than Empty, Sentinal or Unset continues to the remaining tests, and
        /// anything left unmatched throws InvalidCastException.
        /// </summary>
        internal static VariantType InternalGetValueType(CalcValue cval)
        {
            if (cval == null) return VariantType.Unknown;

            object innerValue = cval.InnerValue;
            if (innerValue == null) throw new InvalidOperationException();

            if (innerValue is CalcValueError) return RuntimeVariantType.Error;

            switch (Type.GetTypeCode(innerValue.GetType()))
            {
                case TypeCode.Boolean:
                    return VariantType.Boolean;
                case TypeCode.Int32:
                    return VariantType.Int32;
                case TypeCode.Double:
                    return VariantType.Double;
                case TypeCode.String:
                    return VariantType.String;
                case TypeCode.DateTime:
                    return VariantType.DateTime;
                case TypeCode.Decimal:
                    return VariantType.Decimal;
            }

            if (innerValue is VariantType vt)
            {
                switch ((VariantTypeNum)vt.TypeNum)
                {
                    case VariantTypeNum.Empty:
                        return VariantType.Empty;
                    case VariantTypeNum.Sentinal:
                        return VariantType.Sentinal;
                    case VariantTypeNum.Unset:
                        return VariantType.Unset;
                }
            }

            // The reflected-reference test comes before the general IReference test, and that
            // order decides the result for any type that matches both.
            if (innerValue is ReflectedReference<CalcValue>)
            {
                return RuntimeVariantType.ReflectedReference;
            }

            if (innerValue is IReference)
            {
                return RuntimeVariantType.Reference;
            }

            if (innerValue is Guid?)
            {
                return VariantType.Guid;
            }

            if (innerValue is byte[])
            {
                return VariantType.ByteArray;
            }

            if (innerValue is CalcValue[])
            {
                return VariantType.ValueList;
            }

            if (innerValue is EnhancedValue<CalcValue>)
            {
                return VariantType.EnhancedValue;
            }

            if (innerValue is AppDefinedValue<CalcValue>)
            {
                return VariantType.AppDefined;
            }

            if (innerValue is RuntimeLambda<CalcValue>)
            {
                return RuntimeVariantType.Lambda;
            }

            throw new InvalidCastException("GetValueType not implemented for this type");
        }

        /// <summary>
        /// Builds the text that CalcValue shows in the debugger, in the form "&lt;type name&gt;:
        /// &lt;string form&gt;". The conversion's error flag is not consulted, so the text is
        /// whatever ConvertToString returned.
        /// </summary>
        private static string DebugStringFunc(CalcValue arg)
        {
            Boolean gotError = false;

            var sb = new StringBuilder();
            VariantType vt = RuntimeValueProxy<CalcValue>.Proxy.GetValueType(arg);
            sb.Append(vt.Name);
            sb.Append(": ");
            sb.Append(RuntimeValueProxy<CalcValue>.Proxy.ConvertToString(arg, ref gotError));
            return sb.ToString();
        }

        /// <summary>
        /// Adds detail for kinds the base class does not handle. References are unparsed to text
        /// and errors show their enum member name. Reflected references and app-defined values
        /// recurse into their wrapped value; an app-defined Regex value reads "&lt;type
        /// name&gt;:Regex(&lt;inner debug string&gt;)". Every other kind returns the base class's
        /// string and discards the type name already appended.
        /// </summary>
        public override string ToDebugString(CalcValue value)
        {
            StringBuilder sb = new StringBuilder();
            VariantType valueType = GetValueType(value);
            sb.Append(valueType.Name);

            switch ((int)valueType)
            {
                case (int)RuntimeVariantTypeNum.Reference:
                    sb.Append(':');
                    sb.Append(ReferenceUnparser.UnparseReference(null, value.InnerValue as IReference));
                    break;
                case (int)RuntimeVariantTypeNum.Error:
                    sb.Append(':');
                    sb.Append(Enum.GetName(typeof(CalcValueError), value.InnerValue));
                    break;
                case (int)RuntimeVariantTypeNum.ReflectedReference:
                    sb.Append(':');
                    sb.Append(ToDebugString(((ReflectedReference<CalcValue>)value.InnerValue).InnerReference));
                    break;
                case (int)VariantTypeNum.AppDefined:
                    sb.Append(":");
                    var appDefined = ActualValue<AppDefinedValue<CalcValue>>(value);
                    sb.Append(AppTypeNumToString(appDefined.AppTypeNum));
                    sb.Append("(");
                    sb.Append(ToDebugString(appDefined.Value));
                    sb.Append(")");
                    break;
                default:
                    return base.ToDebugString(value);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gives short names for the runtime's app-defined kinds. A number with no matching case is
        /// written as its decimal digits, so an unlisted 42 becomes "42".
        /// </summary>
        string AppTypeNumToString(int appTypeNum)
        {
            switch (appTypeNum)
            {
                case RuntimeAppDefinedValue.Property:
                    return "Property";
                case RuntimeAppDefinedValue.FormatString:
                    return "Format";
                case RuntimeAppDefinedValue.MatchExpression:
                    return "MatchExpression";
                case RuntimeAppDefinedValue.RegularExpression:
                    return "Regex";
                case RuntimeAppDefinedValue.TypeCode:
                    return "TypeCode";
                case RuntimeAppDefinedValue.SliceRange:
                    return "Slice";
                default:
                    return appTypeNum.ToString();
            }
        }
    }
}
