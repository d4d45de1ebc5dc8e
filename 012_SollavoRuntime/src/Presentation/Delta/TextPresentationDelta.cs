/*
 * Formatted text delta with an optional rectangle placing the text; the base constructor has
 * already emptied text and formatting.
 */
using System.Runtime.Serialization;
using Sollavo.Core;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Delta
{
	[DataContract]
	public class TextPresentationDelta : FormattedTextDelta
	{
		public TextPresentationDelta()
		{
			Position = Optional<RectDimension>.Empty;
		}

		[DataMember(Order = 1)]
		public Optional<RectDimension> Position { get; set; }
	}
}
