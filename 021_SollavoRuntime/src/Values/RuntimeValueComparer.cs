/*
 * Orders two runtime values whose left and right sides may use different value types. The value
 * types are compared first, so values of different kinds are ordered by type alone. Only values of
 * the same type are compared by content, through the proxy for each side. Lists and byte arrays
 * are compared element by element, and list elements are fed back through Compare so that nested
 * values follow the same rules.
 */
using System;
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Values
{
    public class RuntimeValueComparer<TLeftValue, TRightValue> : IComparer<TLeftValue, TRightValue>
        where TLeftValue : class
        where TRightValue : class
    {
        public int Compare(TLeftValue left, TRightValue right)
        {
            var leftValueType = RuntimeValueProxy<TLeftValue>.Proxy.GetValueType(left);
            var rightValueType = RuntimeValueProxy<TRightValue>.Proxy.GetValueType(right);

            // Type order wins over content: a double and a string never reach the value
            // comparison, whatever they contain.
            var typeCompared = leftValueType.CompareTo(rightValueType);
            if (typeCompared != 0)
                return typeCompared;

            // Both sides now share a type, so reading the left type number is enough to pick the
            // case.
            var typeSpecifier = leftValueType.TypeNum;

            switch (typeSpecifier)
            {
                case (int)VariantTypeNum.Double:
                    return RuntimeValueProxy<TLeftValue>.Proxy.ActualValue<double>(left).CompareTo(RuntimeValueProxy<TRightValue>.Proxy.ActualValue<double>(right));

                case (int)VariantTypeNum.Int32:
                    return RuntimeValueProxy<TLeftValue>.Proxy.ActualValue<int>(left).CompareTo(RuntimeValueProxy<TRightValue>.Proxy.ActualValue<int>(right));

                case (int)VariantTypeNum.String:
                    // String.CompareTo uses a culture-sensitive comparison with the current
                    // culture, not an ordinal one.
                    return RuntimeValueProxy<TLeftValue>.Proxy.ActualValue<string>(left).CompareTo(RuntimeValueProxy<TRightValue>.Proxy.ActualValue<string>(right));

                case (int)VariantTypeNum.Boolean:
                    return RuntimeValueProxy<TLeftValue>.Proxy.ActualValue<bool>(left).CompareTo(RuntimeValueProxy<TRightValue>.Proxy.ActualValue<bool>(right));

                case (int)VariantTypeNum.Guid:
                    return RuntimeValueProxy<TLeftValue>.Proxy.ActualValue<Guid>(left).CompareTo(RuntimeValueProxy<TRightValue>.Proxy.ActualValue<Guid>(right));

                case (int)RuntimeVariantTypeNum.Error:
                    // Errors are ordered by the underlying values of the CalcValueError
                    // enumeration.
                    return RuntimeValueProxy<TLeftValue>.Proxy.ActualValue<CalcValueError>(left).CompareTo(RuntimeValueProxy<TRightValue>.Proxy.ActualValue<CalcValueError>(right));

                case (int)VariantTypeNum.DateTime:
                    return RuntimeValueProxy<TLeftValue>.Proxy.ActualValue<DateTime>(left).CompareTo(RuntimeValueProxy<TRightValue>.Proxy.ActualValue<DateTime>(right));

                case (int)VariantTypeNum.Decimal:
                    return RuntimeValueProxy<TLeftValue>.Proxy.ActualValue<decimal>(left).CompareTo(RuntimeValueProxy<TRightValue>.Proxy.ActualValue<decimal>(right));

                case (int)VariantTypeNum.ByteArray:
                    // Byte arrays go to the static helper below, which checks length before
                    // contents.
                    return CompareTo(RuntimeValueProxy<TLeftValue>.Proxy.ActualValue<byte[]>(left), RuntimeValueProxy<TRightValue>.Proxy.ActualValue<byte[]>(right));

                case (int)VariantTypeNum.ValueList:
                    // Each pair of elements is compared with Compare itself, so a list of lists is
                    // compared recursively.
                    return CompareTo(RuntimeValueProxy<TLeftValue>.Proxy.ActualValue<IEnumerable<TLeftValue>>(left), RuntimeValueProxy<TRightValue>.Proxy.ActualValue<IEnumerable<TRightValue>>(right));

                case (int)VariantTypeNum.Unknown:
                case (int)VariantTypeNum.Empty:
                    // Unknown and Empty values carry no content, so two values of the same such
                    // type compare equal.
                    return 0;

                case (int)RuntimeVariantTypeNum.Reference:
                case (int)VariantTypeNum.AppDefined:

                case (int)RuntimeVariantTypeNum.Lambda:
                case (int)RuntimeVariantTypeNum.ArrayRef:
                case (int)RuntimeVariantTypeNum.ReflectedReference:
                {
                    throw new NotImplementedException("Comparison for this value type not implemented");
                }

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private int CompareTo(IEnumerable<KeyValuePair<string, TLeftValue>> leftList, IEnumerable<KeyValuePair<string, TRightValue>> rightList)
        {
            return leftList.SequenceCompare(rightList, CompareKeyValuePairs);
        }

        private int CompareKeyValuePairs(KeyValuePair<string, TLeftValue> left, KeyValuePair<string, TRightValue> right)
        {
            // Keys are compared first with String.CompareTo, and only equal keys fall through to
            // comparing the values.
            var keyCompared = left.Key.CompareTo(right.Key);
            if (keyCompared != 0)
                return keyCompared;

            return Compare(left.Value, right.Value);
        }

        private int CompareTo(IEnumerable<TLeftValue> leftList, IEnumerable<TRightValue> rightList)
        {
            return leftList.SequenceCompare(rightList, Compare);
        }

        internal static int CompareTo(byte[] left, byte[] right)
        {
            // Length decides first, so a shorter array is always smaller: {9} orders before {0, 0}
            // even though its first byte is larger.
            var cmp = left.Length.CompareTo(right.Length);
            if (cmp != 0)
                return cmp;
            // Arrays of equal length are compared byte by byte through SequenceCompare.
            return left.SequenceCompare(right, (l,r)=>l.CompareTo(r));
        }
    }
}
