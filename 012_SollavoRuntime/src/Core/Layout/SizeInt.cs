namespace Sollavo.Core.Layout
{
    /// <summary>
    /// A size in whole screen pixels.
    /// </summary>
    public struct SizeInt
    {
        public SizeInt(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }
    }
}
