namespace Sollavo.Core.Layout
{
    /// <summary>
    /// The device a layout is drawn onto: its size in pixels and its pixels to the inch.
    /// </summary>
    public interface ILayoutTargetCoordinates
    {
        int Width { get; }
        int Height { get; }
        int DpiX { get; }
        int DpiY { get; }
    }
}
