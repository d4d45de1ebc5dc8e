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

        void Clear();
    }
}
