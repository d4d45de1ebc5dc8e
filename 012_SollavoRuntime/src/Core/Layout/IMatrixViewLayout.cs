using Sollavo.Core.Matrix;

namespace Sollavo.Core.Layout
{
    /// <summary>
    /// The view control of a matrix view layout: what part of the page shows, at what scale, and
    /// where a range of view cells lands on the device.
    /// </summary>
    public interface IMatrixViewLayout
    {
        void SetViewportMapping(IViewportMapping viewportMapping);

        /// <summary>
        /// Scrolls the model viewport so that its top left corner is at the given page point.
        /// </summary>
        void MoveModelViewport(Dimension left, Dimension top);

        /// <summary>
        /// Zooms: the device viewport stays, the model viewport takes the size it has at the
        /// given scales.
        /// </summary>
        void SetScale(PixelScale horizontalScale, PixelScale verticalScale);

        RectInt MatrixRangeToScreenLocation(MatrixRange range);
    }
}
