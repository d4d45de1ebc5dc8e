/*
 * Helpers that read the format at one position as the combined format of that one-position range,
 * and copy every span of one list onto another in order.
 */
using Sollavo.Core;
using Sollavo.Core.Collections.Spans;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Presentation.Delta;

namespace Sollavo.Runtime.Presentation
{
	public static class IFormatSpansExtensions
	{
		public static TFormat GetFormat<TFormat>(this IFormatSpans<TFormat> formats, int position)
		{
			return formats.GetCombinedFormat(position, position);
		}

		public static void ApplyTo<TFormat>(this IFormatSpans<TFormat> formatSpans, IFormatSpans<TFormat> destination)
		{
			foreach (IValueSpan<TFormat> span in formatSpans.Spans)
			{
				destination.ApplyFormat(span.Start, span.End, span.Value);
			}
		}
	}
}
