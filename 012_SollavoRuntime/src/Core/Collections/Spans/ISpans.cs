using System.Collections.Generic;

namespace Sollavo.Core.Collections.Spans
{
    /// <summary>
    /// Runs of values over positions, in order and without overlaps. Start and End are the first
    /// and the last position covered (End inclusive).
    /// </summary>
    public interface ISpans<T>
    {
        int Start { get; }
        int End { get; }
        int SpanCount { get; }
        IEnumerable<IValueSpan<T>> Spans { get; }

        /// <summary>
        /// Gives positions start to start + length - 1 the value, cutting the spans it covers.
        /// </summary>
        void SetSpan(int start, int length, T value);

        void Clear();
    }
}
