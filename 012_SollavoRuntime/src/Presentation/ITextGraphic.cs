using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// A formatted text placed in a rectangle of a sheet.
    /// </summary>
    public interface ITextGraphic : IGraphic, IFormattedText
    {
        RectDimension Position { get; set; }
    }
}
