namespace Sollavo.Core.Layout
{
    /// <summary>
    /// A row of a matrix view placed on the page: its id in the presentation, its view row number
    /// (from 1) and the model lengths it spans. A hidden row spans nothing.
    /// </summary>
    public class PositionedRow
    {
        public PositionedRow(RowColId id, int rowNumber, Dimension startPosition, Dimension height)
        {
            Id = id;
            RowNumber = rowNumber;
            StartPosition = startPosition;
            EndPosition = startPosition + height;
        }

        public RowColId Id { get; }

        public int RowNumber { get; }

        public Dimension StartPosition { get; }

        public Dimension EndPosition { get; }

        public bool IsVisible
        {
            get { return EndPosition > StartPosition; }
        }
    }
}
