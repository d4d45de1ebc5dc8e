/*
 * Helpers built on IValueProxy and IValueCreator cover numeric unwrapping, a tolerant ordering
 * meant for people, and building values from special type numbers or plain .NET objects.
 * CompareForHumans tries these cases in order: number against number with a relative tolerance,
 * number against Empty, string against string or Empty, and bool against bool. Only after those
 * does it fall back to type-number order and ValueComparer. CreateFromObject classifies an object
 * with VariantType.FromTypeOfObject and dispatches to the matching creator method, reporting
 * unsupported kinds through a flag or an exception.
 */
using System;
using System.Linq;
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values.Proxy.Implementation.CalcValue;

namespace Sollavo.Core.Values.Proxy
{
    public static class ValueProxyExtensions
    {
        /// <summary>
        /// A tolerance of 2.5e-16. It is scaled by magnitude when two numbers are compared, and
        /// used as-is when a number is compared with Empty.
        /// </summary>
        public const double FudgeFactor = 0.00000000000000025;

        public static bool IsNeg(double argument)
        {
            return argument < 0;
        }

        public static double FudgeFp(double value)
        {
            return value*FudgeFactor;
        }

        public static double FudgeFpNeg(double value)
        {
            return value*-FudgeFactor;
        }

        /// <summary>
        /// Int32 values are widened to double so ints and doubles can be compared together; every
        /// other type throws InvalidCastException.
        /// </summary>
        public static double ActualNumericValue<TValue>(this IValueProxy<TValue> converter, TValue value)
        {
            switch ((VariantTypeNum) converter.GetValueType(value).TypeNum)
            {
                case VariantTypeNum.Double:
                    return converter.ActualValue<double>(value);

                case VariantTypeNum.Int32:
                    return converter.ActualValue<int>(value);

                default:
                    throw new InvalidCastException("ActualNumericValue called on type other than double or int");
            }
        }

        public static object AsObject<TValue>(this IValueProxy<TValue> valueProxy, TValue value) where TValue : class
        {
            return valueProxy.ActualValue<object>(value);
        }


        /// <summary>
        /// Unlike ValueComparer, this compares an Int32 and a Double by value, so 3 and 3.0 are
        /// equal.
        /// </summary>
        public static int CompareForHumans<TValue>(this IValueProxy<TValue> converter, TValue v1, TValue v2)
        {
            if (converter.IsNumeric(v1))
            {
                double dVal = ActualNumericValue(converter, v1);
                if (converter.IsNumeric(v2))
                {
                    double dOther = ActualNumericValue(converter, v2);
                    // A difference within |v1| times FudgeFactor counts as equal, and the
                    // tolerance scales with v1 only. With v1 = 10 and v2 = 10.000000000000002,
                    // diff is about -1.8e-15, which is above -2.5e-15, so the result is 0. With v2
                    // = 10.00001, diff is -1e-5, so the result is -1.
                    double diff = dVal - dOther;
                    double absVal = dVal < 0 ? -dVal : dVal;
                    if (!IsNeg(diff))
                    {
                        // diff >= 0
                        return diff <= FudgeFp(absVal) ? 0 : 1;
                    }

                    return diff >= FudgeFpNeg(absVal) ? 0 : -1;
                }

                // Empty acts as zero with a fixed, unscaled tolerance. For example, v1 = 0.5 gives
                // 1, v1 = -3 gives -1, and a v1 within 2.5e-16 of zero gives 0.
                if (converter.IsEmpty(v2))
                {
                    // Empty sorts low
                    if (!IsNeg(dVal))
                    {
                        // dVal >= +0
                        return dVal <= FudgeFactor ? 0 : 1;
                    }

                    return dVal >= -FudgeFactor ? 0 : -1;
                }
            }

            if (converter.IsNumeric(v2))
            {
                double dOther = ActualNumericValue(converter, v2);
                // Mirror of the case above with the signs flipped: Empty against 0.5 gives -1, and
                // Empty against -3 gives 1.
                if (converter.IsEmpty(v1))
                {
                    // Empty sorts low
                    if (!(IsNeg(dOther)))
                    {
                        // dOther >= +0
                        return dOther <= FudgeFactor ? 0 : -1;
                    }

                    return dOther >= -FudgeFactor ? 0 : 1;
                }
            }

            if (converter.IsString(v1))
            {
                if (converter.IsString(v2))
                {
                    return converter.ActualValue<string>(v1).CompareTo(converter.ActualValue<string>(v2));
                }

                // Empty equals a null or zero-length string and sorts below any other string.
                if (converter.IsEmpty(v2))
                {
                    // Empty sorts low
                    return !string.IsNullOrEmpty(converter.ActualValue<string>(v1)) ? 1 : 0;
                }
            }

            if (converter.IsString(v2))
            {
                if (converter.IsEmpty(v1))
                {
                    // Empty sorts low
                    return !string.IsNullOrEmpty(converter.ActualValue<string>(v2)) ? -1 : 0;
                }
            }

            if (converter.IsBool(v1) && converter.IsBool(v2))
            {
                bool b1 = converter.ActualValue<bool>(v1);
                bool b2 = converter.ActualValue<bool>(v2);
                // false sorts before true: (false, true) gives -1, (true, false) gives 1, and
                // equal flags give 0.
                return b1 ? b2 ? 0 : 1 : b1 ? 1 : b2 ? -1 : 0;
            }

            // Mixed pairs not handled above, such as a string against a number or a bool against
            // Empty, are ordered here by type number. Same-type pairs such as dates, GUIDs, or two
            // Empty values go on to ValueComparer, which returns 0 for Empty or Unset pairs.
            VariantType leftType = converter.GetValueType(v1);
            VariantType rightType = converter.GetValueType(v2);
            if (leftType.TypeNum < rightType.TypeNum)
                return -1;

            if (leftType.TypeNum > rightType.TypeNum)
                return 1;

            var comparer = new ValueComparer<TValue, TValue>();
            return comparer.Compare(v1, v2);
        }
        






