/*
 * Orders two values that may use different representations, reading each one through its own
 * ValueProxy. Compare orders by variant type number first, so values of different types never
 * compare as equal. Only when the types match does it unwrap and compare the contents. List values
 * recurse back into Compare for each element, and byte arrays order by length before content.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Core.Values.Proxy
{
    public class ValueComparer<TLeftValue, TRightValue> : IComparer<TLeftValue, TRightValue>
    {
        public int Compare(TLeftValue left, TRightValue right)
        {
            VariantType leftType = ValueProxy<TLeftValue>.Proxy.GetValueType(left);
            VariantType rightType = ValueProxy<TRightValue>.Proxy.GetValueType(right);

            // VariantType.CompareTo looks only at TypeNum, so an Int32 and a Double holding the
            // same number still differ here. CompareForHumans is where those two are compared by
            // value.
            int comparison = leftType.CompareTo(rightType);
            if (comparison != 0)
                return comparison;

            switch ((VariantTypeNum) leftType.TypeNum)
            {
                // These two markers carry no payload, so two Empty values, or two Unset values,
                // are equal.
                case VariantTypeNum.Empty:
                case VariantTypeNum.Unset:
                    return 0;

                case VariantTypeNum.Double:
                    return ValueProxy<TLeftValue>.Proxy.ActualValue<double>(left).CompareTo(ValueProxy<TRightValue>.Proxy.ActualValue<double>(right));

                case VariantTypeNum.Int32:
                    return ValueProxy<TLeftValue>.Proxy.ActualValue<int>(left).CompareTo(ValueProxy<TRightValue>.Proxy.ActualValue<int>(right));

                // string.CompareTo is culture-sensitive, not ordinal.
                case VariantTypeNum.String:
                    return ValueProxy<TLeftValue>.Proxy.ActualValue<string>(left).CompareTo(ValueProxy<TRightValue>.Proxy.ActualValue<string>(right));

                case VariantTypeNum.Boolean:
                    return ValueProxy<TLeftValue>.Proxy.ActualValue<bool>(left).CompareTo(ValueProxy<TRightValue>.Proxy.ActualValue<bool>(right));

                case VariantTypeNum.Guid:
                    return ValueProxy<TLeftValue>.Proxy.ActualValue<Guid>(left).CompareTo(ValueProxy<TRightValue>.Proxy.ActualValue<Guid>(right));

                case VariantTypeNum.DateTime:
                    return ValueProxy<TLeftValue>.Proxy.ActualValue<DateTime>(left).CompareTo(ValueProxy<TRightValue>.Proxy.ActualValue<DateTime>(right));

                case VariantTypeNum.Decimal:
                    return ValueProxy<TLeftValue>.Proxy.ActualValue<decimal>(left).CompareTo(ValueProxy<TRightValue>.Proxy.ActualValue<decimal>(right));

                case VariantTypeNum.ByteArray:
                    return CompareTo(ValueProxy<TLeftValue>.Proxy.ActualValue<byte[]>(left), ValueProxy<TRightValue>.Proxy.ActualValue<byte[]>(right));

                // Each side is unwrapped as a sequence of its own value type and handed to the
                // list overload below. That overload calls Compare on each pair of elements, so
                // nested lists recurse.
                case VariantTypeNum.ValueList:
                    return
                        CompareTo(
                            ValueProxy<TLeftValue>.Proxy.ActualValue<IEnumerable<TLeftValue>>(left),
                            ValueProxy<TRightValue>.Proxy.ActualValue<IEnumerable<TRightValue>>(right));

                // Sentinal, EnhancedValue, AppDefined and any other type number have no ordering
                // here and throw.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        private int CompareTo(
                    IEnumerable<KeyValuePair<string, TLeftValue>> leftList,
                    IEnumerable<KeyValuePair<string, TRightValue>> rightList)
        {
            return leftList.SequenceCompare(rightList, CompareKeyValuePairs);
        }

        /// <summary>
        /// Keys decide first, and values are compared only when the keys match. For example, ("a",
        /// 5) sorts before ("b", 1) whatever the values.
        /// </summary>
        private int CompareKeyValuePairs(KeyValuePair<string, TLeftValue> left, KeyValuePair<string, TRightValue> right)
        {
            int comparison = left.Key.CompareTo(right.Key);
            if (comparison != 0)
                return comparison;

            return Compare(left.Value, right.Value);
        }

        private int CompareTo(IEnumerable<TLeftValue> leftList, IEnumerable<TRightValue> rightList)
        {
            return leftList.SequenceCompare(rightList, Compare);
        }

        internal static int CompareTo(byte[] left, byte[] right)
        {
            // Length decides before content, so {0,0,0} sorts after {9} because 3 is greater than
            // 1, even though its first byte is smaller.
            int comparison = left.Length.CompareTo(right.Length);
            if (comparison != 0)
                return comparison;

            return left.SequenceCompare(right, (l, r) => l.CompareTo(r));
        }
    }
}
