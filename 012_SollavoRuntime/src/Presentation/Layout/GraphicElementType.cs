namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// The kind of a graphic element, as each element class reports it.
    /// </summary>
    public enum GraphicElementType
    {
        Rectangle,
        Text
    }
}
