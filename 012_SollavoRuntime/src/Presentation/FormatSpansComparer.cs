/*
 * Orders two format-span lists by Start, then End, then span count, and only when all three tie
 * compares the spans pairwise with the default span comparer.
 */
using System.Collections.Generic;
using Sollavo.Core.Collections.Spans;

namespace Sollavo.Runtime.Presentation
{
	public class FormatSpansComparer<T> : IComparer<IFormatSpans<T>>
	{
		public static readonly FormatSpansComparer<T> Default = new FormatSpansComparer<T>();

		public int Compare(IFormatSpans<T> x, IFormatSpans<T> y)
		{
			var comparison = x.Start.ChainCompare(y.Start, "IFormatSpans(of T).Start")
                              .ChainCompare(x.End, y.End, "IFormatSpans(of T).End")
                              .ChainCompare(x.SpanCount, y.SpanCount, "IFormatSpans(of T).SpanCount")
                              .Result;
			if (comparison != 0) {
				return comparison;
			}

			// Reached only when the span counts are equal.
			return x.Spans.SequenceCompare(y.Spans, (s1, s2) => Comparer<IValueSpan<T>>.Default.Compare(s1, s2));
		} // Compare
	} // class FormatSpansComparer
}
