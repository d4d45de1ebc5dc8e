using System;
using System.Windows;

namespace Sollavo.Core.Layout
{
    /// <summary>
    /// A viewport mapping whose scale on each axis is the device viewport's pixels over the model
    /// viewport's length: a page shown whole at 96 dpi maps 8.5 in onto 816 pixels.
    /// </summary>
    public class ViewportMapping : IViewportMapping
    {
        /// <summary>
        /// A page of the given size, shown whole from its top-left corner on a device of the
        /// given dpi (the device viewport's size rounded to whole pixels).
        /// </summary>
        public static ViewportMapping Create(Dimension width, Dimension height, int xDpi, int yDpi)
        {
            return new ViewportMapping
            {
                ModelViewport = RectDimension.Create(Dimension.Zero, Dimension.Zero, width, height),
                DeviceViewport = new RectInt(0, 0, (int)Math.Round(width.AtSpecifiedDpi(xDpi)), (int)Math.Round(height.AtSpecifiedDpi(yDpi)))
            };
        }

        public RectDimension ModelViewport { get; set; }
        public RectInt DeviceViewport { get; set; }

        public PixelScale GetHorizontalScale()
        {
            return new PixelScale(DeviceViewport.Width, ModelViewport.Width);
        }

        public PixelScale GetVerticalScale()
        {
            return new PixelScale(DeviceViewport.Height, ModelViewport.Height);
        }

        /// <summary>
        /// Edges are mapped and rounded each on its own, so rectangles that meet in the model
        /// meet in pixels, without gap or overlap.
        /// </summary>
        public RectInt ToDevice(RectDimension modelRect)
        {
            PointInt topLeft = ToDevice(new PointDimension(modelRect.Left, modelRect.Top));
            PointInt bottomRight = ToDevice(new PointDimension(modelRect.Right(), modelRect.Bottom()));
            return new RectInt(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
        }

        public PointInt ToDevice(PointDimension modelPoint)
        {
            return this.ToDevicePrecise(modelPoint).ToPointInt(MidpointRounding.ToEven);
        }

        public RectDimension ToModel(RectInt deviceRect)
        {
            Dimension left = ToModelX(deviceRect.Left);
            Dimension top = ToModelY(deviceRect.Top);
            return RectDimension.Create(left, top, ToModelX(deviceRect.Left + deviceRect.Width) - left, ToModelY(deviceRect.Top + deviceRect.Height) - top);
        }

        private Dimension ToModelX(int x)
        {
            return ModelViewport.Left + GetHorizontalScale().DoublePixelsToDimension(x - DeviceViewport.Left);
        }

        private Dimension ToModelY(int y)
        {
            return ModelViewport.Top + GetVerticalScale().DoublePixelsToDimension(y - DeviceViewport.Top);
        }
    }
}
