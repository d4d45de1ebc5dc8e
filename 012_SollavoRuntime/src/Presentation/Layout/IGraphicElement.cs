namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// An element of a graphic form (a filled rectangle, a text); nothing is read through it yet.
    /// </summary>
    public interface IGraphicElement
    {
    }
}
