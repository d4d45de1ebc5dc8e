namespace Sollavo.Core.Layout
{
    /// <summary>
    /// A placed row, with its view row number (from 1).
    /// </summary>
    public class PositionedRow : PositionedRowCol
    {
        public PositionedRow(RowColId id, int rowNumber, Dimension startPosition, Dimension height)
            : base(id, startPosition, height)
        {
            RowNumber = rowNumber;
        }

        public int RowNumber { get; }

        public int PixelHeight { get { return PixelLength; } }
    }
}
