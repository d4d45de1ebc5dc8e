/*
 * Serializable change to a line graphic: optional end points, stroke width and colour on top of
 * the inherited graphic type, all empty at construction so only assigned parts apply.
 */
using System.Runtime.Serialization;
using Sollavo.Core;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Delta
{
	[DataContract]
	public class LinePresentationDelta : GraphicDelta
	{
		public LinePresentationDelta()
		{
			From = Optional<PointDimension>.Empty;
			To = Optional<PointDimension>.Empty;
			Width = Optional<Dimension>.Empty;
			Color = Optional<Color>.Empty;
		}

		/// <summary>
		/// Orders restart at 1 because DataContract serialization writes base-class members before
		/// derived ones.
		/// </summary>
		[DataMember(Order = 1)]
		public Optional<PointDimension> From { get; set; }

		[DataMember(Order = 2)]
		public Optional<PointDimension> To { get; set; }

		[DataMember(Order = 3)]
		public Optional<Dimension> Width { get; set; }

		[DataMember(Order = 4)]
		public Optional<Color> Color { get; set; }
	}
}
