namespace Sollavo.Core.Layout
{
    /// <summary>
    /// Maps the part of a page in view (the model viewport, in page lengths) onto the device
    /// rectangle that shows it (the device viewport, in pixels).
    /// </summary>
    public interface IViewportMapping
    {
        RectDimension ModelViewport { get; }
        RectInt DeviceViewport { get; }

        PixelScale GetHorizontalScale();
        PixelScale GetVerticalScale();

        RectInt ToDevice(RectDimension modelRect);
        PointInt ToDevice(PointDimension modelPoint);
        RectDimension ToModel(RectInt deviceRect);
    }
}
