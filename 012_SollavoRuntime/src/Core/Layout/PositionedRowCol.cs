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

        /// <summary>
        /// Where it starts on the device, and its device length; set by the layout from its
        /// viewport mapping.
        /// </summary>
        public int StartPixel { get; set; }

        public int PixelLength { get; set; }

        public bool IsVisible
        {
            get { return EndPosition > StartPosition; }
        }
    }
}
