using System;

namespace Sollavo.Core.Values.Proxy
{
    /// <summary>
    /// Wraps any object; equality and hashing follow the wrapped object.
    /// </summary>
    public class CalcValue
    {
        public readonly object _innerValue;
        static Func<CalcValue, string> _toStringFunc;

        private CalcValue(object innerValue)
        {
            _innerValue = innerValue;
        }

        public static void SetDebugStringFunc(Func<CalcValue, string> hack)
        {
            _toStringFunc = hack;
        }

        public static CalcValue ConstructCalcValue(object innerValue)
        {
            return new CalcValue(innerValue);
        }

        public object InnerValue
        {
            get { return _innerValue; }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Matches the exact type only, so subclasses never compare equal.
            return obj.GetType() == typeof(CalcValue) && Equals(((CalcValue)obj)._innerValue, _innerValue);
        }

        public override int GetHashCode()
        {
            return _innerValue == null ? 0 : _innerValue.GetHashCode();
        }

        public override string ToString()
        {
            // Throws NullReferenceException until SetDebugStringFunc is called; the function is
            // shared across all instances.
            return _toStringFunc.Invoke(this);
        }
    }
}
