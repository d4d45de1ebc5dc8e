namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// The role of an expandable section: a Detail section repeats once per record of its bound
    /// array.
    /// </summary>
    public enum SheetSectionType
    {
        Detail = 0
    }
}
