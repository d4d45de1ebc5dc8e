/*
 * Gives each value type TValue one static access point to its runtime proxy and to a fixed set of
 * shared values: empty, unset, sentinel, empty string and one error value per CalcValueError case.
 * The static constructor takes the proxy from RuntimeValueProxyRegistry, hands it to
 * ValueProxy<TValue>, copies that class's special values, and builds the error values and
 * converters once. After that, the Is* checks compare by reference against these cached instances.
 * The conversion and visitor calls forward to the current Proxy.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values.Proxy.Implementation;
using Sollavo.Runtime;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy.Implementation;

namespace Sollavo.Runtime.Values.Proxy
{
    /// <summary>
    /// Each closed TValue gets its own copy of every static member below, so a separate proxy and
    /// set of values is cached per value type.
    /// </summary>
    public static class RuntimeValueProxy<TValue>
        where TValue : class
    {
        /// <summary>
        /// The setter is public, but the cached values below were made by the proxy present at
        /// static construction and are not rebuilt when Proxy is replaced later.
        /// </summary>
        public static IRuntimeValueProxy<TValue> Proxy { get; set; }
        /// <summary>
        /// The RuntimeValueProxy is cached here for performance and calling convenience.   
        /// </summary>
        static RuntimeValueProxy()
        {

            Proxy = RuntimeValueProxyRegistry.GetProxy<TValue>();
            // ValueProxy<TValue> is given the same proxy instance before its special values are
            // read, so both static classes share one proxy.
            ValueProxy<TValue>.Proxy = Proxy;
            EmptyString = ValueProxy<TValue>.EmptyString;
            EmptyValue = ValueProxy<TValue>.EmptyValue;
            UnsetValue = ValueProxy<TValue>.UnsetValue;
            SentinalValue = ValueProxy<TValue>.SentinalValue;
            // Each error value is created once here, so code can recognise it by reference and
            // need not build a new error value on every failure.
            RuntimeErrorInvalidName = Proxy.CreateValue(CalcValueError.InvalidName);
            RuntimeErrorInvalidReference = Proxy.CreateValue(CalcValueError.InvalidReference);
            RuntimeErrorInvalidValue = Proxy.CreateValue(CalcValueError.InvalidValue);
            RuntimeErrorNull = Proxy.CreateValue(CalcValueError.Null);
            RuntimeErrorDivideByZero = Proxy.CreateValue(CalcValueError.DivideByZero);
            RuntimeErrorNotImplemented = Proxy.CreateValue(CalcValueError.NotImplemented);
            RuntimeErrorParseError = Proxy.CreateValue(CalcValueError.ParseError);
            RuntimeErrorInvalidNumber = Proxy.CreateValue(CalcValueError.InvalidNumber);
            RuntimeErrorNaN = Proxy.CreateValue(CalcValueError.NaN);
            CalcValueErrorConverter = new RuntimeValueConverterCalcValueError<TValue>();
            ReferenceConverter = new RuntimeValueConverterReference<TValue>();

        }
        public static TResult Accept<TContext, TResult>(TContext context, TValue value, IRuntimeValueVisitor<TContext, TValue, TResult> visitor)
        {
            return Proxy.Accept<TContext, TResult>(context, value, visitor);
            
        }
        /// <summary>
        /// The caller's gotError flag is passed by ref to the converter, which reports a failed
        /// conversion through it rather than by throwing.
        /// </summary>
        public static CalcValueError ConvertToCalcValueError(TValue input, ref bool gotError) { return CalcValueErrorConverter.ConvertValue(Proxy, input, ref gotError); }
        public static IReference ConvertToReference(TValue input, ref bool gotError) { return ReferenceConverter.ConvertValue(Proxy, input, ref gotError); }
        /// <summary>
        /// Reference comparison means only the exact cached UnsetValue instance counts as unset; an
        /// equal but distinct object is treated as set.
        /// </summary>
        public static bool IsSet(TValue value)
        {
            return !ReferenceEquals(value, UnsetValue);
        }
        public static bool IsUnset(TValue value)
        {
            return ReferenceEquals(value, UnsetValue);
        }
        public static bool IsEmpty(TValue value)
        {
            return ReferenceEquals(value, EmptyValue);
        }
        public static bool IsSentinal(TValue value)
        {
            return ReferenceEquals(value, SentinalValue);
        }
        /// <summary>
        /// Unlike the converters, this turns the proxy's gotError flag into an
        /// InvalidCastException, so callers get either a value or an exception.
        /// </summary>
        public static TValue CreateFromObject(object obj)
        {
            bool gotError = false;
            var result = Proxy.CreateFromObject(obj, ref gotError);
            if (gotError)
            {
                throw new InvalidCastException("Cannot create {0} from object of type {1}".FormatWith(typeof(TValue).Name, obj.GetType().Name));
            }
            return result;
        }
        public static TValue RuntimeErrorInvalidName { get; private set; }
        public static TValue RuntimeErrorInvalidReference { get; private set; }
        public static TValue RuntimeErrorInvalidValue { get; private set; }
        public static TValue RuntimeErrorNull { get; private set; }
        public static TValue RuntimeErrorDivideByZero { get; private set; }
        public static TValue RuntimeErrorNotImplemented { get; private set; }
        public static TValue RuntimeErrorParseError { get; private set; }
        public static TValue RuntimeErrorInvalidNumber { get; private set; }
        public static TValue RuntimeErrorNaN { get; private set; }
        public static TValue EmptyString { get; private set; }
        public static TValue EmptyValue { get; private set; }
        /// <summary>
        /// Alias that returns the same instance as EmptyValue.
        /// </summary>
        public static TValue Empty { get { return EmptyValue; } }
        public static TValue UnsetValue { get; private set; }
        public static TValue SentinalValue { get; private set; }
        /// <summary>
        /// Kept private so that conversions go through ConvertToCalcValueError and
        /// ConvertToReference, which supply the current Proxy.
        /// </summary>
        static IValueConverterHelper<IRuntimeValueProxy<TValue>, TValue, CalcValueError> CalcValueErrorConverter { get; set; }
        static IValueConverterHelper<IRuntimeValueProxy<TValue>, TValue, IReference> ReferenceConverter { get; set; }
    }
}
