namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// The kind byte of a special (non-grid) sheet-unique id. Line is 3, the value the line and
    /// text records write as a number.
    /// </summary>
    public enum SheetUniqueIdKind : byte
    {
        PositionedCell = 1,
        Line = 3
    }
}
