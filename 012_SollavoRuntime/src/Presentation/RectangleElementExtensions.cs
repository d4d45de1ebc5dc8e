/*
 * Derives centre and far-edge coordinates of a RectangleElement from its Left, Top, Width and
 * Height; for example, Left 10 and Width 30 give a horizontal centre of 25 and a right edge of 40.
 */
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;

namespace Sollavo.Runtime.Presentation
{
	public static class RectangleElementExtensions
	{
		public static double HorizontalCenter( this RectangleElement border )
		{
			return border.Left + (border.Width / 2);
		}

		public static double VerticalCenter( this RectangleElement border )
		{
			return border.Top + (border.Height / 2);
		}

		public static double Right( this RectangleElement rect )
		{
			return rect.Left + rect.Width;
		}

		public static double Bottom( this RectangleElement rect )
		{
			return rect.Top + rect.Height;
		}
	}
}
