namespace Sollavo.Core.Collections.Spans
{
    public static class ValueSpan
    {
        public static IValueSpan<T> Create<T>(int start, int length, T value)
        {
            return new ValueSpan<T>(start, length, value);
        }
    }

    /// <summary>
    /// A run of positions with its value; immutable, so a span list replaces it when it changes.
    /// </summary>
    public class ValueSpan<T> : IValueSpan<T>, System.IComparable
    {
        public ValueSpan(int start, int length, T value)
        {
            Start = start;
            Length = length;
            Value = value;
        }

        public int Start { get; }
        public int Length { get; }
        public int End { get { return Start + Length - 1; } }
        public T Value { get; }

        /// <summary>
        /// By start, then length, then value: the order in which the format span comparer walks
        /// two span lists.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = (IValueSpan<T>)obj;
            int result = Start.CompareTo(other.Start);
            if (result == 0) result = Length.CompareTo(other.Length);
            return result != 0 ? result : System.Collections.Generic.Comparer<T>.Default.Compare(Value, other.Value);
        }
    }
}
