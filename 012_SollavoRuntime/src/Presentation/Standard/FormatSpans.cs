/*
 * Span lists mapping index ranges to formats, built on SpanList: ApplyFormat sets a format over an
 * inclusive start..end range, and neighbouring spans are combined when their formats are equal.
 * ColumnFormats fixes the format type to ColFormat and supplies its own backing list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Collections.Spans;
using Sollavo.Runtime.Presentation.Delta;
using Sollavo.Runtime.Calculation.Formatting;

namespace Sollavo.Runtime.Presentation.Standard
{
	internal abstract class FormatSpans<TFormat> : SpanList<TFormat>, IFormatSpans<TFormat>
		where TFormat : IEquatable<TFormat>, IComparable<TFormat>
	{
		/// <summary>
		/// end is inclusive: ApplyFormat(2, 4, f) sets a span of length 3 starting at 2.
		/// </summary>
		public void ApplyFormat(int start, int end, TFormat format) {SetSpan(start, end - start + 1, format); }

		public TFormat GetCombinedFormat(int start, int end)
		{
			// Only a single position is accepted; for that position the value of the first
			// overlapping span is returned.
			if(start != end) throw new ArgumentOutOfRangeException();
			return Spans.GetOverlappingSpans(start, end - start + 1).First().Value;
		}

		public IEnumerable<TFormat> GetFormats(int start, int end = -1)
		{
			// An end of -1 means up to the list's End.
			if(end == -1) end = End;
			return Spans.GetIndividualValuesInSpan(Span.FromStartEnd(start, end));
		}

		protected override bool CanCombineItems(TFormat span1, TFormat span2)
		{
			// ComparisonDebug is switched off just around this Equals call and back on afterwards.
			ComparisonDebug.Enabled = false;
			var result = span1.Equals(span2);
			ComparisonDebug.Enabled = true;
			return result;
		}

		protected override IValueSpan<TFormat> CreateSpan(int start, int length, TFormat value)
		{
			return ValueSpan.Create(start, length, value);
		}
	}

	internal class ColumnFormats : FormatSpans<ColFormat>
	{
		#region OverridesForInternalList

		readonly IList<IValueSpan<ColFormat>> _spanList = new List<IValueSpan<ColFormat>>();

		protected override IList<IValueSpan<ColFormat>> InternalSpanList
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return _spanList; }
		}

		#endregion
	}
}
