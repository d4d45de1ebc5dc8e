namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// A graphic element that is a rectangle filled with a colour.
    /// </summary>
    public interface IFilledRectangleElement : IGraphicElement
    {
    }
}
