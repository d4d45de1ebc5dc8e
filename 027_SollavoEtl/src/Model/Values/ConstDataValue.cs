/*
 * Holds a fixed value and decides emptiness by the value's runtime type, with a flag that forces
 * it to count as non-empty; the static helper infers the type argument.
 */
using System;

namespace Sollavo.Etl.Model.Values
{
    public class ConstDataValue<T> : IDataValue
    {
        #region Fields

        private readonly T _value;
        private readonly bool _isNeverEmpty;

        #endregion

        #region Constructors

        public ConstDataValue(T value, bool isNeverEmpty = false)
        {
            _value = value;
            _isNeverEmpty = isNeverEmpty;
        }

        #endregion

        #region IDataValue Implementation

        public object Value => _value;

        public bool IsEmpty
        {
            get
            {
                if (_isNeverEmpty)
                {
                    return false;
                }

                // Null, whitespace-only strings, double zero (including -0.0 but not NaN) and int
                // zero are empty. Every other value, such as long 0 or decimal 0, counts as
                // filled.
                switch (Value)
                {
                    case null:
                        return true;
                    case string s:
                        return string.IsNullOrEmpty(s.Trim());
                    case double d:
                        return d.Equals(0.0);
                    case int i:
                        return i == 0;
                    default:
                        return false;
                }
            }
        }

        #endregion

        /// <summary>
        /// One shared instance per closed T holds default(T), so it is empty for reference types,
        /// int and double, but not for bool.
        /// </summary>
        public static readonly IDataValue Default = new ConstDataValue<T>(default, false);
    }

    public static class ConstDataValue
    {
        public static IDataValue Create<T>(T value, bool isNeverEmpty = false) => new ConstDataValue<T>(value, isNeverEmpty);
    }
}
