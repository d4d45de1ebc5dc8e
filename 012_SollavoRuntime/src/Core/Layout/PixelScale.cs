namespace Sollavo.Core.Layout
{
    /// <summary>
    /// How many device pixels a page length spans on one axis: Pixels per Length.
    /// </summary>
    public struct PixelScale
    {
        public PixelScale(double pixels, Dimension length)
            : this()
        {
            Pixels = pixels;
            Length = length;
        }

        /// <summary>
        /// The scale of a device of the given dpi at a zoom factor (1 shows an inch as dpi pixels).
        /// </summary>
        public static PixelScale Create(int dpi, double scaleFactor)
        {
            return new PixelScale(dpi * scaleFactor, Dimension.FromInches(1));
        }

        /// <summary>
        /// The zoom factor of this scale on a device of the given dpi.
        /// </summary>
        public double ScaleFactor(int dpi)
        {
            return Pixels / Length.Inches / dpi;
        }

        public double Pixels { get; }
        public Dimension Length { get; }

        public double DimensionToDoublePixels(Dimension length)
        {
            return Pixels * (length / Length);
        }

        public Dimension DoublePixelsToDimension(double pixels)
        {
            return Length * (pixels / Pixels);
        }
    }
}
