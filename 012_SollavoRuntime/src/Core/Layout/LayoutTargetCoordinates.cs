/*
 * Holds a layout target's pixel size and dpi; instances come only from the Create factories, as
 * the constructor is private, and the Dimension overload first turns page lengths into pixels at
 * each axis's own dpi.
 */
using System;

namespace Sollavo.Core.Layout
{
    public class LayoutTargetCoordinates : ILayoutTargetCoordinates
    {
        private LayoutTargetCoordinates(int width, int height, int dpiX, int dpiY)
        {
            Width = width;
            Height = height;
            DpiX = dpiX;
            DpiY = dpiY;
        }

        public int Width { get; }
        public int Height { get; }
        public int DpiX { get; }
        public int DpiY { get; }

        public static ILayoutTargetCoordinates Create(int width, int height, int dpiX, int dpiY)
        {
            return new LayoutTargetCoordinates(width, height, dpiX, dpiY);
        }

        /// <summary>
        /// A page of the given size at the given dpi, its pixel size rounded to whole pixels.
        /// </summary>
        public static ILayoutTargetCoordinates Create(Dimension width, Dimension height, int dpiX, int dpiY)
        {
            // Math.Round rounds halves to even: 8.5 inches at 96 dpi gives 816 pixels, and a
            // length of 2.5 pixels gives 2.
            return Create((int)Math.Round(width.AtSpecifiedDpi(dpiX)), (int)Math.Round(height.AtSpecifiedDpi(dpiY)), dpiX, dpiY);
        }
    }
}
