/*
 * Wraps one inner object as a calculation value, with every creation, test and conversion routed
 * through ValueProxy<CalcValue>, so the proxy alone decides how the inner object encodes ints,
 * strings, lists, enhanced and app-defined values and the special states. Because the constructor
 * is private, instances come only from ConstructCalcValue. Equality and hashing go by the inner
 * object, and ToString relies on a static function that must be installed first.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Core.Values.Proxy
{
    public class CalcValue
    {
        /// <summary>
        /// Readonly, so the wrapped object is fixed once the value is built; InnerValue exposes the
        /// same reference.
        /// </summary>
        public readonly object _innerValue;
        static Func<CalcValue, string> _toStringFunc;

        private CalcValue(object innerValue)
        {
            _innerValue = innerValue;
        }

        /// <summary>
        /// Sets the debug text function for every instance; it must run before any ToString, which
        /// invokes the stored function without a null check.
        /// </summary>
        public static void SetDebugStringFunc(Func<CalcValue, string> hack)
        {
            _toStringFunc = hack;
        }

        public static CalcValue ConstructCalcValue(object innerValue)
        {
            return new CalcValue(innerValue);
        }

        // The value-creating and reading face that the forms runtime names RawValue; all of it
        // goes through the proxy for CalcValue.
        public static CalcValue Empty { get { return ValueProxy<CalcValue>.EmptyValue; } }
        public static CalcValue Unset { get { return ValueProxy<CalcValue>.UnsetValue; } }
        /// <summary>
        /// StickyEmpty is the proxy's SentinalValue and is separate from Empty.
        /// </summary>
        public static CalcValue StickyEmpty { get { return ValueProxy<CalcValue>.SentinalValue; } }
        public static CalcValue EmptyString { get { return ValueProxy<CalcValue>.EmptyString; } }
        public static CalcValue Create(int value) { return ValueProxy<CalcValue>.Create(value); }
        public static CalcValue Create(bool value) { return ValueProxy<CalcValue>.Create(value); }
        public static CalcValue Create(double value) { return ValueProxy<CalcValue>.Create(value); }
        public static CalcValue Create(string value) { return ValueProxy<CalcValue>.Create(value); }
        public static CalcValue Create(byte[] value) { return ValueProxy<CalcValue>.Create(value); }
        public static CalcValue Create(IEnumerable<CalcValue> values) { return ValueProxy<CalcValue>.CreateFromList(values); }
        public static CalcValue Create(EnhancedValue<CalcValue> value) { return ValueProxy<CalcValue>.Create(value); }
        public static CalcValue Create(AppDefinedValue<CalcValue> value) { return ValueProxy<CalcValue>.Create(value); }
        public static CalcValue CreateNullable(int? value) { return ValueProxy<CalcValue>.CreateNullable(value); }
        public static CalcValue CreateAppDefinedValue(int appTypeNum, CalcValue value) { return ValueProxy<CalcValue>.CreateAppDefinedValue(appTypeNum, value); }
        public static CalcValue CreateEnhancedValue(CalcValue value, CalcValue extraData) { return ValueProxy<CalcValue>.CreateEnhancedValue(value, extraData); }

        /// <summary>
        /// Read through the proxy's ActualValue; the proxy decides what happens when the value
        /// holds another type.
        /// </summary>
        public int AsInt32 { get { return ValueProxy<CalcValue>.ActualValue<int>(this); } }
        public string AsString { get { return ValueProxy<CalcValue>.ActualValue<string>(this); } }
        /// <summary>
        /// The value as text by the proxy's string conversion; a failure when it has no text form.
        /// </summary>
        public Result<string> TryAsString
        {
            get
            {
                bool gotError = false;
                string text = ValueProxy<CalcValue>.Proxy.ConvertToString(this, ref gotError);
                // A conversion error and a null text both count as having no text form.
                if (gotError || text == null)
                    return Result.Failure<string>("The value has no text form.");
                return Result.Success(text);
            }
        }
        public bool IsSet { get { return ValueProxy<CalcValue>.IsSet(this); } }
        public bool IsUnset { get { return ValueProxy<CalcValue>.IsUnset(this); } }
        public bool IsEmpty { get { return ValueProxy<CalcValue>.IsEmpty(this); } }
        public bool IsAppDefinedValue { get { return ValueProxy<CalcValue>.Proxy.IsAppDefinedValue(this); } }

        public object InnerValue
        {
            get { return _innerValue; }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires an exact type match and then compares the inner objects with Equals, so two
            // wrappers of equal inner values are equal and hash alike.
            return obj.GetType() == typeof(CalcValue) && Equals(((CalcValue)obj)._innerValue, _innerValue);
        }

        public override int GetHashCode()
        {
            // A null inner value hashes to 0.
            return _innerValue == null ? 0 : _innerValue.GetHashCode();
        }

        public override string ToString()
        {
            return _toStringFunc.Invoke(this);
        }
    }
}
