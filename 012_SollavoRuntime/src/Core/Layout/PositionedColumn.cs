namespace Sollavo.Core.Layout
{
    /// <summary>
    /// A column of a matrix view placed on the page: its id in the presentation, its view column number
    /// (from 1) and the model lengths it spans. A hidden column spans nothing.
    /// </summary>
    public class PositionedColumn
    {
        public PositionedColumn(RowColId id, int columnNumber, Dimension startPosition, Dimension width)
        {
            Id = id;
            ColumnNumber = columnNumber;
            StartPosition = startPosition;
            EndPosition = startPosition + width;
        }

        public RowColId Id { get; }

        public int ColumnNumber { get; }

        public Dimension StartPosition { get; }

        public Dimension EndPosition { get; }

        public bool IsVisible
        {
            get { return EndPosition > StartPosition; }
        }
    }
}
