/*
 * Static extension helpers that let the runtime inspect and convert values held behind an
 * IRuntimeValueProxy<TValue>, where TValue is an opaque class whose real type is reported as a
 * variant type code. Callers test a value against a one-character type code with
 * MatchesTypeCodeString and then coerce it with ConvertUsingTypeCode. Both report bad codes
 * through a caller-owned ref flag that they set but never clear. Bulk conversions wrap the proxy's
 * single-value converters in lazy iterators whose failure behaviour follows
 * ValueConverterErrorHandling, while ConvertToType throws on failure instead. Compare orders
 * values with a small tolerance for numbers and falls back to ordering by type code, and
 * AsMxPrefixedString and CreateFromMxPrefixedString write simple values to one-letter-prefixed
 * text and read them back. Most helpers reach values through the shared
 * RuntimeValueProxy<TValue>.Proxy instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Sollavo.Core;
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Values.Proxy
{
    public static class ValueConverterExtensions
    {
        /// <summary>
        /// Tolerance used by Compare: two numbers count as equal when their difference is within
        /// this factor times the magnitude of the first, and a number counts as equal to Empty when
        /// its magnitude is within this value itself.
        /// </summary>
        public const double FudgeFactor = 2.5E-16;

        /// <summary>
        /// True only for values strictly below zero, so 0.0, -0.0 and NaN all give false.
        /// </summary>
        public static bool IsNeg(double argument)
        {
            return argument < 0.0;
        }

        /// <summary>
        /// Scales a magnitude into the positive tolerance bound that Compare checks a non-negative
        /// difference against; for 4.0 this gives 1E-15.
        /// </summary>
        public static double FudgeFp(this double value)
        {
            return value*ValueConverterExtensions.FudgeFactor;
        }

        /// <summary>
        /// Negative counterpart of FudgeFp, giving the lower bound for a negative difference; for
        /// 4.0 this gives -1E-15.
        /// </summary>
        public static double FudgeFpNeg(this double value)
        {
            return value*-ValueConverterExtensions.FudgeFactor;
        }

        /// <summary>
        /// Coerces a value to the type named by a one-character code, usually after
        /// MatchesTypeCodeString has accepted it. Codes that only name a test (e, u, p, z, A, E)
        /// and unknown codes set gotError and return the value unchanged, while '_' passes it
        /// through untouched. gotError is only ever set to true here, so the caller must reset it
        /// between calls.
        /// </summary>
        public static TValue ConvertUsingTypeCode<TValue>(this IRuntimeValueProxy<TValue> proxy,
            TValue value, string typeCodeString, ref bool gotError) where TValue : class
        {
            // Kept apart from gotError: a failed conversion is recorded here and turned into
            // UnsetValue at the end rather than reported to the caller.
            var gotErrorInConversion = false;
            switch (typeCodeString)
            {
                case "e":
                case "u":
                case "p":
                case "z":
                    gotError = true;
                    break;
                case "d":
                case "N":
                    value =
                        proxy.CreateValue(proxy.ConvertToDouble(value,
                            ref gotErrorInConversion));
                    break;
                // Unlike 'N', 'n' does not send Empty to ConvertToDouble; it returns UnsetValue at
                // once. This matches MatchesTypeCodeString, where 'n' leaves Empty out and 'N'
                // accepts it.
                case "n":
                    if (proxy.IsEmpty(value))
                    {
                        return ValueProxy<TValue>.UnsetValue;
                    }
                    value =
                        proxy.CreateValue(proxy.ConvertToDouble(value,
                            ref gotErrorInConversion));
                    break;
                case "i":
                    value =
                        proxy.CreateValue(proxy.ConvertToInt32(value,
                            ref gotErrorInConversion));
                    break;
                case "B":
                    value =
                        proxy.CreateValue(proxy.ConvertToBool(value,
                            ref gotErrorInConversion));
                    break;
                case "T":
                    value =
                        proxy.CreateValue(proxy.ConvertToString(value,
                            ref gotErrorInConversion));
                    break;
                case "g":
                    value =
                        proxy.CreateValue(proxy.ConvertToGuid(value,
                            ref gotErrorInConversion));
                    break;
                case "D":
                    value = proxy.CreateValue(proxy.ConvertToDateTime(
                        value, ref gotErrorInConversion));
                    break;
                case "c":
                    value =
                        proxy.CreateValue(proxy.ConvertToDecimal(value,
                            ref gotErrorInConversion));
                    break;
                // "b" matches byte arrays in MatchesTypeCodeString, and this branch converts to
                // a byte array.
                case "b":
                    value =
                        proxy.CreateValue(proxy.ConvertToByteArray(value,
                            ref gotErrorInConversion));
                    break;
                // The conversion flag is checked before CreateValueFromList is called, so a failed
                // list conversion never reaches the creator and ends as UnsetValue below.
                case "L":
                {
                    var list = proxy.ConvertToValueList(value,
                        ref gotErrorInConversion);
                    if (gotErrorInConversion) break;
                    value =
                        proxy.CreateValueFromList(list);
                    break;
                }
                case "A":
                    gotError = true;
                    // In Excel, if the array was passed by reference and the 
                    // parameter is not the correct type_text - #VALUE! No error if
                    // value was passed by value and there are cast functions
                    // Of course, if cast functions the error would be in the actual
                    // conversion function
                    break;
                case "E":
                    gotError = true;
                    break;
                case "_":
                    // No changes, any value passed
                    break;
                default:
                    gotError = true;
                    break;
            }
            // Conversion failures leave gotError as it was, so the caller sees them only as an
            // UnsetValue result. Example: code 'i' on a value that ConvertToInt32 rejects returns
            // UnsetValue with gotError still false.
            if (gotErrorInConversion)
            {
                // #VALUE! error checking does not abruptly stop evaluation
                value = ValueProxy<TValue>.UnsetValue;
            }
            return value;
        }

        /// <summary>
        /// Tests whether a value's runtime type fits a one-character type code without changing the
        /// value; gotError is set for codes that cannot be tested and is never cleared.
        /// </summary>
        public static bool MatchesTypeCodeString<TValue>(this IRuntimeValueProxy<TValue> proxy,
            TValue value, string typeCodeString, ref bool gotError) where TValue : class
        {
            switch (typeCodeString)
            {
                case "_":
                    return true;
                case "e":
                    return proxy.IsEmpty(value);
                case "u":
                    return proxy.IsUnset(value);
                // 'p' never matches and always reports an error, the same result an unknown code
                // gets from the default branch.
                case "p":
                    gotError = true;
                    return false;
                case "z":
                    return proxy.IsAppDefinedValue(value);
                case "d":
                    return proxy.IsDouble(value);
                // 'N' accepts any numeric type and also Empty, which ConvertUsingTypeCode then
                // passes to ConvertToDouble; 'n' below leaves Empty out.
                case "N":
                {
                    var valueType = proxy.GetValueType(value);
                    return valueType == VariantType.Double ||
                           valueType == VariantType.Int32 ||
                           valueType == VariantType.Decimal ||
                           valueType == VariantType.Empty;
                }
                case "n":
                {
                    var valueType = proxy.GetValueType(value);
                    return valueType == VariantType.Double ||
                           valueType == VariantType.Int32 ||
                           valueType == VariantType.Decimal;
                }
                case "i":
                    return proxy.IsInt32(value);
                case "B":
                    return proxy.IsBool(value);
                case "T":
                    return proxy.IsString(value);
                case "g":
                    return proxy.IsGuid(value);
                case "D":
                    return proxy.IsDateTime(value);
                case "c":
                    return proxy.IsDecimal(value);
                case "b":
                    return proxy.IsByteArray(value);
                case "L":
                    return proxy.IsValueList(value);
                // 'A' accepts both value arrays and cell data arrays, while 'L' above accepts only
                // value lists.
                case "A":
                    return proxy.IsValueArray(value) || proxy.IsCellDataArray(value);
                case "E":
                    return proxy.IsError(value);
                default:
                    gotError = true;
                    return false;
            }
        }

        /// <summary>
        /// Maps an error-handling mode to the value a caller should use after a failed conversion.
        /// ReturnError yields the supplied errorResult, ReturnDefault yields default(TResult), and
        /// Skip also yields the default but sets skip so the caller drops the item. Fail throws
        /// InvalidOperationException before skip is assigned, and an unrecognised mode throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static TResult StandardConversionErrorHandling<TResult>(ValueConverterErrorHandling
            errorHandlingMode, TResult errorResult, out bool skip)
        {
            switch (errorHandlingMode)
            {
                case ValueConverterErrorHandling.ReturnError:
                    skip = false;
                    return errorResult;
                case ValueConverterErrorHandling.Fail:
                    throw new InvalidOperationException("Error converting value");
                case ValueConverterErrorHandling.ReturnDefault:
                    skip = false;
                    return default(TResult);
                case ValueConverterErrorHandling.Skip:
                    skip = true;
                    return default(TResult);
                default:
                    throw new ArgumentOutOfRangeException("errorHandlingMode");
            }
        }

        // Have a look at the actual value in the .NET type
        // Should only be used when debugging and for 'exact' comparison
        public static object AsObject<TValue>(this IRuntimeValueProxy<TValue> valueProxy, TValue value) where TValue : class
        {
            // Reads through the shared RuntimeValueProxy<TValue>.Proxy instance and returns the
            // stored value as a plain object.
            return RuntimeValueProxy<TValue>.Proxy.ActualValue<object>(value);
        }

        /// <summary>
        /// Applies a per-value conversion lazily: nothing runs and nothing is thrown until the
        /// result is enumerated, and each failure is handled as it is reached.
        /// </summary>
        public static IEnumerable<TResult> Convert<TValue, TResult>(this IRuntimeValueProxy<TValue> valueProxy,
            ConversionFunction<TValue, TResult> conversion,
            ValueConverterErrorHandling errorHandling,
            IEnumerable<TValue> values)
            where TValue : class
        {
            foreach (var value in values)
            {
                // Each value gets a fresh error flag, so one failure does not carry over to the
                // next value.
                bool gotError = false;
                var converted = conversion(value, ref gotError);
                if (gotError)
                {
                    // Only Skip, Fail and ReturnDefault are handled when a value fails. Any other
                    // mode, ReturnError among them, throws ArgumentOutOfRangeException at that
                    // point of the enumeration, but only once some value actually fails.
                    switch (errorHandling)
                    {
                        case ValueConverterErrorHandling.Skip:
                            continue;
                        case ValueConverterErrorHandling.Fail:
                            throw new ArgumentOutOfRangeException("values", value,
                                "Cannot convert value");
                        case ValueConverterErrorHandling.ReturnDefault:
                            yield return default(TResult);
                            continue;
                        default:
                            throw new ArgumentOutOfRangeException("errorHandling");
                    }
                }
                yield return converted;
            }
        }

        /// <summary>
        /// Reads the stored number without coercion: Int32 values are widened to double, Double
        /// values are returned as stored, and every other type throws InvalidCastException. Compare
        /// calls this only after IsNumeric has accepted the value.
        /// </summary>
        public static double ActualNumericValue<TValue>(this IRuntimeValueProxy<TValue> valueProxy,
            TValue value)
            where TValue : class
        {
            switch (RuntimeValueProxy<TValue>.Proxy.GetValueType(value))
            {
                case (int)VariantTypeNum.Int32:
                    return RuntimeValueProxy<TValue>.Proxy.ActualValue<int>(value);
                case (int)VariantTypeNum.Double:
                    return RuntimeValueProxy<TValue>.Proxy.ActualValue<double>(value);
                default:
                    throw new InvalidCastException("ActualNumericValue called on type other than double or int");
            }
        }

        /// <summary>
        /// Converts to a CLR type chosen by the type argument. Non-nullable targets are mapped to a
        /// variant type through RuntimeVariantTypeGenericHelper and passed to the overload below,
        /// so failures throw InvalidCastException. Of the nullable types only DateTime? is handled:
        /// Empty and Unset become null, a successful conversion is wrapped, and a failed one throws
        /// InvalidCastException. Any other nullable throws NotImplementedException.
        /// </summary>
        public static TResult ConvertToType<TValue, TResult>(this IRuntimeValueProxy<TValue> valueProxy, TValue value)
            where TValue : class
        {
            var nullable = Nullable.GetUnderlyingType(typeof(TResult));
            if (nullable == null)
            {
                return
                    (TResult)
                        valueProxy.ConvertToType(value,
                            Implementation.RuntimeVariantTypeGenericHelper<TValue, TResult>.VariantType);
            }
            if (nullable == typeof(DateTime))
            {
                DateTime? nullableResult = null;
                if (RuntimeValueProxy<TValue>.Proxy.IsEmpty(value) ||
                    RuntimeValueProxy<TValue>.Proxy.IsUnset(value))
                {
                    // The cast goes through object because the compiler cannot convert DateTime?
                    // directly to the open TResult.
                    return (TResult)(object)nullableResult;
                }
                var gotError = false;
                var result =
                    RuntimeValueProxy<TValue>.Proxy.ConvertToDateTime(value,
                        ref gotError);
                if (!gotError)
                {
                    nullableResult = result;
                    return (TResult)(object)nullableResult;
                }
                throw new InvalidCastException();
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Converts to the requested variant type and throws on failure instead of returning an
        /// error value, unlike ConvertUsingTypeCode, which yields UnsetValue. Empty, Unknown and
        /// Unset are not valid targets and throw InvalidOperationException, and unlisted types
        /// throw ArgumentOutOfRangeException. Results come back as object, which is why the generic
        /// overload casts them.
        /// </summary>
        public static object ConvertToType<TValue>(this IRuntimeValueProxy<TValue> valueProxy, TValue value,
            VariantType toType)
            where TValue : class
        {
            object result;
            var gotError = false;
            switch (toType)
            {
                case (int)VariantTypeNum.Empty:
                case (int)VariantTypeNum.Unknown:
                case (int)VariantTypeNum.Unset:
                    throw new InvalidOperationException();
                case (int)VariantTypeNum.Double:
                    result = RuntimeValueProxy<TValue>.Proxy.ConvertToDouble(value, ref gotError);
                    break;
                case (int)VariantTypeNum.Int32:
                    result = RuntimeValueProxy<TValue>.Proxy.ConvertToInt32(value, ref gotError);
                    break;
                case (int)VariantTypeNum.String:
                    result = RuntimeValueProxy<TValue>.Proxy.ConvertToString(value, ref gotError);
                    break;
                case (int)VariantTypeNum.Boolean:
                    result = RuntimeValueProxy<TValue>.Proxy.ConvertToBool(value, ref gotError);
                    break;
                case (int)VariantTypeNum.Guid:
                    result = RuntimeValueProxy<TValue>.Proxy.ConvertToGuid(value, ref gotError);
                    break;
                case (int)VariantTypeNum.DateTime:
                    result = RuntimeValueProxy<TValue>.Proxy.ConvertToDateTime(value, ref gotError);
                    break;
                case (int)VariantTypeNum.ValueList:
                    result = RuntimeValueProxy<TValue>.Proxy.ConvertToValueList(value, ref gotError);
                    break;
                case (int)VariantTypeNum.ByteArray:
                    result = RuntimeValueProxy<TValue>.Proxy.ConvertToByteArray(value, ref gotError);
                    break;
                case (int)VariantTypeNum.Decimal:
                    result = RuntimeValueProxy<TValue>.Proxy.ConvertToDecimal(value, ref gotError);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            if (gotError)
            {
                throw new InvalidCastException("Error converting value to '" + toType.Name + "'");
            }
            return result;
        }

        /// <summary>
        /// Lazy bulk conversion to strings: the proxy's ConvertToString method group is passed as
        /// the ConversionFunction, so failures follow the rules of Convert. The integer, boolean
        /// and double variants below work the same way with their own converters.
        /// </summary>
        public static IEnumerable<string> ConvertToStrings<TValue>(this IRuntimeValueProxy<TValue> valueProxy,
            ValueConverterErrorHandling errorHandling,
            IEnumerable<TValue> values) where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.Convert(
                RuntimeValueProxy<TValue>.Proxy.ConvertToString,
                errorHandling,
                values);
        }

        public static IEnumerable<int> ConvertToIntegers<TValue>(this IRuntimeValueProxy<TValue> valueProxy,
            ValueConverterErrorHandling errorHandling,
            IEnumerable<TValue> values) where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.Convert(
                RuntimeValueProxy<TValue>.Proxy.ConvertToInt32,
                errorHandling,
                values);
        }

        public static IEnumerable<bool> ConvertToBooleans<TValue>(this IRuntimeValueProxy<TValue> valueProxy,
            ValueConverterErrorHandling errorHandling,
            IEnumerable<TValue> values) where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.Convert(
                RuntimeValueProxy<TValue>.Proxy.ConvertToBool,
                errorHandling,
                values);
        }

        public static IEnumerable<double> ConvertToDoubles<TValue>(this IRuntimeValueProxy<TValue> valueProxy,
            ValueConverterErrorHandling errorHandling,
            IEnumerable<TValue> values) where TValue : class
        {
            return RuntimeValueProxy<TValue>.Proxy.Convert(
                RuntimeValueProxy<TValue>.Proxy.ConvertToDouble,
                errorHandling,
                values);
        }

        /// <summary>
        /// Passes values through lazily and calls gotErrorAction once for each error value reached
        /// during enumeration. With shortCircuitOnError the sequence ends at the first error, and
        /// that error value is not yielded; without it, error values are yielded like any other
        /// value.
        /// </summary>
        public static IEnumerable<TValue> CheckForErrors<TValue>(this IRuntimeValueProxy<TValue> valueProxy,
            Action gotErrorAction,
            bool shortCircuitOnError,
            IEnumerable<TValue> values) where TValue : class
        {
            foreach (var value in values)
            {
                if (RuntimeValueProxy<TValue>.Proxy.IsError(value))
                {
                    gotErrorAction();
                    if (shortCircuitOnError)
                    {
                        yield break;
                    }
                }
                yield return value;
            }
        }

        /// <summary>
        /// Copies a simple value from one value representation to another by unwrapping it through
        /// the source proxy and rebuilding it with the destination creator. Numbers keep their
        /// Double or Int32 type, Empty becomes the creator's empty value, and errors are copied by
        /// their CalcValueError. Guid, array, reference, lambda and app-defined values throw, as
        /// does any type code not listed.
        /// </summary>
        public static TDstValue DuplicateSimpleValue<TSrcValue, TDstValue>(this IRuntimeValueProxy<TSrcValue> valueProxy, 
            TSrcValue value, IRuntimeValueCreator<TDstValue> creator)
            where TSrcValue : class where TDstValue : class
        {
            switch (RuntimeValueProxy<TSrcValue>.Proxy.GetValueType(value))
            {
                case (int)VariantTypeNum.Unknown:
                    throw new InvalidOperationException(
                        "Source value reported Null type! (which should not happen) Cannot duplicate");
                case (int)VariantTypeNum.Double:
                    return creator.CreateValue(
                        RuntimeValueProxy<TSrcValue>.Proxy.ActualValue<double>(value));
                case (int)VariantTypeNum.Int32:
                    return creator.CreateValue(
                        RuntimeValueProxy<TSrcValue>.Proxy.ActualValue<int>(value));
                case (int)VariantTypeNum.String:
                    return creator.CreateValue(
                        RuntimeValueProxy<TSrcValue>.Proxy.ActualValue<string>(value));
                case (int)VariantTypeNum.Boolean:
                    return creator.CreateValue(
                        RuntimeValueProxy<TSrcValue>.Proxy.ActualValue<bool>(value));
                case (int)VariantTypeNum.Guid:
                    throw new NotImplementedException("Guid value duplicator not implemented");
                case (int)RuntimeVariantTypeNum.Error:
                    return creator.CreateValue(
                        RuntimeValueProxy<TSrcValue>.Proxy.ActualValue<CalcValueError>(value));
                case (int)VariantTypeNum.Empty:
                    return creator.CreateEmptyValue();
                case (int)RuntimeVariantTypeNum.ValueArray:
                case (int)RuntimeVariantTypeNum.CellDataArray:
                case (int)RuntimeVariantTypeNum.ArrayRef:
                case (int)RuntimeVariantTypeNum.Lambda:
                case (int)VariantTypeNum.AppDefined:
                    throw new InvalidOperationException(
                        "Cannot duplicate complex value types using this method");
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Orders two values and returns -1, 0 or 1. Number against number, number or string
        /// against Empty, string against string, bool against bool and error against error are
        /// compared by value. Any other pair, such as a number against a string, is ordered by
        /// variant type code, and two arrays or two array references throw NotImplementedException.
        /// </summary>
        public static int Compare<TValue>(this IRuntimeValueProxy<TValue> valueProxy, TValue v1, TValue v2) where TValue : class
        {
            if (RuntimeValueProxy<TValue>.Proxy.IsNumeric(v1))
            {
                var dv1 = valueProxy.ActualNumericValue(v1);
                if (RuntimeValueProxy<TValue>.Proxy.IsNumeric(v2))
                {
                    var dv2 = valueProxy.ActualNumericValue(v2);
                    // Excel comparison not quite exact equality
                    var diff = dv1 - dv2;
                    // The tolerance is relative to v1 only. Example: v1 = 4 and v2 = the next
                    // double above 4 give a diff of about -8.9E-16, which lies within
                    // FudgeFpNeg(4) = -1E-15, so the result is 0. With v1 = 0 the tolerance is
                    // zero, and only exact equality returns 0.
                    var absdv1 = dv1 < 0 ? -dv1 : dv1;
                    if (!(diff < 0))
                    {
                        return diff <= FudgeFp(absdv1) ? 0 : 1;
                    }
                    return diff >= FudgeFpNeg(absdv1) ? 0 : -1;
                }
                // Empty counts as zero with an absolute tolerance: a number of 1E-16 compares
                // equal to Empty, while 0.001 is greater.
                if (RuntimeValueProxy<TValue>.Proxy.IsEmpty(v2))
                {
                    // Untyped interpreted as zero (see Calc documentation)
                    // (The actual comparison uses the algorithm of the individual OpCode)
                    if (!(dv1 < 0))
                    {
                        return dv1 <= FudgeFactor ? 0 : 1;
                    }
                    return dv1 >= -FudgeFactor ? 0 : -1;
                }
            }
            else if (RuntimeValueProxy<TValue>.Proxy.IsNumeric(v2))
            {
                // Mirror of the Empty case above with the result signs swapped, because Empty is
                // now on the left.
                var dv2 = valueProxy.ActualNumericValue(v2);
                if (RuntimeValueProxy<TValue>.Proxy.IsEmpty(v1))
                {
                    if (!(dv2 < 0))
                    {
                        return dv2 <= FudgeFactor ? 0 : -1;
                    }
                    return dv2 >= -FudgeFactor ? 0 : 1;
                }
            }
            else if (RuntimeValueProxy<TValue>.Proxy.IsString(v1))
            {
                // Strings compare with string.CompareTo, which is culture-sensitive under the
                // current culture, so their order can change with the thread's culture.
                if (RuntimeValueProxy<TValue>.Proxy.IsString(v2))
                {
                    return RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(v1)
                        .CompareTo(RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(v2));
                }
                // Empty equals only a null or empty string; any other string is greater than
                // Empty.
                if (RuntimeValueProxy<TValue>.Proxy.IsEmpty(v2))
                {
                    return string.IsNullOrEmpty(RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(v1)) ? 0 : 1;
                }
            }
            else if (RuntimeValueProxy<TValue>.Proxy.IsString(v2))
            {
                if (RuntimeValueProxy<TValue>.Proxy.IsEmpty(v1))
                {
                    return string.IsNullOrEmpty(RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(v2)) ? 0 : -1;
                }
            }
            else
            {
                // false orders below true, and equal booleans return 0.
                if (RuntimeValueProxy<TValue>.Proxy.IsBool(v1) && RuntimeValueProxy<TValue>.Proxy.IsBool(v2))
                {
                    var b1 = RuntimeValueProxy<TValue>.Proxy.ActualValue<bool>(v1);
                    var b2 = RuntimeValueProxy<TValue>.Proxy.ActualValue<bool>(v2);
                    if (!b1)
                    {
                        if (b2)
                        {
                            return -1;
                        }
                    }
                    if (b1 && !b2)
                    {
                        return 1;
                    }
                    return 0;
                }
                // Errors are ordered by their CalcValueError values.
                if (RuntimeValueProxy<TValue>.Proxy.IsError(v1) && RuntimeValueProxy<TValue>.Proxy.IsError(v2))
                {
                    var e1 = RuntimeValueProxy<TValue>.Proxy.ActualValue<CalcValueError>(v1);
                    var e2 = RuntimeValueProxy<TValue>.Proxy.ActualValue<CalcValueError>(v2);
                    if (e1 < e2)
                    {
                        return -1;
                    }
                    if (e1 > e2)
                    {
                        return 1;
                    }
                    return 0;
                }
                if(RuntimeValueProxy<TValue>.Proxy.IsValueArray(v1) && 
                    RuntimeValueProxy<TValue>.Proxy.IsValueArray(v2))
                {
                    throw new NotImplementedException("No comparison for Arrays yet");
                }
                if (RuntimeValueProxy<TValue>.Proxy.IsArrayRef(v1) &&
                    RuntimeValueProxy<TValue>.Proxy.IsArrayRef(v2))
                {
                    throw new NotImplementedException("No comparison for Arrays yet");
                }
            }
            // Reached when no branch above has decided. Values of different kinds are ordered by
            // their variant type codes, and two values of the same unhandled kind, such as two
            // Empty values, compare equal.
            var vt1 = RuntimeValueProxy<TValue>.Proxy.GetValueType(v1);
            var vt2 = RuntimeValueProxy<TValue>.Proxy.GetValueType(v2);
            if (vt1 < vt2)
                return -1;
            if (vt1 > vt2)
                return 1;
            return 0;
        }

        /// <summary>
        /// Reads text written by AsMxPrefixedString: the first character selects the kind and the
        /// rest is the payload. Null or empty text, an unknown prefix, a boolean payload other than
        /// T or F, and N followed by anything all throw FormatException.
        /// </summary>
        public static TValue CreateFromMxPrefixedString<TValue>(this IRuntimeValueProxy<TValue> valueProxy, string text) where TValue : class
        {
            // The inverse of AsMxPrefixedString; a whole "R" number reads back as Int32.
            if (string.IsNullOrEmpty(text))
                throw new FormatException("Empty prefixed value");
            string rest = text.Substring(1);
            switch (text[0])
            {
                case 'R':
                    int i;
                    // Whole numbers that fit Int32 come back as Int32 and anything else is parsed
                    // as double. For example, 'R2.5' gives a Double, while a bare 'R' makes
                    // double.Parse throw FormatException.
                    if (int.TryParse(rest, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                        return valueProxy.CreateValue(i);
                    return valueProxy.CreateValue(double.Parse(rest, NumberStyles.Float, CultureInfo.InvariantCulture));
                case 'S':
                    // The whole remainder is the string, so a bare 'S' gives an empty string.
                    return valueProxy.CreateValue(rest);
                case 'B':
                    if (rest == "T" || rest == "F")
                        return valueProxy.CreateValue(rest == "T");
                    break;
                case 'N':
                    if (rest.Length == 0)
                        return ValueProxy<TValue>.EmptyValue;
                    break;
            }
            throw new FormatException("Bad prefixed value: " + text);
        }

        /// <summary>
        /// Writes a simple value as a one-letter prefix followed by its payload: R for Double and
        /// Int32, S for strings, BT or BF for booleans, and a bare N for Empty. Double uses the
        /// round-trip 'R' format string. Strings are appended without escaping, which works because
        /// the reader looks only at the first character. Guid, error and complex values throw
        /// NotImplementedException.
        /// </summary>
        public static string AsMxPrefixedString<TValue>(this IRuntimeValueProxy<TValue> valueProxy, TValue value) where TValue : class
        {
            var sb = new StringBuilder();
            switch (RuntimeValueProxy<TValue>.Proxy.GetValueType(value))
            {
                    // Reminder: Error is a simple value
                case (int)VariantTypeNum.Unknown:
                    throw new InvalidOperationException();
                case (int)VariantTypeNum.Double:
                    sb.Append('R');
                    sb.Append(RuntimeValueProxy<TValue>.Proxy.ActualValue<double>(value).ToString("R"));
                    break;
                case (int)VariantTypeNum.Int32:
                    sb.Append('R');
                    sb.Append(RuntimeValueProxy<TValue>.Proxy.ActualValue<int>(value));
                    break;
                case (int)VariantTypeNum.String:
                    sb.Append('S');
                    sb.Append(RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(value));
                    break;
                case (int)VariantTypeNum.Boolean:
                    sb.Append(RuntimeValueProxy<TValue>.Proxy.ActualValue<bool>(value)
                        ? "BT"
                        : "BF");
                    break;
                case (int)VariantTypeNum.Empty:
                    sb.Append('N');
                    break;
                case (int)VariantTypeNum.Guid:
                case (int)RuntimeVariantTypeNum.Error:
                case (int)RuntimeVariantTypeNum.ValueArray:
                case (int)RuntimeVariantTypeNum.CellDataArray:
                case (int)RuntimeVariantTypeNum.ArrayRef:
                case (int)RuntimeVariantTypeNum.Lambda:
                case (int)VariantTypeNum.AppDefined:
                    throw new NotImplementedException();
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return sb.ToString();
        }
    }
}
