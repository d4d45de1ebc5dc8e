/*
 * Extension methods that turn a possibly indirect calculation value into a concrete CLR value or a
 * sequence. Most methods first resolve references, reflected references and enhanced values
 * through DeepResolveToValue, which runs DeepResolveToValueVisitor. They then read or convert the
 * result through the shared RuntimeValueProxy<TValue>.Proxy. Failures are reported through a ref
 * gotError flag, which the methods here set to true when they fail, so a caller can run several
 * steps and test the flag once. The Result-returning and default-value overloads wrap that flag,
 * and the sequence helpers are lazy iterators whose resolution and error handling run only as the
 * caller enumerates.
 */
namespace Sollavo.Runtime.Reference
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Sollavo.Core;
    using Sollavo.Core.Values.Proxy;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Values.Proxy;

    public static class CalculationContextExtensions
    {
        /// <summary>
        /// Follows references at every level, including those inside app-defined values, lists and
        /// enhanced values, and returns the rebuilt value; a reference the resolver cannot resolve
        /// becomes the runtime invalid-value error instead of an exception.
        /// </summary>
        public static TValue DeepResolveToValue<TValue>(this ICanResolveReferences<TValue> context, TValue value) 
            where TValue : class
        {
            return DeepResolveToValueVisitor<TValue>.Resolve(context, value);
        }

        /// <summary>
        /// Unlike DeepResolveToValue, the visitor used here adds no handling of its own for
        /// app-defined values or lists; it resolves references, reflected references and both parts
        /// of enhanced values.
        /// </summary>
        public static TValue ShallowResolveToValue<TValue>(this ICanResolveReferences<TValue> context, TValue value) 
            where TValue : class
        {
            return ShallowResolveToValueVisitor<TValue>.Resolve(context, value);
        }

        /// <summary>
        /// Loops until the value is a Boolean, resolving one layer per pass; any other final type
        /// sets gotError and the method returns false, so a false result alone cannot tell a
        /// failure from a genuine false.
        /// </summary>
        public static bool ResolveToBool<TValue>(this ICanResolveReferences<TValue> context, TValue value, ref bool gotError) 
            where TValue : class
        {
            var valueType = RuntimeValueProxy<TValue>.Proxy.GetValueType(value);

            // The condition is tested only after a pass, so a caller entering with gotError
            // already true gets at most one resolution step before false is returned.
            do
            {
                switch (valueType)
                {
                    case (int)VariantTypeNum.Boolean:
                        return RuntimeValueProxy<TValue>.Proxy.ActualValue<bool>(value);

                    // Indirect values are deep-resolved and the switch runs again on the type of
                    // the result, so the Boolean check applies to the resolved value.
                    case (int)RuntimeVariantTypeNum.Reference:
                    case (int)RuntimeVariantTypeNum.ReflectedReference:
                    case (int)VariantTypeNum.EnhancedValue:
                        value = context.DeepResolveToValue(value);
                        valueType = RuntimeValueProxy<TValue>.Proxy.GetValueType(value);
                        break;

                    default:
                        gotError = true;
                        break;
                }
            }
            while (!gotError);

            // Reached only when gotError is true.
            return false;
        }

        /// <summary>
        /// Same resolve-and-check loop as ResolveToBool, accepting only app-defined values and
        /// returning the default of AppDefinedValue&lt;TValue&gt; on failure.
        /// </summary>
        public static AppDefinedValue<TValue> ResolveToAppDefinedValue<TValue>(this ICanResolveReferences<TValue> context, TValue value, ref bool gotError)
            where TValue : class
        {
            var valueType = RuntimeValueProxy<TValue>.Proxy.GetValueType(value);

            do
            {
                switch (valueType)
                {
                    case (int)VariantTypeNum.AppDefined:
                        return RuntimeValueProxy<TValue>.Proxy.ActualValue<AppDefinedValue<TValue>>(value);

                    case (int)RuntimeVariantTypeNum.Reference:
                    case (int)RuntimeVariantTypeNum.ReflectedReference:
                    case (int)VariantTypeNum.EnhancedValue:
                        value = context.DeepResolveToValue(value);
                        valueType = RuntimeValueProxy<TValue>.Proxy.GetValueType(value);
                        break;

                    default:
                        gotError = true;
                        break;
                }
            }
            while (!gotError);

            return default(AppDefinedValue<TValue>);
        }

        /// <summary>
        /// Same loop accepting only String values; numbers and booleans are not converted here and
        /// set gotError, unlike ResolveAndConvertToString.
        /// </summary>
        public static string ResolveToString<TValue>(this ICanResolveReferences<TValue> context, TValue value, ref bool gotError) 
            where TValue : class
        {
            var valueType = RuntimeValueProxy<TValue>.Proxy.GetValueType(value);
            do
            {
                switch (valueType)
                {
                    case (int)VariantTypeNum.String:
                        return RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(value);

                    case (int)RuntimeVariantTypeNum.Reference:
                    case (int)RuntimeVariantTypeNum.ReflectedReference:
                    case (int)VariantTypeNum.EnhancedValue:
                        value = context.DeepResolveToValue(value);
                        valueType = RuntimeValueProxy<TValue>.Proxy.GetValueType(value);
                        break;

                    default:
                        gotError = true;
                        break;
                }
            }
            while (!gotError);

            return string.Empty;
        }
        /// <summary>
        /// Accepts Double values directly and widens Int32 ones, so an Int32 of 7 yields 7.0; any
        /// other final type, a string of digits included, sets gotError and returns 0.
        /// </summary>
        public static double ResolveToNumber<TValue>(this ICanResolveReferences<TValue> context, TValue value, ref bool gotError) 
            where TValue : class
        {
            var valueType = RuntimeValueProxy<TValue>.Proxy.GetValueType(value);

            do
            {

                switch (valueType)
                {
                    case (int)VariantTypeNum.Double:
                        return RuntimeValueProxy<TValue>.Proxy.ActualValue<double>(value);

                    case (int)VariantTypeNum.Int32:
                        return RuntimeValueProxy<TValue>.Proxy.ActualValue<int>(value);

                    case (int)RuntimeVariantTypeNum.Reference:
                    case (int)RuntimeVariantTypeNum.ReflectedReference:
                    case (int)VariantTypeNum.EnhancedValue:
                        value = context.DeepResolveToValue(value);
                        valueType = RuntimeValueProxy<TValue>.Proxy.GetValueType(value);
                        break;

                    default:
                        gotError = true;
                        break;
                }
            }
            while (!gotError);

            return 0;
        }

        /// <summary>
        /// A reference goes straight to ReferenceResolver.TryResolveToEnumerable, while reflected
        /// references and enhanced values are deep-resolved and examined again.
        /// </summary>
        public static IEnumerable<TValue> ResolveToEnumerable<TValue>(this ICanResolveReferences<TValue> context, TValue value, ref bool gotError)
            where TValue : class
        {
            var valueType = RuntimeValueProxy<TValue>.Proxy.GetValueType(value);

            do
            {
                switch (valueType)
                {
                    case (int)RuntimeVariantTypeNum.Reference:
                        if (context.ReferenceResolver.TryResolveToEnumerable(RuntimeValueProxy<TValue>.Proxy.ActualValue<IReference>(value), out var result))
                        {
                            return result;
                        }

                        // A reference that cannot be enumerated ends the loop, and the method
                        // returns an empty sequence with gotError set.
                        gotError = true;
                        break;

                    case (int)RuntimeVariantTypeNum.ReflectedReference:
                    case (int)VariantTypeNum.EnhancedValue:
                        value = context.DeepResolveToValue(value);
                        valueType = RuntimeValueProxy<TValue>.Proxy.GetValueType(value);
                        break;

                    // Errors and every type not listed above, scalars included, come back as a
                    // one-element sequence holding the value itself, so a single number 5
                    // enumerates as [5] and an error travels on as data without setting gotError.
                    case (int)RuntimeVariantTypeNum.Error:
                    default:
                        return new[] { value };
                }
            }
            while (!gotError);

            return Enumerable.Empty<TValue>();
        }

        /// <summary>
        /// Wraps the ref-flag overload in a Result; the failure message is fixed and does not say
        /// which reference failed.
        /// </summary>
        public static Result<IEnumerable<TValue>> ResolveToEnumerable<TValue>(this ICanResolveReferences<TValue> context, TValue value)
            where TValue : class
        {
            var gotError = false;
            var answer = context.ResolveToEnumerable(value, ref gotError);

            if (gotError)
            {
                return Result.Failure<IEnumerable<TValue>>("ResolveToEnumerable method call resulted in an error during execution.");
            }

            return Result.Success(answer);
        }

        /// <summary>
        /// Reads the argument as a reference without resolving it; the bound is numArguments rather
        /// than arguments.Count, so with numArguments 2 an index of 1 is read, while an index of 2
        /// sets gotError and returns null.
        /// </summary>
        public static IReference ExtractReferenceArgument<TValue>(this ICanResolveReferences<TValue> context, int numArguments, IList<TValue> arguments, int argumentIndex, ref bool gotError) 
            where TValue : class
        {
            IReference result = null;
            if (argumentIndex < numArguments)
            {
                result = RuntimeValueProxy<TValue>.Proxy.ActualValue<IReference>(arguments[argumentIndex]);
            }
            else
            {
                gotError = true;
            }

            return result;
        }

        public static IMatrixRangeReference ExtractMatrixRangeReferenceArgument<TValue>(this ICanResolveReferences<TValue> context, int numArguments, IList<TValue> arguments, int argumentIndex, ref bool gotError) 
            where TValue : class
        {
            // The as cast yields null without setting gotError when the argument is some other
            // kind of reference, so callers need a null check as well as the flag.
            return ExtractReferenceArgument(context, numArguments, arguments, argumentIndex, ref gotError) as IMatrixRangeReference;
        }

        /// <summary>
        /// Deep-resolves first so the proxy converter sees the final value rather than a reference;
        /// which types convert and how gotError is set is up to ConvertToDouble.
        /// </summary>
        public static double ResolveAndConvertToDouble<TValue>(this ICanResolveReferences<TValue> context, TValue input, ref bool gotError)
            where TValue : class
        {
            input = context.DeepResolveToValue(input);
            return RuntimeValueProxy<TValue>.Proxy.ConvertToDouble(input, ref gotError);
        }

        public static byte[] ResolveAndConvertToByteArray<TValue>(this ICanResolveReferences<TValue> context, TValue input, ref bool gotError)
            where TValue : class
        {
            input = context.DeepResolveToValue(input);
            return RuntimeValueProxy<TValue>.Proxy.ConvertToByteArray(input, ref gotError);
        }

        /// <summary>
        /// Same resolve-then-convert pattern; the list conversion receives the deep-resolved value,
        /// whose elements have already been resolved.
        /// </summary>
        public static IEnumerable<TValue> ResolveAndConvertToValueList<TValue>(this ICanResolveReferences<TValue> context, TValue input, ref bool gotError)
            where TValue : class
        {
            input = context.DeepResolveToValue(input);
            return RuntimeValueProxy<TValue>.Proxy.ConvertToValueList(input, ref gotError);
        }

        /// <summary>
        /// Resolve and convert to a double, returning a default if the conversion fails.
        /// </summary>
        public static double ResolveAndConvertToDouble<TValue>(this IRuntimeFunctionContext<TValue> context, TValue value, double defaultValue = 0)
            where TValue : class
        {
            // A local flag confines failures to this call; with defaultValue 1.5, an unconvertible
            // value returns 1.5, while a value converting to 0 still returns 0.
            var gotError = false;
            var result = context.ResolveAndConvertToDouble(value, ref gotError);
            return gotError ? defaultValue : result;
        }

        public static int ResolveAndConvertToInt32<TValue>(this ICanResolveReferences<TValue> context, TValue input, ref bool gotError)
            where TValue : class
        {
            input = context.DeepResolveToValue(input);
            return RuntimeValueProxy<TValue>.Proxy.ConvertToInt32(input, ref gotError);
        }

        public static bool ResolveAndConvertToBool<TValue>(this ICanResolveReferences<TValue> context, TValue input, ref bool gotError)
            where TValue : class
        {
            input = context.DeepResolveToValue(input);
            return RuntimeValueProxy<TValue>.Proxy.ConvertToBool(input, ref gotError);
        }

        public static string ResolveAndConvertToString<TValue>(this ICanResolveReferences<TValue> context, TValue input, ref bool gotError)
            where TValue : class
        {
            input = context.DeepResolveToValue(input);
            // Error values are flagged before conversion, so gotError is true for them whatever
            // ConvertToString reports, and the converted string is still returned.
            if (RuntimeValueProxy<TValue>.Proxy.IsError(input))
            {
                gotError = true;
            }
            return RuntimeValueProxy<TValue>.Proxy.ConvertToString(input, ref gotError);
        }

        public static DateTime ResolveAndConvertToDateTime<TValue>(this ICanResolveReferences<TValue> context, TValue input, ref bool gotError)
            where TValue : class
        {
            input = context.DeepResolveToValue(input);
            return RuntimeValueProxy<TValue>.Proxy.ConvertToDateTime(input, ref gotError);
        }

        public static Guid ResolveAndConvertToGuid<TValue>(this ICanResolveReferences<TValue> context, TValue input, ref bool gotError)
            where TValue : class
        {
            input = context.DeepResolveToValue(input);
            return RuntimeValueProxy<TValue>.Proxy.ConvertToGuid(input, ref gotError);
        }

        public static decimal ResolveAndConvertToDecimal<TValue>(this ICanResolveReferences<TValue> context, TValue input, ref bool gotError)
            where TValue : class
        {
            input = context.DeepResolveToValue(input);
            return RuntimeValueProxy<TValue>.Proxy.ConvertToDecimal(input, ref gotError);
        }

        /// <summary>
        /// Nothing is resolved or converted until enumeration, and exceptions surface from MoveNext
        /// rather than from this call. For three inputs whose second fails, Skip yields two
        /// results, ReturnDefault yields three with default(TResult) in the middle, and Fail throws
        /// on reaching the second.
        /// </summary>
        public static IEnumerable<TResult> ResolveAndConvert<TValue, TResult>(this ICanResolveReferences<TValue> context, ConversionFunction<TValue, TResult> conversion, ValueConverterErrorHandling errorHandling, IEnumerable<TValue> values)
            where TValue : class
        {
            foreach(var v in values)
            {
                // Reset per element so that one failure does not mark the following elements as
                // failed.
                var gotError = false;
                var resolved = context.DeepResolveToValue(v);
                var result = conversion(resolved, ref gotError);
                if (gotError)
                {
                    switch (errorHandling)
                    {
                        case ValueConverterErrorHandling.Skip:
                            continue;

                        case ValueConverterErrorHandling.Fail:
                            // The exception reports the original unresolved element, not the
                            // resolved value the conversion rejected.
                            throw new ArgumentOutOfRangeException(nameof(values), v, "Cannot convert value");

                        case ValueConverterErrorHandling.ReturnDefault:
                            yield return default(TResult);
                            continue;

                        default:
                            // Any other choice, such as ReturnError, is rejected only when an
                            // element actually fails; a run without failures never examines
                            // errorHandling.
                            throw new ArgumentOutOfRangeException(nameof(errorHandling));
                    }
                }
                else
                {
                    yield return result;
                }
            }
        }

        /// <summary>
        /// Failed elements are dropped, and onError runs once per failure at the moment enumeration
        /// reaches it; enumerating the result again runs it again for each failure.
        /// </summary>
        public static IEnumerable<TResult> ResolveAndConvert<TValue, TResult>(this ICanResolveReferences<TValue> context, ConversionFunction<TValue, TResult> conversion, IEnumerable<TValue> values, Action onError)
            where TValue : class
        {
            foreach (var v in values)
            {
                var tmpGotError = false;
                var resolved = context.DeepResolveToValue(v);
                var result = conversion(resolved, ref tmpGotError);
                if (tmpGotError)
                {
                    onError();
                }
                else
                {
                    yield return result;
                }
            }
        }

        /// <summary>
        /// These helpers pass a proxy conversion method as the ConversionFunction and differ only
        /// in target type and error policy.
        /// </summary>
        public static IEnumerable<string> ResolveAndConvertToStrings<TValue>(this ICanResolveReferences<TValue> context, IEnumerable<TValue> values, Action onError)
            where TValue : class
        {
            return context.ResolveAndConvert(RuntimeValueProxy<TValue>.Proxy.ConvertToString, values, onError);
        }

        public static IEnumerable<int> ResolveAndConvertToIntegers<TValue>(this ICanResolveReferences<TValue> context, IEnumerable<TValue> values, Action onError)
            where TValue : class
        {
            return context.ResolveAndConvert(RuntimeValueProxy<TValue>.Proxy.ConvertToInt32, values, onError);
        }

        public static IEnumerable<bool> ResolveAndConvertToBooleans<TValue>(this ICanResolveReferences<TValue> context, IEnumerable<TValue> values, Action onError) 
            where TValue : class
        {
            return context.ResolveAndConvert(RuntimeValueProxy<TValue>.Proxy.ConvertToBool, values, onError);
        }

        public static IEnumerable<double> ResolveAndConvertToDoubles<TValue>(this ICanResolveReferences<TValue> context, IEnumerable<TValue> values, Action onError)
            where TValue : class
        {
            return context.ResolveAndConvert(RuntimeValueProxy<TValue>.Proxy.ConvertToDouble, values, onError);
        }

        public static IEnumerable<string> ResolveAndConvertToStrings<TValue>(this ICanResolveReferences<TValue> context, ValueConverterErrorHandling errorHandling, IEnumerable<TValue> values)
            where TValue : class
        {
            return context.ResolveAndConvert(RuntimeValueProxy<TValue>.Proxy.ConvertToString, errorHandling, values);
        }

        public static IEnumerable<int> ResolveAndConvertToIntegers<TValue>(this ICanResolveReferences<TValue> context, ValueConverterErrorHandling errorHandling, IEnumerable<TValue> values)
            where TValue : class
        {
            return context.ResolveAndConvert(RuntimeValueProxy<TValue>.Proxy.ConvertToInt32, errorHandling, values);
        }

        public static IEnumerable<bool> ResolveAndConvertToBooleans<TValue>(this ICanResolveReferences<TValue> context, ValueConverterErrorHandling errorHandling, IEnumerable<TValue> values)
            where TValue : class
        {
            return context.ResolveAndConvert(RuntimeValueProxy<TValue>.Proxy.ConvertToBool, errorHandling, values);
        }

        public static IEnumerable<double> ResolveAndConvertToDoubles<TValue>(this ICanResolveReferences<TValue> context, ValueConverterErrorHandling errorHandling, IEnumerable<TValue> values)
            where TValue : class
        {
            return context.ResolveAndConvert(RuntimeValueProxy<TValue>.Proxy.ConvertToDouble, errorHandling, values);
        }

        /// <summary>
        /// Converts arg to a double, applies func and wraps the result. On a failed conversion,
        /// ReturnError yields an InvalidValue error and ReturnDefault feeds 0 to func, so with
        /// Math.Sqrt a bad argument gives 0; any other choice throws, but only when conversion
        /// fails.
        /// </summary>
        public static TValue UnaryOpDouble<TValue>(this ICanResolveReferences<TValue> context, ValueConverterErrorHandling errorHandling, TValue arg, Func<double,double> func)
            where TValue : class
        {
            bool gotError = false;
            var value = context.ResolveAndConvertToDouble(arg, ref gotError);
            if (gotError)
            {
                switch (errorHandling)
                {
                    case ValueConverterErrorHandling.ReturnError:
                        return RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidValue);

                    case ValueConverterErrorHandling.ReturnDefault:
                        value = 0;
                        break;

                    default:
                        throw new InvalidOperationException("Bad error handling choice for UnaryOpDouble");
                }
            }

            return RuntimeValueProxy<TValue>.Proxy.CreateValue(func(value));
        }

        /// <summary>
        /// Each argument is handled as in UnaryOpDouble; with ReturnDefault, a failing arg1, an
        /// arg2 of 5 and addition, the result is 5.
        /// </summary>
        public static TValue BinaryOpDouble<TValue>(this ICanResolveReferences<TValue> context, ValueConverterErrorHandling errorHandling, TValue arg1, TValue arg2, Func<double,double,double> func)
            where TValue : class
        {
            var gotError = false;
            var val1 = context.ResolveAndConvertToDouble(arg1, ref gotError);
            if (gotError)
            {
                switch (errorHandling)
                {
                    case ValueConverterErrorHandling.ReturnError:
                        return RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidValue);

                    case ValueConverterErrorHandling.ReturnDefault:
                        val1 = 0;
                        break;

                    default:
                        throw new InvalidOperationException("Bad error handling choice for BinaryOpDouble");
                }
            }

            // Clears the flag left by a defaulted first argument; otherwise the second argument
            // would be treated as failed too.
            gotError = false;
            var val2 = context.ResolveAndConvertToDouble(arg2, ref gotError);
            if (gotError)
            {
                switch (errorHandling)
                {
                    case ValueConverterErrorHandling.ReturnError:
                        return RuntimeValueProxy<TValue>.Proxy.CreateValue(CalcValueError.InvalidValue);

                    case ValueConverterErrorHandling.ReturnDefault:
                        val2 = 0;
                        break;

                    default:
                        throw new InvalidOperationException("Bad error handling choice for BinaryOpDouble");
                }
            }

            return RuntimeValueProxy<TValue>.Proxy.CreateValue(func(val1, val2));
        }
    }
}
