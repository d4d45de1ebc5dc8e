using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Layout
{
	/// <summary>
	/// A colored rectangle kept both in model units and in screen units after scaling and
	/// alignment.
	/// </summary>
	public class LayedOutRectangle : ILayedOutRectangle
	{
		public Color Color { get; set; }

		/// <summary>
		/// Position and dimensions of this rectangle in "sollavo" units
		/// </summary>
		public RectDimension ModelRect { get; set; }

		/// <summary>
		/// Position and dimensions if this rectangle in "picture" units, i.e. after if has been
		/// scaled to it's visible size and alignment has been applied.
		/// </summary>
		public RectInt ScreenRect { get; set; }
	}
}
