using System.Windows;

namespace Sollavo.Core.Layout
{
    /// <summary>
    /// Edges, clips and conversions of the layout rectangles. A RectDimension's right edge is
    /// Left + Width (exclusive); a RectInt's is its last pixel, Left + Width - 1 (inclusive).
    /// </summary>
    public static class LayoutExtensions
    {
        public static Dimension Right(this RectDimension rect) { return rect.Left + rect.Width; }

        public static Dimension Bottom(this RectDimension rect) { return rect.Top + rect.Height; }

        public static Dimension HorizontalCenter(this RectDimension rect) { return rect.Left + rect.Width / 2; }

        public static int Right(this RectInt rect) { return rect.Left + rect.Width - 1; }

        public static int Bottom(this RectInt rect) { return rect.Top + rect.Height - 1; }

        /// <summary>
        /// Integer halving truncates: Left 10 and Width 5 give 12.
        /// </summary>
        public static int HorizontalCenter(this RectInt rect) { return rect.Left + rect.Width / 2; }

        /// <summary>
        /// Whether inner lies wholly inside rect, edges included.
        /// </summary>
        public static bool Contains(this RectDimension rect, RectDimension inner)
        {
            return rect.Left <= inner.Left && inner.Right() <= rect.Right() && rect.Top <= inner.Top && inner.Bottom() <= rect.Bottom();
        }

        /// <summary>
        /// Whether rect reaches past the top edge of other (and so on for the other three sides).
        /// </summary>
        public static bool ExtendsAbove(this RectDimension rect, RectDimension other) { return rect.Top < other.Top; }

        public static bool ExtendsBelow(this RectDimension rect, RectDimension other) { return rect.Bottom() > other.Bottom(); }

        public static bool ExtendsToLeft(this RectDimension rect, RectDimension other) { return rect.Left < other.Left; }

        public static bool ExtendsToRight(this RectDimension rect, RectDimension other) { return rect.Right() > other.Right(); }

        /// <summary>
        /// The bottom-left pixel, where a text line stands.
        /// </summary>
        public static PointInt LowerLeft(this RectInt rect) { return new PointInt(rect.Left, rect.Bottom()); }

        /// <summary>
        /// The rectangle moved to start at left with its right edge kept: it widens leftwards.
        /// </summary>
        public static RectDimension WithLeft(this RectDimension rect, Dimension left)
        {
            return RectDimension.Create(left, rect.Top, rect.Right() - left, rect.Height);
        }

        public static RectInt WithLeft(this RectInt rect, int left)
        {
            return new RectInt(left, rect.Top, rect.Left + rect.Width - left, rect.Height);
        }

        /// <summary>
        /// Cut off at right; a rectangle that ends before it is returned as it is.
        /// </summary>
        public static RectDimension ClipRight(this RectDimension rect, Dimension right)
        {
            return rect.Right() > right ? RectDimension.Create(rect.Left, rect.Top, right - rect.Left, rect.Height) : rect;
        }

        public static RectDimension ClipBottom(this RectDimension rect, Dimension bottom)
        {
            return rect.Bottom() > bottom ? RectDimension.Create(rect.Left, rect.Top, rect.Width, bottom - rect.Top) : rect;
        }

        public static Rect ToRect(this RectInt rect)
        {
            return new Rect(rect.Left, rect.Top, rect.Width, rect.Height);
        }

        /// <summary>
        /// In pixels of a device with dpi pixels to the inch.
        /// </summary>
        public static Rect ToRect(this RectDimension rect, int dpi)
        {
            return new Rect(rect.Left.AtSpecifiedDpi(dpi), rect.Top.AtSpecifiedDpi(dpi), rect.Width.AtSpecifiedDpi(dpi), rect.Height.AtSpecifiedDpi(dpi));
        }

        /// <summary>
        /// From pixels of a device with dpi pixels to the inch; an empty Rect (infinite corner,
        /// negative size) gives RectDimension.Invalid.
        /// </summary>
        public static RectDimension ToDimensionedRect(this Rect rect, int dpi)
        {
            if (rect.IsEmpty)
                return RectDimension.Invalid;
            return RectDimension.Create(Dimension.FromSpecifiedDpi(rect.X, dpi), Dimension.FromSpecifiedDpi(rect.Y, dpi),
                                        Dimension.FromSpecifiedDpi(rect.Width, dpi), Dimension.FromSpecifiedDpi(rect.Height, dpi));
        }

        /// <summary>
        /// A page point in device pixels, unrounded (for text and images placed between pixels).
        /// </summary>
        public static Point ToDevicePrecise(this IViewportMapping mapping, PointDimension point)
        {
            return new Point(mapping.DeviceViewport.Left + mapping.GetHorizontalScale().DimensionToDoublePixels(point.X - mapping.ModelViewport.Left),
                             mapping.DeviceViewport.Top + mapping.GetVerticalScale().DimensionToDoublePixels(point.Y - mapping.ModelViewport.Top));
        }

        public static RectInt ToDevice(this RectDimension rect, IViewportMapping mapping) { return mapping.ToDevice(rect); }

        public static PointInt ToDevice(this PointDimension point, IViewportMapping mapping) { return mapping.ToDevice(point); }

        /// <summary>
        /// A horizontal page length in whole device pixels.
        /// </summary>
        public static int ToDeviceHorizontalLength(this IViewportMapping mapping, Dimension length)
        {
            return (int)Math.Round(mapping.GetHorizontalScale().DimensionToDoublePixels(length));
        }
    }
}
