namespace Sollavo.Core.Layout
{
    /// <summary>
    /// A point in whole screen pixels.
    /// </summary>
    public struct PointInt
    {
        public PointInt(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }
        public int Y { get; set; }
    }
}
