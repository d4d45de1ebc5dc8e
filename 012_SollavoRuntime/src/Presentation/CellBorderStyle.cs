namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// Line style of one cell border. The numbers are the spreadsheet border codes the forms are
    /// drawn with; the presentation streams store them as they are.
    /// </summary>
    public enum CellBorderStyle
    {
        None = 0,
        ThinSolid = 1,
        MediumSolid = 2,
        ThinDash = 3,
        ThinDot = 4,
        ThickSolid = 5,
        Double = 6,
        Hair = 7,
        MediumDash = 8
    }
}
