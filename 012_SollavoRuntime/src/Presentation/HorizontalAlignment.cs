namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// Horizontal alignment of a cell's text. General aligns by the value's type (numbers and
    /// dates right, text left); CenterAcrossCells centres over the empty cells to the right. The
    /// numbers are the spreadsheet alignment codes, stored as they are.
    /// </summary>
    public enum HorizontalAlignment
    {
        General = 0,
        Left = 1,
        Center = 2,
        Right = 3,
        CenterAcrossCells = 6
    }
}
