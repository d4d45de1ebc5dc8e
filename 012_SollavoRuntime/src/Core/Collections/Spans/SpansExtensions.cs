using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Collections.Spans
{
    public static class SpansExtensions
    {
        /// <summary>
        /// Whether position lies in the span, its end included.
        /// </summary>
        public static bool Contains(this ISpan span, int position)
        {
            return span.Start <= position && position <= span.End;
        }

        /// <summary>
        /// The spans that share a position with start to start + length - 1, in order.
        /// </summary>
        public static IEnumerable<IValueSpan<T>> GetOverlappingSpans<T>(this IEnumerable<IValueSpan<T>> spans, int start, int length)
        {
            long end = (long)start + length - 1;
            return spans.Where(span => span.Start <= end && span.End >= start);
        }

        /// <summary>
        /// The value of each position of the span asked for that a span covers, in order: a span's
        /// value once for each of its positions inside it.
        /// </summary>
        public static IEnumerable<T> GetIndividualValuesInSpan<T>(this IEnumerable<IValueSpan<T>> spans, ISpan span)
        {
            return spans.GetOverlappingSpans(span.Start, span.Length)
                .SelectMany(valueSpan => Enumerable.Repeat(valueSpan.Value, Math.Min(valueSpan.End, span.End) - Math.Max(valueSpan.Start, span.Start) + 1));
        }

        /// <summary>
        /// Orders by Start, End and span count, then span by span by start, length and value.
        /// </summary>
        public static int CompareTo<T>(this ISpans<T> x, ISpans<T> y, Func<T, T, int> compareValues)
        {
            int comparison;
            if ((comparison = x.Start.CompareTo(y.Start)) != 0)
                return comparison;
            if ((comparison = x.End.CompareTo(y.End)) != 0)
                return comparison;
            if ((comparison = x.SpanCount.CompareTo(y.SpanCount)) != 0)
                return comparison;
            return x.Spans.SequenceCompare(y.Spans, (a, b) =>
            {
                int result;
                if ((result = a.Start.CompareTo(b.Start)) != 0)
                    return result;
                if ((result = a.Length.CompareTo(b.Length)) != 0)
                    return result;
                return compareValues(a.Value, b.Value);
            });
        }
    }
}
