namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// Fill of a cell: none, solid in the background colour, or one of the spreadsheet's 17
    /// hatch patterns drawn in the foreground colour over the background. The numbers are the
    /// spreadsheet pattern codes, stored as they are.
    /// </summary>
    public enum CellPatternStyle
    {
        None = 0,
        Solid = 1,
        ExcelPattern1 = 2,
        ExcelPattern2 = 3,
        ExcelPattern3 = 4,
        ExcelPattern4 = 5,
        ExcelPattern5 = 6,
        ExcelPattern6 = 7,
        ExcelPattern7 = 8,
        ExcelPattern8 = 9,
        ExcelPattern9 = 10,
        ExcelPattern10 = 11,
        ExcelPattern11 = 12,
        ExcelPattern12 = 13,
        ExcelPattern13 = 14,
        ExcelPattern14 = 15,
        ExcelPattern15 = 16,
        ExcelPattern16 = 17,
        ExcelPattern17 = 18
    }
}
