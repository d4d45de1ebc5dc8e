namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// The direction in which an expandable section repeats: Vertical repeats rows, Horizontal
    /// repeats columns.
    /// </summary>
    public enum SectionOrientation
    {
        Vertical = 0,
        Horizontal = 1
    }
}
