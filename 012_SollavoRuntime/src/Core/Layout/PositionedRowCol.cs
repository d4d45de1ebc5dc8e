namespace Sollavo.Core.Layout
{
    /// <summary>
    /// A row or column of a matrix view placed on the page: its id in the presentation and the
    /// model lengths it spans. A hidden one spans nothing.
    /// </summary>
    public abstract class PositionedRowCol
    {
        protected PositionedRowCol(RowColId id, Dimension startPosition, Dimension size)
        {
            Id = id;
            StartPosition = startPosition;
            EndPosition = startPosition + size;
        }

        public RowColId Id { get; }

        public Dimension StartPosition { get; }

        public Dimension EndPosition { get; }

        public bool IsVisible
        {
            get { return EndPosition > StartPosition; }
        }
    }
}
