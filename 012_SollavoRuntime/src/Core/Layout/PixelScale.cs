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