        /// <summary>
        /// Only Unset, Empty and Sentinal are accepted; any other type number throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static TValue CreateSpecial<TValue>(this IValueCreator<TValue> creator, VariantTypeNum specialType)
        {
            switch (specialType)
            {
                case VariantTypeNum.Unset:
                    return creator.CreateUnsetValue();

                case VariantTypeNum.Empty:
                    return creator.CreateEmptyValue();

                case VariantTypeNum.Sentinal:
                    return creator.CreateSentinalValue();

                default:
                    throw new ArgumentOutOfRangeException("specialType");
            }
        }



        /// <summary>
        /// gotError is only ever set to true, never cleared, so the caller must pass false in; on
        /// error the result stays default(TValue). A null obj maps to Empty and yields the empty
        /// value. A type that FromType cannot classify throws InvalidCastException before this
        /// switch is reached.
        /// </summary>
        public static TValue CreateFromObject<TValue>(this IValueCreator<TValue> creator, object obj, ref bool gotError)
        {
            TValue result = default(TValue);

            switch ((VariantTypeNum) VariantType.FromTypeOfObject<TValue>(obj).TypeNum)
            {
                case VariantTypeNum.Unknown:
                    gotError = true;
                    break;

                case VariantTypeNum.Unset:
                    result = creator.CreateUnsetValue();
                    break;

                case VariantTypeNum.Empty:
                    result = creator.CreateEmptyValue();
                    break;

                case VariantTypeNum.Double:
                    result = creator.CreateValue((double) obj);
                    break;

                case VariantTypeNum.Int32:
                    result = creator.CreateValue((int) obj);
                    break;

                case VariantTypeNum.String:
                    result = creator.CreateValue((string) obj);
                    break;

                case VariantTypeNum.Boolean:
                    result = creator.CreateValue((bool) obj);
                    break;

                case VariantTypeNum.Guid:
                    result = creator.CreateValue((Guid) obj);
                    break;

                case VariantTypeNum.DateTime:
                    result = creator.CreateValue((DateTime) obj);
                    break;

                case VariantTypeNum.ValueList:
                    // The cast holds because FromType picked ValueList only for a type that is or
                    // implements IEnumerable<TValue>.
                    result = creator.CreateValueFromList((System.Collections.Generic.IEnumerable<TValue>) obj);
                    break;

                case VariantTypeNum.ByteArray:
                    result = creator.CreateValue((byte[]) obj);
                    break;

                case VariantTypeNum.Decimal:
                    result = creator.CreateValue((decimal) obj);
                    break;

                case VariantTypeNum.EnhancedValue:
                    // Do not allow direct creation
                    gotError = true;
                    break;

                case VariantTypeNum.Sentinal:
                    result = creator.CreateSentinalValue();
                    break;

                case VariantTypeNum.AppDefined:
                    // Do not allow direct creation
                    gotError = true;
                    break;

            }

            return result;
        }


        /// <summary>
        /// Throwing wrapper around the flag version. obj is never null when gotError is set,
        /// because null maps to Empty, so obj.GetType() in the message always has an object.
        /// </summary>
        public static TValue CreateFromObject<TValue>(this IValueCreator<TValue> creator, object obj)
        {
            bool gotError = false;
            TValue result = CreateFromObject(creator, obj, ref gotError);
            if (gotError)
            {
                throw new InvalidCastException(
                    "Cannot create {0} from object of type {1}".FormatWith(typeof (TValue).Name, obj.GetType().Name));
            }

            return result;
        }
    }
}
