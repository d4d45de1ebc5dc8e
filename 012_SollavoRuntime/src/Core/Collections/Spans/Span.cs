namespace Sollavo.Core.Collections.Spans
{
    /// <summary>
    /// A run of positions with no value.
    /// </summary>
    public struct Span : ISpan
    {
        public Span(int start, int length)
        {
            Start = start;
            Length = length;
        }

        public int Start { get; }
        public int Length { get; }
        public int End { get { return Start + Length - 1; } }

        /// <summary>
        /// End is inclusive: FromStartEnd(2, 4) has length 3.
        /// </summary>
        public static Span FromStartEnd(int start, int end)
        {
            return new Span(start, end - start + 1);
        }
    }
}
