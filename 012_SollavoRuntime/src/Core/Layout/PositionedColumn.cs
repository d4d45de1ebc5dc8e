namespace Sollavo.Core.Layout
{
    /// <summary>
    /// A placed column, with its view column number (from 1).
    /// </summary>
    public class PositionedColumn : PositionedRowCol
    {
        public PositionedColumn(RowColId id, int columnNumber, Dimension startPosition, Dimension width)
            : base(id, startPosition, width)
        {
            ColumnNumber = columnNumber;
        }

        public int ColumnNumber { get; }

        public int PixelWidth { get { return PixelLength; } }
    }
}
