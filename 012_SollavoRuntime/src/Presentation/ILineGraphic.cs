using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// A straight line on a sheet.
    /// </summary>
    public interface ILineGraphic : IGraphic
    {
        PointDimension From { get; set; }

        PointDimension To { get; set; }

        Dimension Width { get; set; }

        Color Color { get; set; }
    }
}
