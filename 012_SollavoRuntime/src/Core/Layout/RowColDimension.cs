namespace Sollavo.Core.Layout
{
    /// <summary>
    /// One row's height or one column's width in a sheet view, with the row or column it is
    /// (Id) and its number in the view, from 1 (RowColNumber).
    /// </summary>
    public class RowColDimension
    {
        public Dimension Size { get; set; }
        public RowColId Id { get; set; }
        public int RowColNumber { get; set; }
    }
}
