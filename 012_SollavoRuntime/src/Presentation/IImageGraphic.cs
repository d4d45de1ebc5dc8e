using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// An image on a sheet: its box and its encoded bytes.
    /// </summary>
    public interface IImageGraphic : IGraphic
    {
        PointDimension TopLeft { get; set; }

        Dimension Width { get; set; }

        Dimension Height { get; set; }

        byte[] Source { get; set; }
    }
}
