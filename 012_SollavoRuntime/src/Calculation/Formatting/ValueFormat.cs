using System;

namespace Sollavo.Runtime.Calculation.Formatting
{
    /// <summary>
    /// A cell's value format: the format rule and how it is read. Not mutable, so it can be pooled
    /// and used as a key.
    /// </summary>
    public class ValueFormat : IComparable<ValueFormat>, IEquatable<ValueFormat>
    {
        public static readonly ValueFormat Default = new ValueFormat(string.Empty, ValueFormatType.General);

        private readonly string _format;
        private readonly ValueFormatType _valueFormatType;

        public ValueFormat(string format, ValueFormatType valueFormatType)
        {
            _format = format;
            _valueFormatType = valueFormatType;
        }

        public string Format { get { return _format; } }

        public ValueFormatType ValueFormatType { get { return _valueFormatType; } }

        /// <summary>
        /// Orders by type, then by format rule (ordinal); a null format sorts first.
        /// </summary>
        public int CompareTo(ValueFormat other)
        {
            if (ReferenceEquals(null, other)) return 1;
            int comparison = ValueFormatType.CompareTo(other.ValueFormatType);
            return comparison != 0 ? comparison : string.CompareOrdinal(Format, other.Format);
        }

        public bool Equals(ValueFormat other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.ValueFormatType == ValueFormatType && Equals(other.Format, Format);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ValueFormat);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((int) ValueFormatType * 397) ^ (Format != null ? Format.GetHashCode() : 0);
            }
        }
    }
}
