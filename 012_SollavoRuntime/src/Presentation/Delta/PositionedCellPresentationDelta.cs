/*
 * Cell delta for a freely positioned cell, adding an optional graphic type and an optional
 * bounding rectangle.
 */
using System.Runtime.Serialization;
using Sollavo.Core;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Delta
{
	[DataContract]
	public class PositionedCellPresentationDelta : CellPresentationDelta
	{
		public PositionedCellPresentationDelta()
		{
			Empty();
		}

		[DataMember(Order = 1)]
		public Optional<GraphicType> GraphicType { get; set; }

		[DataMember(Order = 2)]
		public Optional<RectDimension> Position { get; set; }

		/// <summary>
		/// Hides the base Empty: it clears the base members first, then Position.
		/// </summary>
		public new PositionedCellPresentationDelta Empty()
		{
			base.Empty();
			Position = Optional<RectDimension>.Empty;
			return this;
		}
	}
}
