/*
 * Provides the shared behaviour of every value proxy around three abstract members: GetValueType,
 * IsEqualTo and Accept. Creation calls are forwarded unchanged to the Creator object, and
 * conversion calls go to per-target converter helpers chosen in the constructor. All Is* type
 * checks and the debug formatting are built on GetValueType. Derived classes must set Creator and
 * must be their own TSelf, because each converter receives this cast to TSelf and a mismatch hands
 * it null. The converter helpers are protected and settable, so a derived proxy can replace one
 * after the base constructor has run.
 */
namespace Sollavo.Core.Values.Proxy
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Sollavo.Core.Values.Proxy.Implementation;

    /// <summary>
    /// Base class for value proxies. It derives from IValueCreator so that the proxy object
    /// supports methods like CreateDoubleValue etc.
    /// </summary>
    public abstract class ValueProxyBase<TSelf, TValue, TValueCreator> : IValueProxy<TValue>, IValueCreator<TValue>
        where TSelf :class, IValueProxy<TValue>
        where TValueCreator : IValueCreator<TValue>
    {
        // The following properties are designed to support strongly typed value converter helpers
        // that are used in the major conversion operation.
        /// <summary>
        /// Gets or sets IValueConverterHelper for converting to double
        /// </summary>
        protected IValueConverterHelper<TSelf, TValue, double> DoubleConverter { get; set; }

        /// <summary>
        /// Gets or sets for converting to bool
        /// </summary>
        protected IValueConverterHelper<TSelf, TValue, bool> BoolConverter { get; set; }

        /// <summary>
        /// Gets or sets IValueConverterHelper for converting to string
        /// </summary>
        protected IValueConverterHelper<TSelf, TValue, string> StringConverter { get; set; }

        /// <summary>
        /// Gets or sets IValueConverterHelper for converting to Guid
        /// </summary>
        protected IValueConverterHelper<TSelf, TValue, Guid> GuidConverter { get; set; }

        /// <summary>
        /// Gets or sets IValueConverterHelper to convert to Decimal
        /// </summary>
        protected IValueConverterHelper<TSelf, TValue, decimal> DecimalConverter { get; set; }

        /// <summary>
        /// Gets or sets IValueConverterHelper to convert to byte arrays
        /// </summary>
        protected IValueConverterHelper<TSelf, TValue, byte[]> ByteArrayConverter { get; set; }

        /// <summary>
        /// Gets or sets IValueConverterHelper to convert to int32
        /// </summary>
        protected IValueConverterHelper<TSelf, TValue, int> Int32Converter { get; set; }

        /// <summary>
        /// Gets or sets IValueConverterHelper to convert to datetime
        /// </summary>
        protected IValueConverterHelper<TSelf, TValue, DateTime> DateTimeConverter { get; set; }

        /// <summary>
        /// Gets or sets IValueConverterHelper to convert to IEnumerable list of values
        /// </summary>
        protected IValueConverterHelper<TSelf, TValue, IEnumerable<TValue>> ValueListConverter { get; set; }

        /// <summary>
        /// Gets or sets IValueConverterHelper to convert to an enhanced value
        /// </summary>
        protected IValueConverterHelper<TSelf, TValue, EnhancedValue<TValue>> EnhancedValueConverter { get; set; }

        /// <summary>
        /// Gets or sets IValueConverterHelper to convert to an app-defined value
        /// </summary>
        protected IValueConverterHelper<TSelf, TValue, AppDefinedValue<TValue>> AppDefinedValueConverter { get; set; }

        /// <summary>
        /// Gets or sets IValueConverterHelper for getting the inner object. Can be very convenient in quickwatch or debugging situations. DO NOT USE FOR NORMAL CONVERSIONS.
        /// </summary>
        protected IValueConverterHelper<TSelf, TValue, object> ActualValueGrabber { get; set; }

        /// <summary>
        /// Gets or sets value creator
        /// </summary>
        public TValueCreator Creator { get; set; }

        /// <summary>
        /// Initializes an instance of ValueProxyBase
        /// </summary>
        protected ValueProxyBase()
        {
            // Every proxy starts with this same converter set. Derived constructors run after this
            // one, so they can overwrite any of these properties with their own helper.
            DoubleConverter = new ValueConverterDouble<TValue, TSelf>();
            BoolConverter = new ValueConverterBool<TValue, TSelf>();
            StringConverter = new ValueConverterString<TValue, TSelf>();
            GuidConverter = new ValueConverterGuid<TValue, TSelf>();
            DecimalConverter = new ValueConverterDecimal<TValue, TSelf>();
            ByteArrayConverter = new DummyValueConverterHelper<TValue, TSelf, byte[]>();
            Int32Converter = new ValueConverterInt32<TValue, TSelf>();
            DateTimeConverter = new ValueConverterDateTime<TValue, TSelf>();
            ValueListConverter = new ValueConverterValueList<TValue, TSelf>();
            EnhancedValueConverter = new ValueConverterEnhancedValue<TValue, TSelf>();
            AppDefinedValueConverter = new ValueConverterAppDefinedValue<TValue, TSelf>();
            // ActualValueGrabber returns the inner value as object; within this class only
            // ActualValue uses it, and ToDebugString reaches it through ActualValue.
            ActualValueGrabber = new ActualValueVisitor<TValue, TSelf>();
        }

        // -------------
        // Creators
        public TValue CreateSentinalValue() { return Creator.CreateSentinalValue(); }
        /// <summary>
        /// Each Create* call passes straight to Creator with no caching or checking here, so zero
        /// and bool sharing, null handling and list copying are whatever the creator does. If no
        /// derived constructor has assigned Creator, these calls have nothing to forward to.
        /// </summary>
        public TValue CreateValue(double value) { return Creator.CreateValue(value); }
        public TValue CreateValue(int value) { return Creator.CreateValue(value); }
        public TValue CreateValue(bool value) { return Creator.CreateValue(value); }
        public TValue CreateValue(string value) { return Creator.CreateValue(value); }
        public TValue CreateValue(Guid value) { return Creator.CreateValue(value); }
        public TValue CreateValue(DateTime value) { return Creator.CreateValue(value); }
        public TValue CreateValue(decimal value) { return Creator.CreateValue(value); }
        public TValue CreateValue(byte[] value) { return Creator.CreateValue(value); }
        public TValue CreateValue(EnhancedValue<TValue> value) { return Creator.CreateValue(value); }
        public TValue CreateValue(AppDefinedValue<TValue> value) { return Creator.CreateValue(value); }
        public TValue CreateValueFromList(IEnumerable<TValue> list) { return Creator.CreateValueFromList(list); }
        public TValue CreateEmptyValue() { return Creator.CreateEmptyValue(); }
        public TValue CreateUnsetValue() { return Creator.CreateUnsetValue(); }

        // -------------
        // Converters
        public double ConvertToDouble(TValue input, ref bool gotError)
        {
            // The proxy passes itself cast to TSelf, and the helper receives null if this object
            // is not a TSelf. The caller's gotError flag is passed by ref, so whatever the helper
            // sets is visible to the caller.
            return DoubleConverter.ConvertValue(this as TSelf, input, ref gotError);
        }

        public byte[] ConvertToByteArray(TValue input, ref bool gotError)
        {
            return ByteArrayConverter.ConvertValue(this as TSelf, input, ref gotError);
        }

        public decimal ConvertToDecimal(TValue input, ref bool gotError)
        {
            return DecimalConverter.ConvertValue(this as TSelf, input, ref gotError);
        }

        public int ConvertToInt32(TValue input, ref bool gotError)
        {
            return Int32Converter.ConvertValue(this as TSelf, input, ref gotError);
        }

        public bool ConvertToBool(TValue input, ref bool gotError)
        {
            return BoolConverter.ConvertValue(this as TSelf, input, ref gotError);
        }

        public string ConvertToString(TValue input, ref bool gotError)
        {
            return StringConverter.ConvertValue(this as TSelf, input, ref gotError);
        }

        public Guid ConvertToGuid(TValue input, ref bool gotError)
        {
            return GuidConverter.ConvertValue(this as TSelf, input, ref gotError);
        }

        public DateTime ConvertToDateTime(TValue input, ref bool gotError)
        {
            return DateTimeConverter.ConvertValue(this as TSelf, input, ref gotError);
        }

        public EnhancedValue<TValue> ConvertToEnhancedValue(TValue input, ref bool gotError)
        {
            return EnhancedValueConverter.ConvertValue(this as TSelf, input, ref gotError);
        }

        public AppDefinedValue<TValue> ConvertToAppDefinedValue(TValue input, ref bool gotError)
        {
            return AppDefinedValueConverter.ConvertValue(this as TSelf, input, ref gotError);
        }

        public IEnumerable<TValue> ConvertToValueList(TValue input, ref bool gotError)
        {
            return ValueListConverter.ConvertValue(this as TSelf, input, ref gotError);
        }

        /// <summary>
        /// Converts the value to an object of any type. NOTE: This should NOT be used for
        /// non-interactive work as it will recalculate the value every time. This is designed
        /// to support quickwatch and other debugging tools.
        /// </summary>
        public T ActualValue<T>(TValue input)
        {
            bool ok = false;
            // The error flag is discarded, so a failed lookup is not reported here. The cast then
            // throws InvalidCastException if T does not match what the grabber returned; for
            // example, a boxed int cannot be unboxed as long.
            return (T)ActualValueGrabber.ConvertValue(this as TSelf, input, ref ok);
        }

        // -------------
        // Type checking
        public virtual bool IsUnset(TValue value)
        {
            // IsUnset and IsDouble are virtual, so a derived proxy can answer them without a full
            // GetValueType call. The other checks always go through GetValueType.
            return GetValueType(value) == VariantType.Unset;
        }

        public bool IsSentinal(TValue value)
        {
            return GetValueType(value) == VariantType.Sentinal;
        }

        public virtual bool IsDouble(TValue value)
        {
            return GetValueType(value) == VariantType.Double;
        }

        public bool IsInt32(TValue value)
        {
            // Both proxies shown report Unknown for a null input, so every Is* check returns false
            // for null.
            return GetValueType(value) == VariantType.Int32;
        }

        public bool IsString(TValue value)
        {
            return GetValueType(value) == VariantType.String;
        }

        public bool IsBool(TValue value)
        {
            return GetValueType(value) == VariantType.Boolean;
        }

        public bool IsEmpty(TValue value)
        {
            return GetValueType(value) == VariantType.Empty;
        }

        public bool IsGuid(TValue value)
        {
            return GetValueType(value) == VariantType.Guid;
        }

        public bool IsDateTime(TValue value)
        {
            return GetValueType(value) == VariantType.DateTime;
        }

        public bool IsValueList(TValue value)
        {
            return GetValueType(value) == VariantType.ValueList;
        }

        public bool IsAppDefinedValue(TValue value)
        {
            return GetValueType(value) == VariantType.AppDefined;
        }

        public bool IsEnhancedValue(TValue value)
        {
            return GetValueType(value) == VariantType.EnhancedValue;
        }

        public bool IsDecimal(TValue value)
        {
            return GetValueType(value) == VariantType.Decimal;
        }

        public bool IsByteArray(TValue value)
        {
            return GetValueType(value) == VariantType.ByteArray;
        }

        public bool IsNumeric(TValue value)
        {
            // Only Int32, Double and Decimal count as numeric; Boolean, String and DateTime do
            // not.
            var type = GetValueType(value);
            switch ((VariantTypeNum)type.TypeNum)
            {
                case VariantTypeNum.Int32:
                case VariantTypeNum.Double:
                case VariantTypeNum.Decimal:
                    return true;

                default:
                    return false;
            }
        }

        // ------------

        public abstract VariantType GetValueType(TValue value);
        /// <summary>
        /// Each derived proxy defines equality on its stored form: the byte-array proxy compares
        /// bytes, and the CalcValue proxy compares inner objects.
        /// </summary>
        public abstract bool IsEqualTo(TValue value1, TValue value2);
        /// <summary>
        /// The proxy decodes the value and calls the visitor overload for its actual type,
        /// returning whatever the visitor returns.
        /// </summary>
        public abstract TResult Accept<TContext, TResult>(TContext context, TValue value, IValueVisitor<TContext, TValue, TResult> visitor);

        public virtual bool IsNotEqualTo(TValue value1, TValue value2)
        {
            // Unless overridden, this is always the negation of IsEqualTo, so overriding only
            // IsEqualTo keeps the two consistent.
            return !IsEqualTo(value1, value2);
        }

        public virtual string ToDebugString(TValue value)
        {
            var builder = new StringBuilder();
            // The output is the type name, then for most types ':' and the payload. Unset,
            // Sentinal and Empty print the name alone.
            VariantType vt = GetValueType(value);
            builder.Append(vt.Name);

            switch ((VariantTypeNum)vt.TypeNum)
            {
                case VariantTypeNum.Guid:
                    builder.Append(':');
                    // Guid uses format N (32 hex digits, no hyphens) and DateTime uses the
                    // round-trip format o, so both print the same text under any culture.
                    builder.Append(this.ActualValue<Guid>(value).ToString("N"));
                    break;

                case VariantTypeNum.DateTime:
                    builder.Append(':');
                    builder.Append(this.ActualValue<DateTime>(value).ToString("o"));
                    break;

                case VariantTypeNum.AppDefined:
                    builder.Append(":");
                    // App-defined values print the mapped code name, then the wrapped value
                    // rendered recursively in parentheses. For example, code -104 around an inner
                    // value gives the type name, ':Regex(', the inner debug string and ')'.
                    var apval = this.ActualValue<AppDefinedValue<TValue>>(value);
                    builder.Append(AppTypeNumToString(apval.AppTypeNum));
                    builder.Append("(");
                    builder.Append(ToDebugString(apval.Value));
                    builder.Append(")");
                    break;

                case VariantTypeNum.ValueList:
                    // Each list element goes through ToDebugString recursively, so nested lists
                    // and app-defined values inside a list are expanded too.
                    builder.Append(this.ActualValue<IEnumerable<TValue>>(value).Select(ToDebugString).JoinWithDelimiter(":[", ",", "]"));
                    break;

                case VariantTypeNum.Unset:
                case VariantTypeNum.Sentinal:
                case VariantTypeNum.Empty:
                    break;

                default:
                    builder.Append(":");
                    // Other types fall back to the object's own ToString, which for double and
                    // decimal follows the current culture, so the decimal separator can differ
                    // between machines.
                    builder.Append(this.ActualValue<object>(value).ToString());
                    break;
            }

            return builder.ToString();
        }

        private string AppTypeNumToString(int appTypeNum)
        {
            // Known negative codes map to fixed names; any other code prints as its number, so
            // -106 gives "-106".
            switch (appTypeNum)
            {
                case -101: return "Format";
                case -103: return "MatchExpression";
                case -104: return "Regex";
                case -102: return "TypeCode";
                case -105: return "Slice";
                default: return appTypeNum.ToString();
            }
        }
    }
}
