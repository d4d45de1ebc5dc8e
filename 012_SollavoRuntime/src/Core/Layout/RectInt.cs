namespace Sollavo.Core.Layout
{
    /// <summary>
    /// A rectangle in whole device pixels. Its edges are inclusive: the last pixel column is
    /// Left + Width - 1 (Right()), the last pixel row Top + Height - 1 (Bottom()).
    /// </summary>
    public struct RectInt
    {
        public RectInt(int left, int top, int width, int height)
            : this()
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        public static readonly RectInt Empty = new RectInt(0, 0, 0, 0);

        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>
        /// It covers no pixel (as Empty, the rectangle of a layout that placed nothing).
        /// </summary>
        public bool IsEmpty { get { return Width <= 0 || Height <= 0; } }

        public int X { get { return Left; } }
        public int Y { get { return Top; } }
    }
}
