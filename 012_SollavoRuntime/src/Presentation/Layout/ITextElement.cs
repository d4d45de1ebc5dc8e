namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// A graphic element that is a text.
    /// </summary>
    public interface ITextElement : IGraphicElement
    {
    }
}
