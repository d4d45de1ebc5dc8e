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

        public double Pixels { get; }
        public Dimension Length { get; }

        /// <summary>
        /// A device of dpi pixels to the inch shown at percent zoom (100 is actual size).
        /// </summary>
        public static PixelScale Create(int dpi, double percent)
        {
            return new PixelScale(dpi * percent / 100, Dimension.FromInches(1));
        }

        /// <summary>
        /// The zoom, in percent, of this scale on a device of dpi pixels to the inch.
        /// </summary>
        public double ScaleFactor(int dpi)
        {
            return Pixels / (Length.Inches * dpi) * 100;
        }

        public double DimensionToDoublePixels(Dimension length)
        {
            return length * Pixels / Length;
        }

        public Dimension DoublePixelsToDimension(double pixels)
        {
            return Length * (pixels / Pixels);
        }
    }
}
