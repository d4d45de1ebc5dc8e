/*
 * Serializable change to a text string and its formatting spans, both optional and emptied by the
 * constructor. TextPresentationDelta extends it with a position.
 */
using System.Runtime.Serialization;
using Sollavo.Core;

namespace Sollavo.Runtime.Presentation.Delta
{
	[DataContract]
	public class FormattedTextDelta
	{
		public FormattedTextDelta()
		{
			Empty();
		}

		[DataMember(Order = 1)]
		public Optional<string> Text { get; set; }

		[DataMember(Order = 2)]
		public Optional<SpansDelta<TextFormatDelta>> Formatting { get; set; }

		public FormattedTextDelta Empty()
		{
			Text = Optional<string>.Empty;
			Formatting = Optional<SpansDelta<TextFormatDelta>>.Empty;
			return this;
		}
	}
}
