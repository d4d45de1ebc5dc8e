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
    public class ValueSpan<T> : IValueSpan<T>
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
    }
}
