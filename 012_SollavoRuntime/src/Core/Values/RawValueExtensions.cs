using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Calculation.ValueArray;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Core.Values
{
    /// <summary>
    /// Reads a raw value through the runtime's proxy, which also knows errors, references and
    /// arrays.
    /// </summary>
    public static class RawValueExtensions
    {
        extension(CalcValue value)
        {
            public RawValueType ValueType => value.GetValueType();

            public object AsObject => value.ActualValue<object>();
        }

        public static T ActualValue<T>(this CalcValue value)
        {
            return RuntimeValueProxy<CalcValue>.Proxy.ActualValue<T>(value);
        }

        public static RawValueType GetValueType(this CalcValue value)
        {
            return (RawValueType)RuntimeValueProxy<CalcValue>.Proxy.GetValueType(value).TypeNum;
        }

        public static bool IsReference(this CalcValue value)
        {
            return RuntimeValueProxy<CalcValue>.Proxy.IsReference(value);
        }

        public static bool IsCellDataArray(this CalcValue value)
        {
            return RuntimeValueProxy<CalcValue>.Proxy.IsCellDataArray(value);
        }

        public static bool IsValueArray(this CalcValue value)
        {
            return RuntimeValueProxy<CalcValue>.Proxy.IsValueArray(value);
        }

        public static bool IsArrayRef(this CalcValue value)
        {
            return RuntimeValueProxy<CalcValue>.Proxy.IsArrayRef(value);
        }

        /// <summary>
        /// A raw value holding a cell data array.
        /// </summary>
        public static CalcValue CreateValue(this IRuntimeValueProxy<CalcValue> proxy, ICellDataArray array)
        {
            return CalcValue.ConstructCalcValue(array);
        }

        /// <summary>
        /// A raw value holding a value array.
        /// </summary>
        public static CalcValue CreateValue(this IRuntimeValueProxy<CalcValue> proxy, IValueArray array)
        {
            return CalcValue.ConstructCalcValue(array);
        }

        public static string ActualNullableString(this CalcValue value)
        {
            return ValueProxy<CalcValue>.ActualNullableString(value);
        }

        public static int? ActualNullableInteger(this CalcValue value)
        {
            return ValueProxy<CalcValue>.ActualNullableInteger(value);
        }
    }
}

namespace Sollavo.Core.Values
{
    /// <summary>
    /// Orders raw values exactly: equal only when the proxy finds them equal, else by kind and
    /// then by the calculation's comparison.
    /// </summary>
    public static class ExactValueComparison
    {
        public static int Compare(CalcValue left, CalcValue right)
        {
            var proxy = RuntimeValueProxy<CalcValue>.Proxy;
            if (proxy.IsEqualTo(left, right))
                return 0;
            int leftType = proxy.GetValueType(left).TypeNum;
            int rightType = proxy.GetValueType(right).TypeNum;
            if (leftType != rightType)
                return leftType.CompareTo(rightType);
            int c = proxy.Compare(left, right);
            return c != 0 ? c : string.CompareOrdinal(proxy.ToDebugString(left), proxy.ToDebugString(right));
        }
    }
}
