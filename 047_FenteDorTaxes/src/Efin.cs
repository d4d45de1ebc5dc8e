using System;

namespace FenteDor.Taxes
{
    /// <summary>
    /// Value wrapper for an EFIN that converts to and from string implicitly and compares with
    /// strings.
    /// </summary>
    [Serializable]
    public sealed class Efin
    {
        /// <summary>
        ///   A <see cref="Efin"/> representing an empty value.
        /// </summary>
        public static Efin Empty = new Efin();

        /// <summary>
        /// The string constructor stores whatever it gets, null included, so only the parameterless
        /// path guarantees a non-null value.
        /// </summary>
        private string _value = string.Empty;

        public Efin() { }

        public Efin(string value)
        {
            _value = value;
        }

        /// <summary>
        /// Gets the efin value.
        /// </summary>
        public string Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Gets the validity of the efin.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // EFIN will always be six digits, and don't contain a hyphen (-).
                if (_value.Length != 6) { return false; }
                // char.IsDigit also accepts non-ASCII Unicode decimal digits, so those pass this
                // check too.
                foreach (char c in _value)
                    if (!char.IsDigit(c)) { return false; }
                return true;
            }
        }

        /// <summary>
        /// Converts a <see cref="String"/> into an Efin type.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator Efin(string value)
        {
            // Wraps the string as given; nothing is validated until IsValid is read.
            return new Efin(value);
        }

        /// <summary>
        /// Converts a <see cref="Efin"/> instance into a <see cref="String"/>.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator string(Efin value)
        {
            // A null Efin throws NullReferenceException here.
            return value.Value;
        }

        /// <summary>
        /// Indicates whether the value of two <see cref="Efin"/> are same.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator ==(Efin x, Efin y)
        {
            // Casting to object makes the null checks compare references instead of recursing into
            // this operator.
            object a = x;
            object b = y;

            if (a == null && b == null) { return true; }
            if (a == null && b != null) { return false; }
            if (a != null && b == null) { return false; }

            // Case is ignored, which only matters for values that are not all digits.
            return string.Compare(x.Value, y.Value, true) == 0;
        }

        /// <summary>
        /// Indicates whether the value of two <see cref="Efin"/> are different.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static bool operator !=(Efin x, Efin y)
        {
            return !(x == y);
        }

        /// <summary>
        /// Indicates whether the current instance is equal to another instance of the same type.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool Equals(Efin obj)
        {
            return this == obj;
        }

        /// <summary>
        /// Overriden.  Returns true if instance and Object are equal and false otherwise.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // A plain string is accepted too, so Equals("123456") is true for an Efin holding
            // 123456.
            Efin other = obj as Efin;
            if (other == null)
            {
                string str = obj as string;
                if (str == null)
                    return false;
                other = new Efin(str);
            }

            return string.Compare(_value, other.Value, true) == 0;
        }

        /// <summary>
        /// Returns the hashcode for this instance.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }
    }
}
