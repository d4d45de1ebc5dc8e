using System;
using System.Globalization;
using FenteDor.Forms.Core;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// One value on the calculation stack: the last typed field set decides ValueType. A value
    /// converts (IConvertible) so an entry can take it through its Value setter.
    /// </summary>
    public sealed class CalculationDataValue : IConvertible
    {
        /// <summary>
        /// A new value is tagged Empty and holds null until a typed setter runs.
        /// </summary>
        private TypeCode _valueType = TypeCode.Empty;
        private object _value;

        public CalculationDataValue()
        {
        }

        public CalculationDataValue(int value) { IntegerValue = value; }
        public CalculationDataValue(double value) { DoubleValue = value; }
        public CalculationDataValue(decimal value) { DecimalValue = value; }
        public CalculationDataValue(bool value) { BoolValue = value; }
        public CalculationDataValue(string value) { StringValue = value; }
        public CalculationDataValue(DateTime value) { DateTimeValue = value; }

        public static CalculationDataValue CreateEmptyValue()
        {
            return new CalculationDataValue();
        }

        /// <summary>
        /// The empty value of an entry type: 0, false, "", DateTime.MinValue.
        /// </summary>
        public static CalculationDataValue CreateEmptyValue(TypeCode typeCode)
        {
            switch (typeCode)
            {
                case TypeCode.Int32: return new CalculationDataValue(0);
                case TypeCode.Double: return new CalculationDataValue(0.0d);
                case TypeCode.Decimal: return new CalculationDataValue(0m);
                case TypeCode.Boolean: return new CalculationDataValue(false);
                case TypeCode.String: return new CalculationDataValue(string.Empty);
                case TypeCode.DateTime: return new CalculationDataValue(DateTime.MinValue);
            }
            return new CalculationDataValue();
        }

        public TypeCode ValueType
        {
            get { return _valueType; }
            // Only the tag changes; it must match the stored value, or the casts in the
            // conversions throw InvalidCastException.
            set { _valueType = value; }
        }

        public int IntegerValue
        {
            // A stored int returns as is; anything else converts, e.g. "12" -> 12. Convert.ToInt32
            // rounds to even: 2.5 -> 2, 3.5 -> 4.
            get { return _value is int ? (int)_value : ((IConvertible)this).ToInt32(CultureInfo.InvariantCulture); }
            set { Set(TypeCode.Int32, value); }
        }

        public double DoubleValue
        {
            get { return _value is double ? (double)_value : ToDouble(); }
            set { Set(TypeCode.Double, value); }
        }

        public decimal DecimalValue
        {
            get { return _value is decimal ? (decimal)_value : ((IConvertible)this).ToDecimal(CultureInfo.InvariantCulture); }
            set { Set(TypeCode.Decimal, value); }
        }

        public bool BoolValue
        {
            get { return _value is bool ? (bool)_value : ((IConvertible)this).ToBoolean(CultureInfo.InvariantCulture); }
            set { Set(TypeCode.Boolean, value); }
        }

        public string StringValue
        {
            get { return _value is string ? (string)_value : ToString(); }
            // A null string is stored as "", so a String value never holds null.
            set { Set(TypeCode.String, value ?? string.Empty); }
        }

        public DateTime DateTimeValue
        {
            get { return _value is DateTime ? (DateTime)_value : ((IConvertible)this).ToDateTime(CultureInfo.InvariantCulture); }
            set { Set(TypeCode.DateTime, value); }
        }

        public object ObjectValue
        {
            get { return _value; }
            set { Set(TypeCode.Object, value); }
        }

        private void Set(TypeCode type, object value)
        {
            _valueType = type;
            _value = value;
        }

        /// <summary>
        /// True when the value is its type's empty value (or no value at all).
        /// </summary>
        public bool IsEmptyValue()
        {
            // Comparison includes the type tag: Double 0.0, Int32 0, "" and false are empty, but
            // an Object holding 0 is not, since CreateEmptyValue gives Empty for Object.
            return this == CreateEmptyValue(_valueType) || _value == null;
        }

        public double ToDouble()
        {
            switch (_valueType)
            {
                // An empty value counts as 0 in every numeric conversion.
                case TypeCode.Empty: return 0.0d;
                case TypeCode.Boolean: return (bool)_value ? 1.0d : 0.0d;
                // "" counts as 0; any other string must parse in invariant culture, or
                // FormatException is thrown.
                case TypeCode.String: return ((string)_value).Length == 0 ? 0.0d : double.Parse((string)_value, CultureInfo.InvariantCulture);
                // A date becomes an OLE Automation date: a whole number of days with the time of
                // day as the fraction.
                case TypeCode.DateTime: return ((DateTime)_value).ToOADate();
            }
            return Convert.ToDouble(_value, CultureInfo.InvariantCulture);
        }

        public override bool Equals(object obj)
        {
            CalculationDataValue other = obj as CalculationDataValue;
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            // Both tag and value must match, so Int32 1 never equals Double 1.0.
            return _valueType == other._valueType && object.Equals(_value, other._value);
        }

        public override int GetHashCode()
        {
            // Hashing the value alone stays consistent with Equals, since equal values hold equal
            // _value.
            return _value == null ? 0 : _value.GetHashCode();
        }

        public static bool operator ==(CalculationDataValue a, CalculationDataValue b)
        {
            // Two nulls are equal; a null and a value are not.
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(CalculationDataValue a, CalculationDataValue b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            // A null value prints as "", and formatting is always invariant.
            return _value == null ? string.Empty : Convert.ToString(_value, CultureInfo.InvariantCulture);
        }

        #region IConvertible
        TypeCode IConvertible.GetTypeCode() { return _valueType; }
        /// <summary>
        /// Strings go through bool.Parse: "" is false, "True" and "false" parse, "1" throws. Other
        /// types are true when nonzero.
        /// </summary>
        bool IConvertible.ToBoolean(IFormatProvider provider) { return _valueType == TypeCode.String ? ((string)_value).Length > 0 && bool.Parse((string)_value) : ToDouble() != 0.0d; }
        char IConvertible.ToChar(IFormatProvider provider) { return Convert.ToChar(_value, provider); }
        sbyte IConvertible.ToSByte(IFormatProvider provider) { return Convert.ToSByte(ToDouble()); }
        byte IConvertible.ToByte(IFormatProvider provider) { return Convert.ToByte(ToDouble()); }
        short IConvertible.ToInt16(IFormatProvider provider) { return Convert.ToInt16(ToDouble()); }
        ushort IConvertible.ToUInt16(IFormatProvider provider) { return Convert.ToUInt16(ToDouble()); }
        /// <summary>
        /// A decimal converts directly, with no pass through double; Convert.ToInt32 rounds to even
        /// here too.
        /// </summary>
        int IConvertible.ToInt32(IFormatProvider provider) { return _valueType == TypeCode.Decimal ? Convert.ToInt32((decimal)_value) : Convert.ToInt32(ToDouble()); }
        uint IConvertible.ToUInt32(IFormatProvider provider) { return Convert.ToUInt32(ToDouble()); }
        long IConvertible.ToInt64(IFormatProvider provider) { return Convert.ToInt64(ToDouble()); }
        ulong IConvertible.ToUInt64(IFormatProvider provider) { return Convert.ToUInt64(ToDouble()); }
        float IConvertible.ToSingle(IFormatProvider provider) { return (float)ToDouble(); }
        double IConvertible.ToDouble(IFormatProvider provider) { return ToDouble(); }
        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            switch (_valueType)
            {
                case TypeCode.Decimal: return (decimal)_value;
                // Int32 converts exactly; other types go through double, which Convert.ToDecimal
                // rounds to 15 significant digits.
                case TypeCode.Int32: return (int)_value;
                case TypeCode.String: return ((string)_value).Length == 0 ? 0m : decimal.Parse((string)_value, CultureInfo.InvariantCulture);
            }
            return Convert.ToDecimal(ToDouble());
        }
        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            switch (_valueType)
            {
                case TypeCode.DateTime: return (DateTime)_value;
                // Empty gives MinValue, the same value CreateEmptyValue uses for DateTime.
                case TypeCode.Empty: return DateTime.MinValue;
                case TypeCode.String: return ((string)_value).Length == 0 ? DateTime.MinValue : DateTime.Parse((string)_value, CultureInfo.InvariantCulture);
            }
            // Numbers are read as OLE Automation dates: 1.5 is a day and a half past the OLE base
            // date.
            return DateTime.FromOADate(ToDouble());
        }
        string IConvertible.ToString(IFormatProvider provider) { return ToString(); }
        /// <summary>
        /// This converts the raw value, with none of the tag-based rules above.
        /// </summary>
        object IConvertible.ToType(Type conversionType, IFormatProvider provider) { return Convert.ChangeType(_value, conversionType, provider); }
        #endregion
    }

    /// <summary>
    /// Where a calculation runs: the element it computes (an entry, or a form for exists-if and
    /// load-if), the kind of calculation, and the calculation that asked for it, if any.
    /// </summary>
    public sealed class CalculationContext
    {
        private readonly ElementReference _reference;
        private readonly CalculationKind _kind;
        private readonly CalculationContext _parent;

        public CalculationContext(ElementReference reference, CalculationKind kind, CalculationContext parent)
        {
            _reference = reference;
            _kind = kind;
            _parent = parent;
        }

        public ElementReference Reference { get { return _reference; } }
        public CalculationKind CalculationKind { get { return _kind; } }
        public CalculationContext ParentContext { get { return _parent; } }
        /// <summary>
        /// A context with no parent is the outermost calculation.
        /// </summary>
        public bool HasParentContext { get { return _parent != null; } }
        public Form Form { get; set; }
        public Entry Entry { get; set; }
        /// <summary>
        /// Form and Entry are set after construction; the context counts as resolved only when both
        /// are set.
        /// </summary>
        public bool ContextResolved { get { return Form != null && Entry != null; } }
    }

    /// <summary>
    /// Which copy numbers a data reference is read with: its own, or those of the context.
    /// </summary>
    public enum CalculationConstraint
    {
        UseExistingCopyNumbers,
        UseContextCopyNumbers
    }

    /// <summary>
    /// The stack machine that runs UEL bytecode, as the runtime routines see it.
    /// </summary>
    public interface ICalculationEngine
    {
        int StackSize { get; }
        void PushInt32(int item);
        void PushBool(bool item);
        void PushDouble(double item);
        void PushDecimal(decimal item);
        void PushString(string item);
        void PushDateTime(DateTime item);
        void PushValue(CalculationDataValue item);
        void PushObject(object item);
        int PopInt32();
        bool PopBool();
        double PopDouble();
        decimal PopDecimal();
        string PopString();
        DateTime PopDateTime();
        CalculationDataValue PopValue();
        object PopObject();
        TypeCode PeekDataType(int depth);
        void Interpret(FenteDor.Forms.Core.Code.Calculation calculation, DataResolver dataResolver, CalculationContext calcContext);
        void Interpret(FenteDor.Forms.Core.Code.Calculation calculation, DataResolver dataResolver, CalculationContext calcContext, CalculationConstraint constraint);
    }
}
